/*
 * One disputed invoice row for a dashboard detail grid, with every property a DataMember. Its
 * dates and amounts are nullable, so a row can leave them out. InvoiceAmountUSD is its own member
 * and is not derived from InvoiceAmount here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntityO2CDisputedInvoiceDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        /// <summary>
        /// The numeric priority and its name are separate members, and nothing in the class keeps
        /// them in step, so both must be set together.
        /// </summary>
        [DataMember]
        public int? SupplierCompanyPriorityType { get; set; }
        [DataMember]
        public string SupplierCompanyPriorityTypeName { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public string InhStatus { get; set; }
        [DataMember]
        public DateTime? InvoiceSupplyDate { get; set; }
        [DataMember]
        public DateTime? InvoiceDueDate { get; set; }
        [DataMember]
        public string InvoiceCurId { get; set; }
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public decimal? InvoiceAmountUSD { get; set; }
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public string InvoiceSupplierRefNumber { get; set; }
        [DataMember]
        public string AstId { get; set; }
    }
}
