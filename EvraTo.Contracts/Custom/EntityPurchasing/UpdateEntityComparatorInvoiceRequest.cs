/*
 * Request to update a comparator invoice with a memo title, a reason, a DirId and the office title
 * for the memo.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class UpdateEntityComparatorInvoiceRequest
    {
        [DataMember]
        public string InvoiceComparatorId { get; set; }
        [DataMember]
        public string MemoTitle { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string DirId { get; set; }
        [DataMember]
        public string OfficeTitleForMemo { get; set; }
        /// <summary>
        /// An int that is not nullable, unlike the string ids above, so an omitted SciId reads as
        /// 0.
        /// </summary>
        [DataMember]
        public int SciId { get; set; }
    }
}
