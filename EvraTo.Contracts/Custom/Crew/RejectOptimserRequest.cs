/*
 * Carries the rejection of an optimiser proposal. It holds the company, crew member, berth
 * response id, vessel and vessel type, a reason, an incompatibility type with the incompatible
 * crew and user ids, and whether the rejection is one-time.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class RejectOptimserRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string IncompatibilityTypeId { get; set; }
        [DataMember]
        public string IncompatibleCrewID { get; set; }
        [DataMember]
        public string IncompatibleUserID { get; set; }
        /// <summary>
        /// A plain bool, so an omitted value reads as false and cannot be told apart from an
        /// explicit false.
        /// </summary>
        [DataMember]
        public bool IsOneTimeRejection { get; set; }
        [DataMember]
        public string OptimiserResponseBerthId { get; set; }
        [DataMember]
        public string RejectionReason { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
    }
}
