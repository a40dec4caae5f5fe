/*
 * Describes one order line with VmaId, VmaRelatedPkId and VmaSourcePkId plus part, quantity and
 * receipt data as a serializable response. Apart from those three Vma members and having no
 * OrderLineId, its members match OrdersOrderLineDetail by name and type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class LinkedOrderDetailResponse
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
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
        /// QuantityOrdered is always sent, 0 when unset, while ReceivedQty and ReceivedDate below
        /// may be null.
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
    }
}
