/*
 * Carries one account code row for copying an existing budget: template and parent ids, amount,
 * quantity, unit cost, size and cost element flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CopyExistingBudgetAccountCodeDetail
    {
        [DataMember]
        public string MasterAccountCode { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateDesc { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// Stored on its own and not computed here from Quantity times UnitCost; all three read 0
        /// when omitted.
        /// </summary>
        [DataMember]
        public decimal BudgetAmount { get; set; }
        [DataMember]
        public bool IsNewCostElement { get; set; }
        [DataMember]
        public bool IsDefaultCostElement { get; set; }
        [DataMember]
        public decimal Quantity { get; set; }
        [DataMember]
        public decimal UnitCost { get; set; }
        [DataMember]
        public string SizeId { get; set; }
    }
}
