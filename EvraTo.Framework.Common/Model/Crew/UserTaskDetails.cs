/*
 * Flat data contract for one user task row. It joins the task's type, status, priority and
 * assignee with crew, vessel, cell and service context, request and response data descriptors, and
 * per-task counts and flags. Most ids and dates are nullable, but a fixed group near the end is
 * not and falls back to type defaults.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class UserTaskDetails
    {
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public string TaskTypeDescription { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string ServiceRankDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// This id and the additional-data and response-data type ids are nullable ints, so null
        /// means unset rather than zero.
        /// </summary>
        [DataMember]
        public int? TaskStatusId { get; set; }
        [DataMember]
        public string TaskStatusDescription { get; set; }
        [DataMember]
        public string TaskAssignedToUserDisplayName { get; set; }
        /// <summary>
        /// TaskDueBy and UserReadDate are nullable, and each is null when not supplied.
        /// </summary>
        [DataMember]
        public DateTime? TaskDueBy { get; set; }
        [DataMember]
        public string UserNotes { get; set; }
        [DataMember]
        public int? AdditionalDataTypeId { get; set; }
        [DataMember]
        public string TaskInstructions { get; set; }
        [DataMember]
        public string TaskPriorityDescription { get; set; }
        [DataMember]
        public string RecipientId { get; set; }
        [DataMember]
        public string MobilisationCellName { get; set; }
        [DataMember]
        public string PlanningCellName { get; set; }
        /// <summary>
        /// This is a nullable AssigneeType enum from the shared crew enumerations, and null means
        /// no assignee type was set.
        /// </summary>
        [DataMember]
        public AssigneeType? UserAssigneeType { get; set; }
        [DataMember]
        public string ResponseDataDescription { get; set; }
        /// <summary>
        /// The layout is passed through as an opaque string, and nothing in this class reads or
        /// checks it.
        /// </summary>
        [DataMember]
        public string ResponseDataJsonLayout { get; set; }
        [DataMember]
        public string OwnerDisplayName { get; set; }
        [DataMember]
        public int? ResponseDataTypeId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string APIClientUserId { get; set; }
        [DataMember]
        public string OutcomeDocumentName { get; set; }
        [DataMember]
        public string TaskTypeTitle { get; set; }
        [DataMember]
        public DateTime? UserReadDate { get; set; }
        [DataMember]
        public int? TaskTypeGroupId { get; set; }
        [DataMember]
        public string TaskStatusChangedBy { get; set; }
        /// <summary>
        /// From here on the members are not nullable. Ints and bools fall back to 0 and false, and
        /// the two DateTime fields fall back to DateTime.MinValue when the sender omits them.
        /// </summary>
        [DataMember]
        public int TaskTypeId { get; set; }
        [DataMember]
        public DateTime RequestedOnDate { get; set; }
        [DataMember]
        public DateTime JoiningDate { get; set; }
        [DataMember]
        public int TaskPriorityId { get; set; }
        /// <summary>
        /// Flags and counts sit side by side, such as HasUserTaskNote with UserTaskNoteCount, and
        /// nothing here keeps each pair consistent.
        /// </summary>
        [DataMember]
        public bool HasChildTask { get; set; }
        [DataMember]
        public bool HasUserTaskNote { get; set; }
        [DataMember]
        public int UserTaskNoteCount { get; set; }
        [DataMember]
        public bool HasUserRead { get; set; }
        [DataMember]
        public int AdditionalDataCount { get; set; }
        [DataMember]
        public int ResponseDataCount { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
