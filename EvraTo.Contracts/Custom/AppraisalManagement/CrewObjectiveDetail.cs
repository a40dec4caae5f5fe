/*
 * One objective for a crew member, linked by CrewId, SetId and CahId, with its status, agreement
 * and due date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewObjectiveDetail
    {
        /// <summary>
        /// Non-nullable; a missing value reads as false.
        /// </summary>
        [DataMember]
        public bool IsAddedByOffice { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CojId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public bool IsObjectiveReviewed { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Nullable, unlike IsObjectiveReviewed, so an unset agreement stays null instead of
        /// reading as false.
        /// </summary>
        [DataMember]
        public bool? IsAgreed { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
