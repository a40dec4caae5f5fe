/*
 * Models one node of a budget menu tree: Children holds nested nodes of the same type, while
 * ParentId and TopMostParentId refer upward by id, so the tree can be walked down through Children
 * or up through the ids. Each node also carries account, view and header ids, a level, and
 * posting, split-up, completion, approval, lube oil and partial crew data flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetMenuItem
    {
        /// <summary>
        /// Children is not created here, so it is null unless the producer sets it; HasChildren is
        /// a separate flag and is not derived from it.
        /// </summary>
        [DataMember]
        public List<BudgetMenuItem> Children { get; set; }
        [DataMember]
        public string DisplayText { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public BudgetMenuItemType? BudgetMenuItemType { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public string NodeType { get; set; }
        [DataMember]
        public string TopMostParentId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public bool? IsPosting { get; set; }
        [DataMember]
        public bool? IsSplitup { get; set; }
        [DataMember]
        public BudgetCompletionStatus? CompletionStatus { get; set; }
        [DataMember]
        public int? InvoiceType { get; set; }
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public int Level { get; set; }
        /// <summary>
        /// Posting is a char, separate from the nullable IsPosting flag; nothing here ties the two
        /// together.
        /// </summary>
        [DataMember]
        public char Posting { get; set; }
        [DataMember]
        public bool IsLuboil { get; set; }
        [DataMember]
        public bool IsApproved { get; set; }
        [DataMember]
        public bool IsPartialCrewData { get; set; }
    }
}
