using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.DataServices.Shared.Contracts.Query
{
    [DataContract]
    public class SalesInvoiceDetailPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string Request { get; set; }
    }
}
