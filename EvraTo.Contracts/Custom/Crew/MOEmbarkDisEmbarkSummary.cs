/*
 * Holds eight counts for an embark and disembark summary, covering contracts, new hires,
 * promotions, sign-ons, sign-offs, missing travel and availability.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOEmbarkDisEmbarkSummary
    {
        /// <summary>
        /// Every count is a nullable int, so null is distinct from a count of 0.
        /// </summary>
        [DataMember]
        public int? ContractSignedCount { get; set; }
        [DataMember]
        public int? ContractPendingCount { get; set; }
        [DataMember]
        public int? NewHireCount { get; set; }
        [DataMember]
        public int? PromotionCount { get; set; }
        [DataMember]
        public int? SignedOnCount { get; set; }
        [DataMember]
        public int? SignedOffCount { get; set; }
        [DataMember]
        public int? MissingTravelCount { get; set; }
        [DataMember]
        public int? AvailabilityCount { get; set; }
    }
}
