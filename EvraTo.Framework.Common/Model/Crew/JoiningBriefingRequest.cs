/*
 * Carries a joining briefing record for a crew member on a vessel. It records who gave the
 * briefing (rank, crew id and name parts), when it was given, the notes, the attendance and type
 * codes, and several flags, including one marking deletion.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class JoiningBriefingRequest
    {
        [DataMember]
        public string CjbId { get; set; }
        [DataMember]
        public string BrefingByRankId { get; set; }
        [DataMember]
        public DateTime? BrefingDate { get; set; }
        [DataMember]
        public string BreifingByCrewId { get; set; }
        [DataMember]
        public string BreifingByFirstName { get; set; }
        [DataMember]
        public string BreifingByLastName { get; set; }
        [DataMember]
        public string BreifingByMiddleName { get; set; }
        /// <summary>
        /// BreifingByName is sent alongside the first, middle and last name parts, and nothing in
        /// this type keeps the full name and the parts in step.
        /// </summary>
        [DataMember]
        public string BreifingByName { get; set; }
        [DataMember]
        public string BreifingNotes { get; set; }
        /// <summary>
        /// Attendance and type are nullable ints, so null stays distinct from every code, including
        /// 0.
        /// </summary>
        [DataMember]
        public int? BriefingAttendanceType { get; set; }
        [DataMember]
        public int? BriefingTypeId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool IsAddedByOffice { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool? IsVCMSDiscussed { get; set; }
        [DataMember]
        public string ReviewedById { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string Supdt_UsrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Like the other non-nullable flags, this one reads as false when omitted from input.
        /// </summary>
        [DataMember]
        public bool SkipUpdateUserLookup { get; set; }
    }
}
