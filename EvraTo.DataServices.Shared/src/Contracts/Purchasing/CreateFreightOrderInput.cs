/*
 * Gathers the inputs for a freight order. These are the vessel and company, the purchase order ids
 * it groups, and the delivery-from and delivery-to parties, each typed by CompanyTypeEnum. It also
 * holds the carrier with its accrual amounts and currency, e-mail recipients, and several option
 * flags. Every value is set by the sender; the class derives nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CreateFreightOrderInput
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string FreightAccountId { get; set; }
        [DataMember]
        public string DeliveryFromCompanyId { get; set; }
        /// <summary>
        /// Purchase orders are referenced by string id only; a null list and an empty list are
        /// distinct on the wire.
        /// </summary>
        [DataMember]
        public List<string> PurchaseOrderIds { get; set; }
        [DataMember]
        public CompanyTypeEnum DeliverToCompanyType { get; set; }
        [DataMember]
        public CompanyTypeEnum DeliverFromCompanyType { get; set; }
        [DataMember]
        public string DeliverToAddressId { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset delivery date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DeliveryDate { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string FreightCarrierCompanyId { get; set; }
        /// <summary>
        /// This amount and ConvertedFreightAccrualAmount are set independently; the class computes
        /// neither from the other.
        /// </summary>
        [DataMember]
        public Decimal FreightCarrierAccrualAmount { get; set; }
        [DataMember]
        public string FreightCarrierCurrencyId { get; set; }
        [DataMember]
        public string DeliveryToCompanyId { get; set; }
        [DataMember]
        public List<string> CcRecipients { get; set; }
        [DataMember]
        public bool IncludeOrderNotes { get; set; }
        [DataMember]
        public bool IsEmailCommunicationSelected { get; set; }
        /// <summary>
        /// Typed as a free-form string rather than an enum, so this contract does not limit which
        /// values are accepted.
        /// </summary>
        [DataMember]
        public string TransportMode { get; set; }
        [DataMember]
        public bool IncludeAgent { get; set; }
        [DataMember]
        public bool IsFoLimitExceed { get; set; }
        [DataMember]
        public Decimal ConvertedFreightAccrualAmount { get; set; }
        [DataMember]
        public Boolean IsFileDownload { get; set; }

    }
}
