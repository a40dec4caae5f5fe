/*
 * Returns one budget cost row for an AccountCodeId under a template, with ParentAccountCodeId, a
 * CoaId and an IsPosting flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class PostedBudgetCostDetail
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string ParentAccountCodeId { get; set; }
        /// <summary>
        /// BudgetCost, DailyCost and MonthlyCost are set independently. Nothing here derives one
        /// from another, and each is 0 when not set.
        /// </summary>
        [DataMember]
        public decimal BudgetCost { get; set; }
        [DataMember]
        public decimal DailyCost { get; set; }
        [DataMember]
        public decimal MonthlyCost { get; set; }
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public string CoaId { get; set; }
    }
}
