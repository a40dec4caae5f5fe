/*
 * Wraps a SalesInvoiceRequest with a PagedRequest so one payload carries both the filter and the
 * paging. Either stays null if the caller omits it.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.DataServices.Shared.Contracts.Query
{
    [DataContract]
    public class SalesInvoiceDetailPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public SalesInvoiceRequest Request { get; set; }
    }
}
