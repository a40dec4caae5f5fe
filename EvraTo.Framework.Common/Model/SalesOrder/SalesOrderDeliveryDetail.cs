/*
 * Data contract for an order's requested delivery and ship dates, delivery location and expiry
 * date; each date is nullable and may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderDeliveryDetail
    {
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public DateTime? ReqDeliveryDate { get; set; }
        [DataMember]
        public string ReqDeliveryLocation { get; set; }
        [DataMember]
        public DateTime? ReqShipDate { get; set; }
    }
}
