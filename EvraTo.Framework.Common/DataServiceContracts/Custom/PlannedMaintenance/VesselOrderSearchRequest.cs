/*
 * Request contract for a paged order search that mixes text filters, an optional order date range,
 * identifier filters and several enum filters; nullable members can be omitted, while non-nullable
 * ones always carry a value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselOrderSearchRequest
    {
        /// <summary>
        /// Three properties share names with the enum types they use, so inside this class those
        /// bare names in expressions bind to the properties, and enum members must be reached
        /// through a qualified type name.
        /// </summary>
        [DataMember]
        public List<PurchaseOrderStatus> PurchaseOrderStatus { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public bool IsRequestAdditionalInfo { get; set; }
        [DataMember]
        public DateTime? OrderFromDate { get; set; }
        [DataMember]
        public DateTime? OrderToDate { get; set; }
        /// <summary>
        /// Non-nullable ints that read as 0 when omitted.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an omitted value arrives as the enum's zero value, not null.
        /// </summary>
        [DataMember]
        public OrderCertificateStatus CertificateStatus { get; set; }
        [DataMember]
        public PurchaseOrderType? PurchaseOrderType { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public bool ApplicableForDryDock { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// UrgentOrder is typed OwnerType and is non-nullable, so it reads as OwnerType's zero
        /// value when omitted.
        /// </summary>
        [DataMember]
        public OwnerType UrgentOrder { get; set; }
        [DataMember]
        public PurchaseOrderStage? PurchaseOrderStage { get; set; }
    }
}
