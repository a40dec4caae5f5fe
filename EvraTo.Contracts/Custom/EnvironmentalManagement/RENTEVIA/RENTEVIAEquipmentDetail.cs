/*
 * Describes one piece of equipment in a RENTEVIA plan: whether it applies, its hours, its
 * consumption rate, its service fuel and whether change-over applies.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIAEquipmentDetail
    {
        [DataMember]
        public string EquipmentTypeID { get; set; }
        /// <summary>
        /// Three states: true, false, or not set.
        /// </summary>
        [DataMember]
        public bool? IsEquipmentTypeApplicable { get; set; }
        [DataMember]
        public decimal? Hours { get; set; }
        [DataMember]
        public string RENTEVIAEquipmentDetailID { get; set; }
        [DataMember]
        public decimal? RateOfConsumption { get; set; }
        [DataMember]
        public decimal? ServiceFO { get; set; }
        [DataMember]
        public bool? IsChangeOverApplicable { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable, so it reads false when unset.
        /// </summary>
        [DataMember]
        public bool IsNewImage { get; set; }
    }
}
