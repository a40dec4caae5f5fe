/*
 * Holds one eform history record as a WCF data contract: ids tying it to an EformTemplateId and a
 * VesId, completion, send and due dates, lock, deletion and copy flags, and the captured form
 * content. Every member is an automatic property with no logic, so the serializer sends exactly
 * what callers set. Most values are nullable and go out as nil when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EformHistory
    {
        [DataMember]
        public string EformHistoryId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string KeyName { get; set; }
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string EformTemplateId { get; set; }
        /// <summary>
        /// FormData and Jsondata are both free strings. Nothing here parses or checks their
        /// content.
        /// </summary>
        [DataMember]
        public string FormData { get; set; }
        [DataMember]
        public string Interval { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public DateTime? DateSent { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public bool? Locked { get; set; }
        [DataMember]
        public DateTime? LockedOn { get; set; }
        [DataMember]
        public DateTime? UnlockedOn { get; set; }
        [DataMember]
        public bool? IsApplicableForCopy { get; set; }
        [DataMember]
        public bool? Deprecated { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public int? LinkedCount { get; set; }
        [DataMember]
        public string Jsondata { get; set; }
        /// <summary>
        /// Unlike Locked, IsLocked is a non-nullable bool, so an unset value goes out as false
        /// rather than null. The two flags are stored separately, and nothing here keeps them in
        /// step.
        /// </summary>
        [DataMember]
        public bool IsLocked { get; set; }
        [DataMember]
        public string UnlockedBy { get; set; }
        [DataMember]
        public string LockedBy { get; set; }
    }
}
