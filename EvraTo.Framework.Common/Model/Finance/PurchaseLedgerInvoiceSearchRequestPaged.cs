/*
 * Wraps a shared PagedRequest and a PurchaseLedgerInvoiceSearchRequest, with the same two members
 * as PurchLedgerInvSearchPagedRequest; either may arrive null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PurchaseLedgerInvoiceSearchRequestPaged
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public PurchaseLedgerInvoiceSearchRequest SearchRequest { get; set; }
    }
}
