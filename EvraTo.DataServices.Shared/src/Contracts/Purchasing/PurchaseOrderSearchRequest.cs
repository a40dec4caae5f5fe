/*
 * Search criteria for purchase orders, matched by company, order number, title, account code,
 * stage, statuses, type, date range, vessel, supplier, received port and country, and project
 * number. The nullable enums and dates can carry no value at all.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PurchaseOrderSearchRequest
    {
        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string OrderTitle { get; set; }

        [DataMember]
        public string AccountCodeId { get; set; }

        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }

        /// <summary>
        /// A list, so several statuses can be given at once, unlike the single nullable stage and
        /// type.
        /// </summary>
        [DataMember]
        public List<PurchaseOrderStatus> OrderStatuses { get; set; }

        [DataMember]
        public PurchaseOrderType? OrderType { get; set; }

        /// <summary>
        /// Each bound of the order-date range is nullable on its own.
        /// </summary>
        [DataMember]
        public DateTime? FromOrderDate { get; set; }

        [DataMember]
        public DateTime? ToOrderDate { get; set; }

        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string SupplierId { get; set; }

        [DataMember]
        public string ReceivedPortId { get; set; }

        [DataMember]
        public string ReceivedPortCountry { get; set; }

        [DataMember]
        public string OrderProjectNo { get; set; }
    }
}
