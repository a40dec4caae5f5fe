/*
 * Describes one supplier entry: company id, name and e-mail, supplier order id, currency, credit
 * days, port, procurement type, order notes and an attachment flag. It also carries compliance,
 * certification and audit flags, with audit start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class RFQSupplierDetail
    {
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string SupplierCompanyEmail { get; set; }
        [DataMember]
        public string CompanyComplianceDocId { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from zero days.
        /// </summary>
        [DataMember]
        public int? CreditDays { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public bool HasOrderAttachment { get; set; }
        [DataMember]
        public bool IsCompanyCertified { get; set; }
        [DataMember]
        public bool IsCompanyCompliance { get; set; }
        [DataMember]
        public bool IsSupplierAuditCompleted { get; set; }
        [DataMember]
        public string ItsId { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        /// <summary>
        /// Both audit dates are nullable. Nothing here ties them to IsSupplierAuditCompleted or
        /// requires the start to come before the end.
        /// </summary>
        [DataMember]
        public DateTime? SupplierAuditEndDate { get; set; }
        [DataMember]
        public DateTime? SupplierAuditStartDate { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}
