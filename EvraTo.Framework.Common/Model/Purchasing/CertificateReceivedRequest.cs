/*
 * Sends a list of pending certificate order lines together with an order-level
 * OrderCertificateReceived flag and the purchase order type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CertificateReceivedRequest
    {
        [DataMember]
        public List<PendingCertificateOrderLine> PendingCertificateOrderLines { get; set; }
        [DataMember]
        public bool OrderCertificateReceived { get; set; }
        /// <summary>
        /// When left unset, this holds the value 0 of PurchaseOrderType.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
    }
}
