/*
 * Request data contract for confirming a shipment on one sales order. It holds the order's
 * identifiers, delivery notes and a status, plus its order lines and a shipment header.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class ConfirmShipmentDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string DeliveryNotes { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public List<SalesOrderLineDetails> OrderLines { get; set; }
        [DataMember]
        public SalesShipmentHeaderDetails ShipmentDetails { get; set; }
    }
}
