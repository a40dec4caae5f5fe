/*
 * One tracker entry for a sales order status: status id and description, who created it, and when,
 * as both CreatedOn and CreatedOnUTC.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderTrackerDetailsResponse
    {
        [DataMember]
        public string StatusDesc { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an omitted value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public DateTime CreatedOnUTC { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
