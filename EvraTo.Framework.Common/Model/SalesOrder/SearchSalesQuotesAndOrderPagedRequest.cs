/*
 * Pairs PagedRequest paging with the SearchSalesQuotesAndOrderRequest filters, so one call carries
 * the search and the page to return.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SearchSalesQuotesAndOrderPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public SearchSalesQuotesAndOrderRequest Request { get; set; }
    }
}
