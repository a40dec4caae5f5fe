/*
 * Describes a from-tank and a to-tank within a stage, each with its own category string and
 * nullable quantity, plus identifiers for the record and its stage.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIATankDetail
    {
        [DataMember]
        public decimal? FromQuantity { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string TankDetailId { get; set; }
        [DataMember]
        public decimal? ToQuantity { get; set; }
        [DataMember]
        public string GRDToCategory { get; set; }
        [DataMember]
        public string GRDFromCategory { get; set; }
        [DataMember]
        public string FromTank { get; set; }
        [DataMember]
        public string ToTank { get; set; }
    }
}
