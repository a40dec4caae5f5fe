/*
 * Describes one sewage tank entry: identity, type, capacity, and nullable initial, discharged and
 * final quantities, plus a deletion flag and source fields. The three quantities are independent
 * fields; none is computed from the others here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SewageTankDetailResponse
    {
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string TankType { get; set; }
        [DataMember]
        public string TankTypeId { get; set; }
        [DataMember]
        public string EnsId { get; set; }
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public decimal? DischargeQuantity { get; set; }
        [DataMember]
        public decimal? FinalQuantity { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string EalIdSourceType { get; set; }
    }
}
