/*
 * Holds the order name, order number and CoyId for a purchase order status row. All are strings
 * that may be null.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class PurchaseOrderStatusDetails
    {
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
