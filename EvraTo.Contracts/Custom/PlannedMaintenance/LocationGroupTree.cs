/*
 * Models a location group as a recursive tree node; each node may hold child groups and, through
 * PltId and LocationName, a location.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LocationGroupTree
    {
        [DataMember]
        public string GroupDescription { get; set; }
        /// <summary>
        /// Self-referencing list serialized as nested elements. Without IsReference on the
        /// contract, a node that appears in its own subtree cannot be serialized.
        /// </summary>
        [DataMember]
        public List<LocationGroupTree> SubGroups { get; set; }
        [DataMember]
        public string PigId { get; set; }
        [DataMember]
        public string PigParentId { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string LocationName { get; set; }
    }
}
