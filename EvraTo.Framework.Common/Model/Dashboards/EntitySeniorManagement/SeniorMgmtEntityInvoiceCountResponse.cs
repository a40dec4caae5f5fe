/*
 * Carries the awaiting-approval and disputed invoice counts with their USD amounts, extending
 * BaseViewModel.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class SeniorMgmtEntityInvoiceCountResponse : BaseViewModel
    {
        [DataMember]
        public int? AwaitingApprovalSalesOrderCount { get; set; }
        /// <summary>
        /// The sales-order total is a string while the other amounts are decimals, so it has to be
        /// parsed before it can be added to them.
        /// </summary>
        [DataMember]
        public string AwaitingApprovalSalesOrderTotalAmountUSD { get; set; }
        [DataMember]
        public decimal AwaitingApprovalSalesAllAmountUSD { get; set; }
        /// <summary>
        /// This count is typed as decimal, unlike the int purchase counts below. Only
        /// AwaitingApprovalSalesOrderCount is nullable.
        /// </summary>
        [DataMember]
        public decimal AwaitingApprovalSalesInvoicesCnt { get; set; }
        [DataMember]
        public decimal PurchaseCreditNoteAwaitingApprovalAmtUSD { get; set; }
        [DataMember]
        public int PurchaseCreditNoteAwaitingApprovalCnt { get; set; }
        [DataMember]
        public decimal PurchaseInvoiceAwaitingApprovalAmtUSD { get; set; }
        [DataMember]
        public int PurchaseInvoiceAwaitingApprovalCnt { get; set; }
        [DataMember]
        public decimal PurchaseInvoiceDisputedAmtUSD { get; set; }
        [DataMember]
        public int PurchaseInvoiceDisputedCnt { get; set; }
    }
}
