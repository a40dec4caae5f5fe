/*
 * Holds a vessel's capacity for one type string; Capacity is non-nullable, so an unset value reads
 * as zero, not null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RenteviaTankCapacityDetail
    {
        [DataMember]
        public string GrdType { get; set; }
        [DataMember]
        public decimal Capacity { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
