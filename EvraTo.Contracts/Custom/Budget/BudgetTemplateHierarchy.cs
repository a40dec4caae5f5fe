/*
 * Models one node of a budget chart template tree with account codes, sequence numbers, split-up
 * codes and flags, and nests its child nodes in the same type. The serializer writes the tree
 * depth-first through ChildBudgetTemplateHierarchy; because the contract does not set IsReference,
 * a node reached twice is written twice and a cycle makes serialization fail.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetTemplateHierarchy
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string ParentTemplateId { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        /// <summary>
        /// Integer here while CTSSequenceNumber and SequenceNumber are decimals, so an ordering
        /// value such as 1.5 fits only the decimal fields.
        /// </summary>
        [DataMember]
        public int? CTDSequenceNumber { get; set; }
        [DataMember]
        public decimal? CTSSequenceNumber { get; set; }
        [DataMember]
        public CostSplitupCode? CtsCode { get; set; }
        [DataMember]
        public CtsGroupingShortCode? CtsGroupShortCode { get; set; }
        [DataMember]
        public string MasterAccCode { get; set; }
        [DataMember]
        public string MasterAccDescription { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public decimal SequenceNumber { get; set; }
        [DataMember]
        public bool IsTemplateIncluded { get; set; }
        [DataMember]
        public bool IsSplitUp { get; set; }
        [DataMember]
        public bool IsSplitUpApplicableForCba { get; set; }
        [DataMember]
        public bool IsExistInBudgetCrewCost { get; set; }
        [DataMember]
        public bool IsExistInBudgetOtherCrewCost { get; set; }
        [DataMember]
        public bool IsNationalityApplicable { get; set; }
        /// <summary>
        /// Null serializes as a nil element and an empty list as an element with no items.
        /// </summary>
        [DataMember]
        public List<BudgetTemplateHierarchy> ChildBudgetTemplateHierarchy { get; set; }
    }
}
