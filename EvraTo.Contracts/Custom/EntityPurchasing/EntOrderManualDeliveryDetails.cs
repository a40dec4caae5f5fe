/*
 * Records manual delivery details for an order. It holds a recipient line, a postal address with
 * country identifier and name, three nullable dates, and both the current and previous order
 * status with their descriptions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntOrderManualDeliveryDetails
    {
        [DataMember]
        public string Pmd_Id { get; set; }
        [DataMember]
        public string FAO { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// The three dates are nullable, so each can be left unset independently.
        /// </summary>
        [DataMember]
        public DateTime? DetailsEnteredOn { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        /// <summary>
        /// Sending the previous status beside the current one lets a receiver show both without
        /// another lookup.
        /// </summary>
        [DataMember]
        public string OrderPreviousStatus { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PreviouStatusDescription { get; set; }
    }
}
