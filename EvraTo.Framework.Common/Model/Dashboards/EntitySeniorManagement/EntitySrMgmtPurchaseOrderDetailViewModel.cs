/*
 * A plain data contract that pairs a CoyId with an OrderId and has no behaviour of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntitySrMgmtPurchaseOrderDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
    }
}
