/*
 * Describes one order as a serializable row with dates, priority, status, type and stage enums,
 * department, component, user, catalogue source and link information. All four enum members are
 * nullable, so any may be null; HasDefectsMapped, ApplicableForDryDock, HasLinksMapped and
 * LinkedItemsCount are plain values that default to false or 0.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class VesselOrderSearchResponse
    {
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ExpectedDeliveryPort { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// global:: resolves the enum type from the root namespace, independent of the same-named
        /// properties declared here.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? PurchaseOrderPriority { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? PurchaseOrderStatus { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? PurchaseOrderType { get; set; }
        [DataMember]
        public string ReceivedAtPort { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public DateTime? ExpectDeliveryDate { get; set; }
        [DataMember]
        public DateTime? OrderReceivedDate { get; set; }
        [DataMember]
        public string OrdId { get; set; }
        /// <summary>
        /// Written without global:: because the using directive above brings the same enum
        /// namespace into scope.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage? PurchaseOrderStage { get; set; }
        [DataMember]
        public bool? IsComponentActive { get; set; }
        [DataMember]
        public bool? IsComponentDeleted { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string FreightOrderNumber { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        /// <summary>
        /// A string here, while VesselOrderSearchRequest filters with the OrderCertificateStatus
        /// enum, so the two are not interchangeable by type.
        /// </summary>
        [DataMember]
        public string CertificateStatus { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
        [DataMember]
        public string CatalogSourceId { get; set; }
        [DataMember]
        public bool HasDefectsMapped { get; set; }
        [DataMember]
        public bool ApplicableForDryDock { get; set; }
        [DataMember]
        public bool HasLinksMapped { get; set; }
        /// <summary>
        /// Nullable here, whereas the request's IsRequestAdditionalInfo is a plain bool.
        /// </summary>
        [DataMember]
        public bool? IsRequestAdditionalInfo { get; set; }
        /// <summary>
        /// Non-nullable int, so a row without linked items and an unset value both read 0.
        /// </summary>
        [DataMember]
        public int LinkedItemsCount { get; set; }
    }
}
