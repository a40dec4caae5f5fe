/*
 * Full data contract for one MOC library record. It combines scalar fields with two child lists:
 * AttributeDetail entries and TaskBreakdownList task rows, and each task row can nest further
 * tasks. Many values come as id and description pairs, such as PriorityId with PriorityDescription
 * and PlannedForId with PlannedForDescription. The contract does not link the two halves of a
 * pair, so one can change without the other. Members set no Order, so DataContractSerializer
 * writes them alphabetically whatever their declaration order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.MOCLibrary
{
    [DataContract]
    public class MOCLibraryDetail
    {
        /// <summary>
        /// If the element is omitted, the list deserializes as null rather than empty, so readers
        /// must check it before enumerating.
        /// </summary>
        [DataMember]
        public List<MOCLibraryAttributeDetailResponse> AttributeDetail { get; set; }
        [DataMember]
        public string ApplicableForId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ClosedRemark { get; set; }
        [DataMember]
        public string DetailsOfChange { get; set; }
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string InitiatedBy { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsCopyRA { get; set; }
        /// <summary>
        /// Nullable, so an unanswered value (null) can be told apart from false. OffHirePeriod
        /// below is likewise an int? and has its own id and description members.
        /// </summary>
        [DataMember]
        public bool? IsOffHireRequired { get; set; }
        [DataMember]
        public bool IsTemporary { get; set; }
        [DataMember]
        public string MoaIdType { get; set; }
        [DataMember]
        public string MocImpactDescription { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
        [DataMember]
        public int? OffHirePeriod { get; set; }
        [DataMember]
        public string OffHirePeriodDescription { get; set; }
        [DataMember]
        public string OffHirePeriodId { get; set; }
        [DataMember]
        public string ParentMocOriginator { get; set; }
        /// <summary>
        /// Nullable, so an absent reference number arrives as null rather than as zero. It sits
        /// alongside ParentMocOriginator and ParentModId.
        /// </summary>
        [DataMember]
        public int? ParentMocReferenceNumber { get; set; }
        [DataMember]
        public string ParentModId { get; set; }
        [DataMember]
        public string PlannedForDescription { get; set; }
        [DataMember]
        public string PlannedForId { get; set; }
        [DataMember]
        public string PreviousModId { get; set; }
        [DataMember]
        public string PriorityDescription { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ReasonForChange { get; set; }
        [DataMember]
        public string ReasonForReOpen { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Each task row can hold child rows in its own ChildDetail list. Walking the full
        /// breakdown therefore means recursing, not just iterating this list.
        /// </summary>
        [DataMember]
        public List<MOCLibraryTaskBreakDownDetailResponse> TaskBreakdownList { get; set; }
    }
}
