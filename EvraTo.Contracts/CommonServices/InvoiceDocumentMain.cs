/*
 * Describes one document linked to an invoice: its company, document and invoice ids, a
 * description, and who last updated it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.CommonServices
{
    [DataContract]
    public class InvoiceDocumentMain
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string InvoiceSupportingDocumentDescription { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        /// <summary>
        /// Nullable, so UpdatedOn can stay null instead of defaulting to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
