/*
 * Describes one past purchase of an order line: the vessel, order number and date, supplier, unit
 * costs, discount, delivery days, order stage, and the ports requested and received.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderLineHistory
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public DateTime OrderDate { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string OrderCurrencyId { get; set; }

        [DataMember]
        public decimal CostPerUnit { get; set; }

        [DataMember]
        public decimal DeliveryDays { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public decimal? Discount { get; set; }

        /// <summary>
        /// Kept beside CostPerUnit and both currency ids so that callers can compare the two
        /// figures; no conversion happens here.
        /// </summary>
        [DataMember]
        public decimal BaseCostPerUnit { get; set; }

        [DataMember]
        public string VesselCurrencyId { get; set; }

        /// <summary>
        /// Nullable, so a history row can carry no stage at all.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }

        [DataMember]
        public string OrderPortReceived { get; set; }

        [DataMember]
        public string OrderPortRequested { get; set; }

        /// <summary>
        /// Without a DataMember attribute, DataContractSerializer leaves this property out, so it
        /// never crosses the wire.
        /// </summary>
        public string SupplierOrderLineId { get; set; }
    }
}
