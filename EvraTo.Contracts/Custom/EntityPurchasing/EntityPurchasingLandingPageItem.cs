/*
 * Holds one summary tile of the purchasing landing page: the list it belongs to, the company and
 * identifier it refers to, and integer counts by stage, order state, priority and invoice state.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPurchasingLandingPageItem
    {
        /// <summary>
        /// The enum is not nullable, so a payload without it deserializes to the enum's zero value.
        /// </summary>
        [DataMember]
        public UserMenuItemType SummaryListType { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// All counts are ints that are not nullable, so an omitted count reads as 0 and cannot be
        /// told apart from a real zero.
        /// </summary>
        [DataMember]
        public int RequisitionStageOrderCount { get; set; }
        [DataMember]
        public int EnquiryStageOrderCount { get; set; }
        [DataMember]
        public int AuthEnquiryStageOrderCount { get; set; }
        [DataMember]
        public int PurchaseOrderStageOrderCount { get; set; }
        [DataMember]
        public int AuthorisationPendingCount { get; set; }
        [DataMember]
        public int ConfirmedOrderCount { get; set; }
        [DataMember]
        public int NonConfirmedOrderCount { get; set; }
        [DataMember]
        public int OverDueOrderCount { get; set; }
        [DataMember]
        public int OpenOrderCount { get; set; }
        [DataMember]
        public int HoldOrderCount { get; set; }
        [DataMember]
        public int CancelOrderCount { get; set; }
        /// <summary>
        /// The three priority counts are independent members, and nothing here requires them to add
        /// up to any of the state counts.
        /// </summary>
        [DataMember]
        public int LocalPriorityOrderCount { get; set; }
        [DataMember]
        public int UrgentPriorityOrderCount { get; set; }
        [DataMember]
        public int NormalPriorityOrderCount { get; set; }
        [DataMember]
        public int CloseOrderCount { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public int DisputedInvoiceCount { get; set; }
        [DataMember]
        public int UnmactedInvoiceCount { get; set; }
    }
}
