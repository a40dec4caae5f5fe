/*
 * Serializable vessel filter with name, flag and type ID strings, plus a list of VesselStatusId
 * values to exclude.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VesselMasterFilter
    {
        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public string VesselFlag { get; set; }

        [DataMember]
        public string VesselTypeId { get; set; }

        /// <summary>
        /// Null unless set, since no constructor creates the list.
        /// </summary>
        [DataMember]
        public List<VesselStatusId> ExcludeStatusTypes { get; set; }
    }
}
