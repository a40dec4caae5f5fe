/*
 * Request naming a purchase order by AccountComapnyId and OrderNumber, both plain strings with no
 * checks here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Setting
{
    [DataContract]
    public class PurchaseOrderRequest
    {
        [DataMember]
        public string AccountComapnyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
