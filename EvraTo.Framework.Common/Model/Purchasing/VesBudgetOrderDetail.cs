/*
 * Describes one order row: company id, invoice base total, local cost, order base amount, currency
 * id, order date, number, priority, status and title.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesBudgetOrderDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public decimal? InvBaseTotal { get; set; }
        [DataMember]
        public decimal? LocalCost { get; set; }
        [DataMember]
        public decimal? OrdBaseAmount { get; set; }
        [DataMember]
        public string OrdCurId { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Priority and status are both nullable here, so a row may carry neither, whereas
        /// TrackedOrderDetailsResponse has a non-nullable status.
        /// </summary>
        [DataMember]
        public PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
    }
}
