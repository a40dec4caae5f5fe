/*
 * Describes one service entry with its component details, maker, designer, position, serial number
 * and dates as a serializable response row.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class ServicesForOrderResponse
    {
        /// <summary>
        /// Every member except the two dates at the end is a string and may be null.
        /// </summary>
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string ServiceUnit { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesInventoryId { get; set; }
        /// <summary>
        /// LastServiceDate and WarrantyDate are nullable, so a missing date is sent as null rather
        /// than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastServiceDate { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
    }
}
