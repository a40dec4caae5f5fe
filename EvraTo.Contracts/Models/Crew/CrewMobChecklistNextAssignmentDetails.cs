/*
 * One crew member's next-assignment row for a mobilisation checklist, carried as a data contract
 * with no logic. It gathers the crew member and rank, the vessel, and the lineup with its port and
 * dates. It also holds the planning and mobilisation cells and users, and the approval,
 * acceptance, completion and signing records. Each step keeps its own user id and display name
 * fields side by side. Each date is nullable, so an unset date reads as null rather than
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Models.Crew
{
    [DataContract]
    public class CrewMobChecklistNextAssignmentDetails
    {
        [DataMember]
        public DateTime? AcceptedOn { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        /// <summary>
        /// This is a plain int, so "no attachments" and "count never set" both read as 0.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string CompletedById { get; set; }
        [DataMember]
        public string CompletedByName { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        [DataMember]
        public DateTime? DueRelief { get; set; }
        [DataMember]
        public DateTime? EstReadiness { get; set; }
        [DataMember]
        public string ExtId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        /// <summary>
        /// The four HeaderStatus fields are separate values; nothing here keeps the color,
        /// description and short code in step with HeaderStatusId.
        /// </summary>
        [DataMember]
        public string HeaderStatusColorCode { get; set; }
        [DataMember]
        public string HeaderStatusDesc { get; set; }
        [DataMember]
        public string HeaderStatusId { get; set; }
        [DataMember]
        public string HeaderStatusShortCode { get; set; }
        /// <summary>
        /// This is a nullable bool, so null, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsCurrentActive { get; set; }
        /// <summary>
        /// LOC is an int? paired with LocUnit text; the number carries no unit of its own, so read
        /// the two together.
        /// </summary>
        [DataMember]
        public int? LOC { get; set; }
        [DataMember]
        public DateTime? LineupArrivalDate { get; set; }
        [DataMember]
        public DateTime? LineupDepartureDate { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string LineupPortName { get; set; }
        [DataMember]
        public string LocUnit { get; set; }
        /// <summary>
        /// Each step stores both a user id and a user name; nothing here resolves one from the
        /// other, so both must be filled together.
        /// </summary>
        [DataMember]
        public string MobilisationAcceptedByUsrId { get; set; }
        [DataMember]
        public string MobilisationAcceptedByUsrName { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string MobilisedByUsrId { get; set; }
        [DataMember]
        public string MobilisedByUsrName { get; set; }
        [DataMember]
        public DateTime? PlanToJoin { get; set; }
        [DataMember]
        public string PlannedBy { get; set; }
        [DataMember]
        public DateTime? PlannedOn { get; set; }
        [DataMember]
        public string PlanningCellDesc { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningManagerUsrId { get; set; }
        [DataMember]
        public string PlanningManagerUsrName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RejectReason { get; set; }
        /// <summary>
        /// Unlike the string ids beside it, SasId is an int?, so it is null when unset.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SignedById { get; set; }
        [DataMember]
        public string SignedByName { get; set; }
        /// <summary>
        /// SignedIP is plain text, and nothing here checks its format.
        /// </summary>
        [DataMember]
        public string SignedIP { get; set; }
        [DataMember]
        public DateTime? SignedOn { get; set; }
        [DataMember]
        public string SignedServer { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
