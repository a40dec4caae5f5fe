/*
 * Describes one order held at a warehouse. It holds the order's identifiers, title and date, how
 * long it has been stored, its size and weight, its type, priority, stage and status, the vessel
 * and supplier names, the expected and delivered dates, hazards and stock.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class WarehouseOrderDetails
    {
        #region Public Properties
        [DataMember]
        public string OrderId { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string OrderTitle { get; set; }

        /// <summary>
        /// Non-nullable, so an unset order date serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime OrderDate { get; set; }

        /// <summary>
        /// A stored count supplied by the sender, not computed here from OrderDate or the delivery
        /// dates.
        /// </summary>
        [DataMember]
        public int NumberOfDaysStored { get; set; }

        [DataMember]
        public bool? IsLongTermItem { get; set; }

        /// <summary>
        /// Piece count, weight and volume are nullable, so unknown measurements stay null rather
        /// than zero.
        /// </summary>
        [DataMember]
        public int? NumberOfPieces { get; set; }

        [DataMember]
        public decimal? Weight { get; set; }

        [DataMember]
        public decimal? TotalCubicMeters { get; set; }

        /// <summary>
        /// These four enums are non-nullable, so an unset value becomes the enum's zero member.
        /// </summary>
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }

        [DataMember]
        public PurchaseOrderPriority OrderPriority { get; set; }

        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }

        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }

        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public DateTime? WarehouseExpectedDate { get; set; }

        [DataMember]
        public DateTime? SupplierDeliveredDate { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        /// <summary>
        /// A byte, so it holds values from 0 to 255.
        /// </summary>
        [DataMember]
        public byte Hazards { get; set; }

        /// <summary>
        /// Nullable, so a missing stock figure is null rather than zero.
        /// </summary>
        [DataMember]
        public int? OrderStock { get; set; }

        #endregion

    }
}
