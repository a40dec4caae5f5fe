/*
 * Shipment header as ids and values: delivery location, amount, ShipmentId, ShipmentType and
 * TransportModeId, without the names and descriptions that SalesShipmentHeaderDetail carries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesShipmentHeaderDetails
    {
        [DataMember]
        public string DeliveryLocation { get; set; }
        [DataMember]
        public decimal? ShipAmount { get; set; }
        [DataMember]
        public string ShipmentId { get; set; }
        [DataMember]
        public string ShipmentType { get; set; }
        [DataMember]
        public string TransportModeId { get; set; }
    }
}
