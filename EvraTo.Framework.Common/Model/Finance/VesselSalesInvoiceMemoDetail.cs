/*
 * Data contract pairing memo email parameters with the details that tie a memo to a vessel sales
 * invoice.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselSalesInvoiceMemoDetail
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        /// <summary>
        /// This is a plain bool, so it deserializes as false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool IsMemoCreatedForInvoiceRejection { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
    }
}
