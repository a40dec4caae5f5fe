/*
 * Describes one rank assigned to a work order, with its man-hours and cost.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderRank
    {
        /// <summary>
        /// ManHours is a float?, a binary type that can't hold 0.1 exactly, while Cost is an exact,
        /// non-nullable decimal.
        /// </summary>
        [DataMember]
        public float? ManHours { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public decimal Cost { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string PhrId { get; set; }
        [DataMember]
        public string TmrId { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
