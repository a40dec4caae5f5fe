/*
 * Request contract naming an order by AccountingCompanyId and OrderNumber, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Helpers.Purchasing
{
    [DataContract]
    public class GetOrderLineListRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
