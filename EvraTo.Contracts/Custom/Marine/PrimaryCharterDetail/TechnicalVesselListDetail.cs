/*
 * Serializable vessel list row with a company id, a type string, the vessel name and the vessel
 * id. All four are strings that are null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail
{
    [DataContract]
    public class TechnicalVesselListDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
