/*
 * Holds summary data for one order as a serializable contract. Most fields are strings, including
 * stage, status, type and priority, so no enum check applies to them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderStage { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        /// <summary>
        /// The only non-nullable date here, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DateOrdEntered { get; set; }
        /// <summary>
        /// Nullable, like DateConfirmed, so a missing date stays null.
        /// </summary>
        [DataMember]
        public DateTime? DateExpectDelivery { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public string OrdPriority { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string EquipmentCategory { get; set; }
        [DataMember]
        public DateTime? DateConfirmed { get; set; }
    }
}
