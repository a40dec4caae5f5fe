/*
 * Request data contract pairing a PagedRequest with a SalesOrderRequest, both serialized as nested
 * members.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class GetEntitySalesOrderAuditLogsPagedRequest
    {
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        [DataMember]
        public SalesOrderRequest Request { get; set; }
    }
}
