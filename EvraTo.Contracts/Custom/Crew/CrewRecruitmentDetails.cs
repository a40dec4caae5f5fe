/*
 * Holds one crew member's recruitment record, with names, rank, nationality, availability, supply
 * details and the rejection reason for the RCC step, as a serializable record with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewRecruitmentDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public DateTime? AvailableFromDate { get; set; }
        /// <summary>
        /// Name kept as it stands because it is also the wire name.
        /// </summary>
        [DataMember]
        public string PlannigCell { get; set; }
        [DataMember]
        public string CurrentStatus { get; set; }
        [DataMember]
        public DateTime? SuppliedOnDate { get; set; }
        [DataMember]
        public string RecruitmentStatus { get; set; }
        [DataMember]
        public string SuppliedByName { get; set; }
        [DataMember]
        public string RccId { get; set; }
        /// <summary>
        /// The status id and the RecruitmentStatus text are separate strings; nothing keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public string RecruitmentStatusId { get; set; }
        [DataMember]
        public string RccReasonNotes { get; set; }
        /// <summary>
        /// Nullable numeric reason, with its text in RccRejectionReason and free notes in
        /// RccReasonNotes.
        /// </summary>
        [DataMember]
        public int? RccRejectionReasonId { get; set; }
        [DataMember]
        public string RccRejectionReason { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        /// <summary>
        /// Two independent plain bools, one for the crew member and one for the user, each false
        /// when unset.
        /// </summary>
        [DataMember]
        public bool IsCrewTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        /// <summary>
        /// Nullable; null is distinct from zero hours.
        /// </summary>
        [DataMember]
        public int? ReviewHours { get; set; }
    }
}
