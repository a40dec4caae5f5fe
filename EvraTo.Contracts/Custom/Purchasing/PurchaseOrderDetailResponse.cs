/*
 * Returns header details of one purchase order, with names, dates, port, supplier country and two
 * document counts, as a data contract.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class PurchaseOrderDetailResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CoyID { get; set; }
        [DataMember]
        public bool IsHazard { get; set; }
        [DataMember]
        public int MDDocumentCount { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? OrderDateReceived { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// OrderStatus is non-nullable and so holds the enum's zero value when unset.
        /// OrderStatusPriority, despite its name, is typed as PurchaseOrderPriority and may be
        /// null.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public PurchaseOrderPriority? OrderStatusPriority { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public int SDocCount { get; set; }
        [DataMember]
        public string SupplierCountry { get; set; }
    }
}
