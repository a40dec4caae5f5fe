/*
 * Wraps a shared PagedRequest and a SalesInvoiceConsolidatedSearchRequest under properties of
 * matching names; either may arrive null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesInvoiceConsolidatedPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SalesInvoiceConsolidatedSearchRequest SalesInvoiceConsolidatedSearchRequest { get; set; }
    }
}
