/*
 * Carries the values of an order note as a data contract: order and company ids, recipient, title,
 * message, category, a MemoEmailParameters object, and optional reply-to-memo and supplier order
 * ids.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderNoteRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// A nested contract object that stays null unless the caller sets it.
        /// </summary>
        [DataMember]
        public MemoEmailParameters MemoEmailParameters { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string MemoTo { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// IsBudgetExceed is nullable and Justification is free text. Nothing in this class
        /// requires one when the other is set.
        /// </summary>
        [DataMember]
        public bool? IsBudgetExceed { get; set; }
        [DataMember]
        public string Justification { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}
