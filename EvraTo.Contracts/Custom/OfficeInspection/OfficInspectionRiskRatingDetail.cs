/*
 * Serializable risk rating band: an integer StartRange and EndRange, with the action, adjustment,
 * description, type and RitId strings attached to it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeInspection
{
    [DataContract]
    public class OfficInspectionRiskRatingDetail
    {
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Adjustment { get; set; }
        /// <summary>
        /// Declared as System.Int32, which is the same type as int.
        /// </summary>
        [DataMember]
        public global::System.Int32 EndRange { get; set; }
        [DataMember]
        public string RiskRatingDescription { get; set; }
        [DataMember]
        public string RiskRatingType { get; set; }
        [DataMember]
        public string RitId { get; set; }
        [DataMember]
        public global::System.Int32 StartRange { get; set; }
    }
}
