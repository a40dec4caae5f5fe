/*
 * Describes one order line keyed by OrderLineId with part, component, quantity and receipt data as
 * a serializable row; its other members repeat those of LinkedOrderDetailResponse by name and
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class OrdersOrderLineDetail
    {
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string MakerReference { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// Always sent, 0 when unset, while ReceivedQty and ReceivedDate may be null.
        /// </summary>
        [DataMember]
        public int QuantityOrdered { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
