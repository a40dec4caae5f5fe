/*
 * Describes one requested order line for a warehouse as a data contract, pairing order header
 * fields with part, quantity and count values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class WarehouseReqOrderResponse
    {
        /// <summary>
        /// The int counts and quantities are not nullable, so a value left out of a message
        /// deserializes as 0 and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int OrderCountSw { get; set; }
        [DataMember]
        public int OrderCountOther { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakersRef { get; set; }
        [DataMember]
        public int RequestedQuantity { get; set; }
        [DataMember]
        public int AllocatedQuantity { get; set; }
        [DataMember]
        public int ROB { get; set; }
        [DataMember]
        public string RodId { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public DateTime? OrdDateExpectDelivery { get; set; }
        /// <summary>
        /// Unlike OrdDateExpectDelivery, this date is not nullable, so an absent value becomes
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime OrdDateDateEntered { get; set; }
        [DataMember]
        public string OrderStage { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        [DataMember]
        public string OrderPriority { get; set; }
        [DataMember]
        public string OrdExpectLocation { get; set; }
        [DataMember]
        public int OrderCount { get; set; }
    }
}
