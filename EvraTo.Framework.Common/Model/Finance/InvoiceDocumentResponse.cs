/*
 * Record of an invoice document update: company, document id, voucher number, updater and update
 * time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceDocumentResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// This is non-nullable, so an unset time reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
