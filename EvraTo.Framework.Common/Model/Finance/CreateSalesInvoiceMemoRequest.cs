/*
 * Bundles a memo to save, the invoice ids it concerns, email parameters, the id of a memo being
 * replied to, and a rejection flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CreateSalesInvoiceMemoRequest
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        [DataMember]
        public InvoiceTemporaryMemoMain InvoiceMemoToSave { get; set; }
        /// <summary>
        /// A plain bool, so it defaults to false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsMemoCreatedForInvoiceRejection { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
    }
}
