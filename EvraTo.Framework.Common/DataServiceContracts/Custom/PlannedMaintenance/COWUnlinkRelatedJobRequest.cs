/*
 * Request contract for unlinking related jobs on one vessel. It sends two lists, PpwIds and
 * SourceIds, and nothing here requires them to match in length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWUnlinkRelatedJobRequest
    {
        [DataMember]
        public List<string> PpwIds { get; set; }
        [DataMember]
        public List<string> SourceIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
