/*
 * Holds order dates, statuses and an enquired quantity for one order line as a serializable
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PoOrdlineDetails
    {
        [DataMember]
        public DateTime? OrdDateExpectDelivery { get; set; }
        /// <summary>
        /// Not nullable, unlike the expected delivery date, so an unset value becomes
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime OrdDateEntered { get; set; }
        [DataMember]
        public string OrdStatus { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string OrdOrderStatus { get; set; }
        /// <summary>
        /// A nullable decimal, so fractional quantities can be carried.
        /// </summary>
        [DataMember]
        public decimal? RodQtyEnquired { get; set; }
    }
}
