/*
 * Request data contract combining an EntitySalesOrderFilter with a PagedRequest, so filter
 * criteria and paging travel in one message.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntitySalesOrderPreviewRequest
    {
        [DataMember]
        public EntitySalesOrderFilter EntitySalesOrderFilter { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
    }
}
