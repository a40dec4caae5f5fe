/*
 * Data contract describing one port alert: its title, description, priority, port and vessel ids,
 * active, high-alert and deleted flags, and the ranks and questions mapped to it. It also holds
 * three separate sets of acknowledgement details, for the master, a user and the last office
 * acknowledgement. Each set has its own name, rank, rank id, user id and nullable date. Nothing in
 * the class links these members, so any consistency between them is left to whoever fills the
 * object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.AlertMaintainer;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer
{
    [DataContract]
    public class PortAlertDetail
    {
        /// <summary>
        /// No initialiser is present, so this list stays null unless it is set or deserialized.
        /// Check it before iterating.
        /// </summary>
        [DataMember]
        public List<AlertAcknowledgementRankResponse> MappedRank { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// A non-nullable Guid, so unlike the string ids it can never be null.
        /// </summary>
        [DataMember]
        public Guid RowIdentifier { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public DateTime? AcknowledgeByMasterDate { get; set; }
        [DataMember]
        public string AcknowledgeByMasterName { get; set; }
        [DataMember]
        public string AcknowledgeByMasterRank { get; set; }
        [DataMember]
        public string AcknowledgeByMasterRankId { get; set; }
        [DataMember]
        public string AcknowledgeByMasterUserId { get; set; }
        [DataMember]
        public DateTime? AcknowledgeDate { get; set; }
        [DataMember]
        public string AcknowledgeUserId { get; set; }
        [DataMember]
        public string AcknowledgeUserName { get; set; }
        [DataMember]
        public string AcknowledgeUserRank { get; set; }
        [DataMember]
        public string AcknowledgeUserRankId { get; set; }
        [DataMember]
        public string AldId { get; set; }
        /// <summary>
        /// A flag of its own rather than one derived from the acknowledgement dates, so it can
        /// disagree with them.
        /// </summary>
        [DataMember]
        public bool IsAcknowledged { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime? LastAcknowledgeOfficeDate { get; set; }
        [DataMember]
        public string LastAcknowledgeOfficeName { get; set; }
        [DataMember]
        public string LastAcknowledgeOfficeRank { get; set; }
        [DataMember]
        public string LastAcknowledgeOfficeRankId { get; set; }
        [DataMember]
        public string LastAcknowledgeOfficeUserId { get; set; }
        /// <summary>
        /// Like MappedRank, this list has no initialiser and may be null.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.AlertMaintainer.QuestionDetailsResponse> MappedQuestionList { get; set; }
        /// <summary>
        /// Nullable, so an alert may carry no maximum valid date at all.
        /// </summary>
        [DataMember]
        public DateTime? MaxValidDate { get; set; }
        [DataMember]
        public string PatId { get; set; }
        [DataMember]
        public bool PatIsHighAlert { get; set; }
        [DataMember]
        public string PortReferenceId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PrtName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
