/*
 * Has the same two string members as GetOrderLineListRequest, kept as a separate contract type.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Helpers.Purchasing
{
    [DataContract]
    public class GetSupplierOrderLineListRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
