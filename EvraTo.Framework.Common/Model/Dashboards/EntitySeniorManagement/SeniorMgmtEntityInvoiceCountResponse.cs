using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class SeniorMgmtEntityInvoiceCountResponse : BaseViewModel
    {
        [DataMember]
        public int? AwaitingApprovalSalesOrderCount { get; set; }
        [DataMember]
        public string AwaitingApprovalSalesOrderTotalAmountUSD { get; set; }
        [DataMember]
        public string AwaitingApprovalSalesAllAmountUSD { get; set; }
        [DataMember]
        public string AwaitingApprovalSalesInvoicesCnt { get; set; }
        [DataMember]
        public string PurchaseCreditNoteAwaitingApprovalAmtUSD { get; set; }
        [DataMember]
        public int PurchaseCreditNoteAwaitingApprovalCnt { get; set; }
        [DataMember]
        public string PurchaseInvoiceAwaitingApprovalAmtUSD { get; set; }
        [DataMember]
        public int PurchaseInvoiceAwaitingApprovalCnt { get; set; }
        [DataMember]
        public string PurchaseInvoiceDisputedAmtUSD { get; set; }
        [DataMember]
        public int PurchaseInvoiceDisputedCnt { get; set; }
    }
}
