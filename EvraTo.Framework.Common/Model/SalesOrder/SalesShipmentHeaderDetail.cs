/*
 * Header of one sales shipment with display text: SshId, shipment number, delivery location,
 * amount, shipment type name and description, transport mode description, and the shipment company
 * id and name. SalesShipmentHeaderDetails gives type and transport mode as ids instead.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesShipmentHeaderDetail
    {
        [DataMember]
        public string SshId { get; set; }
        [DataMember]
        public string ShipmentNo { get; set; }
        [DataMember]
        public string DeliveryLocation { get; set; }
        [DataMember]
        public decimal? ShipAmount { get; set; }
        [DataMember]
        public string ShipmentTypeName { get; set; }
        [DataMember]
        public string ShipmentTypeDesc { get; set; }
        [DataMember]
        public string TransportModeDesc { get; set; }
        [DataMember]
        public string ShipmentcmpId { get; set; }
        [DataMember]
        public string ShipmentCmpName { get; set; }
    }
}
