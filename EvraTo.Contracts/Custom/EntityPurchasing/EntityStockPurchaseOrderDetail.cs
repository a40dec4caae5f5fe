/*
 * Describes one purchase order as seen from a stock item. It holds order and item identifiers,
 * status, type, priority, department and account code, the quantity and date at each stage, and a
 * summary of receipts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityStockPurchaseOrderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        [DataMember]
        public string OrderTypeDescription { get; set; }
        [DataMember]
        public string PatIdOrderPriority { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepDescription { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        /// <summary>
        /// The five quantities are separate nullable ints, so a stage that has not been reached can
        /// leave its quantity null. DisplayOrderQuantity is sent as its own value and is not
        /// computed here from the others.
        /// </summary>
        [DataMember]
        public int? OrderedQuantity { get; set; }
        [DataMember]
        public int? EnquiredQuantity { get; set; }
        [DataMember]
        public int? RequestedQuantity { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public int? DisplayOrderQuantity { get; set; }
        /// <summary>
        /// Each stage date is nullable and set independently of the others.
        /// </summary>
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public DateTime? OrderedDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// Not nullable, so an order without receipts reads as 0 here, while SumOfAmountsOfReceipts
        /// can still be null.
        /// </summary>
        [DataMember]
        public int CountOfReceipts { get; set; }
        [DataMember]
        public decimal? SumOfAmountsOfReceipts { get; set; }
        [DataMember]
        public string OrderCurId { get; set; }
    }
}
