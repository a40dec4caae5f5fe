/*
 * Carries what is needed to issue an order: company identifiers, a delivery address id or manual
 * delivery details, a delivery date, notes, a transport mode and an email flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class IssueEntityOrderRequest
    {
        [DataMember]
        public string CompanyTypeId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DeliveryAddressId { get; set; }
        /// <summary>
        /// Nullable, so a request may leave the delivery date null.
        /// </summary>
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public bool IsEmailCommunication { get; set; }
        /// <summary>
        /// Reads as false when omitted. The four ManualDelivery strings sit beside
        /// DeliveryAddressId, and nothing here enforces which of the two is filled.
        /// </summary>
        [DataMember]
        public bool IsManualDelivery { get; set; }
        [DataMember]
        public string ManualDeliveryAddress { get; set; }
        [DataMember]
        public string ManualDeliveryFAO { get; set; }
        [DataMember]
        public string ManualDeliveryPostCode { get; set; }
        [DataMember]
        public string ManualDeliveryTown { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string TransportMode { get; set; }
    }
}
