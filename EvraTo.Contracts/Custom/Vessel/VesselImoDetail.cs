using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselImoDetail
    {
        [DataMember]
        public List<object> VesselSummaryDetails { get; set; }
        [DataMember]
        public bool? IsImoExists { get; set; }
    }
}
