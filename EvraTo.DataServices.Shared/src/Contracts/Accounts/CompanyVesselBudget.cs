/*
 * Budget figures for one vessel and account: the budget period, currency, allocated amount, actual
 * spend and accruals. It also holds justification and exclusion details for an order against that
 * budget. The amounts are non-nullable decimals, so an omitted amount deserializes as 0 and cannot
 * be told apart from a real zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CompanyVesselBudget
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string BudgetDetailId { get; set; }
        [DataMember]
        public DateTime BudgetStartDate { get; set; }
        [DataMember]
        public DateTime BudgetStartEnd { get; set; }
        [DataMember]
        public string BudgetCurrencyId { get; set; }
        [DataMember]
        public decimal BudgetAmountAllocated { get; set; }
        [DataMember]
        public decimal BudgetActualSpend { get; set; }
        [DataMember]
        public decimal BudgetInvoiceAccrual { get; set; }
        [DataMember]
        public decimal BudgetPurchaseOrderAccrual { get; set; }
        /// <summary>
        /// TotalAccruals is stored as its own value; this class does not compute it from
        /// BudgetInvoiceAccrual and BudgetPurchaseOrderAccrual.
        /// </summary>
        [DataMember]
        public decimal TotalAccruals { get; set; }
        [DataMember]
        public int? BudgetJustificationReasonId { get; set; }
        [DataMember]
        public string BudgetJustificationReasonDescription { get; set; }
        [DataMember]
        public string OrderBudgetJustification { get; set; }
        [DataMember]
        public bool? IsOrderExcludedFromBudget { get; set; }
        [DataMember]
        public string BudgetStatus { get; set; }
    }
}
