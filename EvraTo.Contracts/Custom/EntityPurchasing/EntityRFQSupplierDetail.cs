/*
 * Describes one supplier on a request for quotation, with contact details, order notes, currency,
 * credit terms, audit window and attachment and audit flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityRFQSupplierDetail
    {
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        [DataMember]
        public string SupplierCompanyEmail { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Nullable, so unknown credit terms stay null rather than 0 days.
        /// </summary>
        [DataMember]
        public int? CreditDays { get; set; }
        /// <summary>
        /// Start and end are separate nullable dates, and nothing here checks that the start comes
        /// before the end.
        /// </summary>
        [DataMember]
        public DateTime? SupplierAuditStartDate { get; set; }
        [DataMember]
        public DateTime? SupplierAuditEndDate { get; set; }
        [DataMember]
        public bool HasOrderAttachment { get; set; }
        [DataMember]
        public bool IsSupplierAuditCompleted { get; set; }
    }
}
