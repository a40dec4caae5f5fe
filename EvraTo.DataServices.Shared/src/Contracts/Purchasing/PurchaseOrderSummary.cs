/*
 * Summarises one purchase order for transfer between services. It holds the company and order
 * number, the milestone dates from request to receipt, priority and status, the ports, the agent
 * and supplier, the amounts with their outstanding balances, and counts of lines, components,
 * suppliers and quotes. The type is a plain contract with no logic. Because neither the contract
 * nor its members set explicit names, the serialized member names follow the property names, so
 * renaming a property changes the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    #region Using Directives
    using System;
    using System.Runtime.Serialization;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    #endregion
    [DataContract]
    public class PurchaseOrderSummary
    {

        #region Public Properties

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Each milestone date is nullable, so a stage that has not happened yet stays unset.
        /// </summary>
        [DataMember]
        public DateTime? DateRequested { get; set; }

        [DataMember]
        public DateTime? DateAuthorised { get; set; }

        [DataMember]
        public DateTime? DateExpectedDelivery { get; set; }

        [DataMember]
        public DateTime? DateSupplierDelivery { get; set; }

        [DataMember]
        public DateTime? DatePOIssued { get; set; }

        [DataMember]
        public DateTime? DatePOConfirmed { get; set; }

        [DataMember]
        public DateTime? DateReceived { get; set; }

        /// <summary>
        /// Priority and Status are non-nullable enums, so an unset value falls back to the enum's
        /// zero member rather than null.
        /// </summary>
        [DataMember]
        public PurchaseOrderPriority Priority { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public PurchaseOrderStatus Status { get; set; }

        [DataMember]
        public bool? LongTermStorage { get; set; }

        [DataMember]
        public bool? Tracking { get; set; }

        [DataMember]
        public bool? IncludedInFO { get; set; }

        [DataMember]
        public string PortExpected { get; set; }

        [DataMember]
        public string PortReceived { get; set; }

        [DataMember]
        public CompanyDetails DeliveryAgent { get; set; }

        [DataMember]
        public CompanyDetails SelectedSupplier { get; set; }

        [DataMember]
        public string SupplierReference { get; set; }

        /// <summary>
        /// Each amount is paired with an outstanding counterpart; nothing in this type derives one
        /// from the other or sums them into TotalPOAmount.
        /// </summary>
        [DataMember]
        public decimal? GoodsServiceAmount { get; set; }

        [DataMember]
        public decimal? GoodsServiceAmountOutstanding { get; set; }

        [DataMember]
        public decimal? DeliveryCosts { get; set; }

        [DataMember]
        public decimal? DeliveryCostsOutstanding { get; set; }

        [DataMember]
        public decimal? TotalPOAmount { get; set; }

        [DataMember]
        public decimal? TotalPOAmountOutstanding { get; set; }

        [DataMember]
        public string SupplierCurrency { get; set; }

        /// <summary>
        /// These counts are plain values supplied by whoever fills the summary, not computed from
        /// collections here.
        /// </summary>
        [DataMember]
        public int NoOfOrderLines { get; set; }

        [DataMember]
        public int NoOfComponents { get; set; }

        [DataMember]
        public int NoOfSuppliers { get; set; }

        [DataMember]
        public int NoOfFullQuotes { get; set; }

        [DataMember]
        public int NoOfQuotes { get; set; }

        [DataMember]
        public bool HasNotes { get; set; }

        #endregion

    }
}
