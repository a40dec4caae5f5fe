/*
 * Wraps a shared PagedRequest and a SalesGroupedInvoiceConsolidatedSearchRequest under properties
 * of matching names; either may arrive null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesGroupedInvoiceConsolidatedPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SalesGroupedInvoiceConsolidatedSearchRequest SalesGroupedInvoiceConsolidatedSearchRequest { get; set; }
    }
}
