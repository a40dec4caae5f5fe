/*
 * Request data contract pairing the EntitySalesOrderFilter also used for previews with one
 * GroupInfo item from the Common contracts.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class GetEntitySalesOrderPreviewsGroupInfoRequest
    {
        [DataMember]
        public EntitySalesOrderFilter Filter { get; set; }
        [DataMember]
        public GroupInfo Item { get; set; }
    }
}
