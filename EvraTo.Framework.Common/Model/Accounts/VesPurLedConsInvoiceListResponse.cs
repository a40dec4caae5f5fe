/*
 * Carries one invoice row for a list as a serializable response: ids, names, invoice and voucher
 * numbers, a currency, two totals, three dates and a status. The totals and all three dates are
 * nullable, so each can be absent on its own. InhStatus is a plain int that reads as 0 when not
 * sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class VesPurLedConsInvoiceListResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string VesselShortName { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string InvoiceText { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        /// <summary>
        /// InhTotalCurr and InhTotalBase are separate values; nothing here converts one into the
        /// other.
        /// </summary>
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public DateTime? InhDateSupInv { get; set; }
        [DataMember]
        public DateTime? InhDatePost { get; set; }
        [DataMember]
        public DateTime? InhDatePaid { get; set; }
        [DataMember]
        public string InhPayRunNumber { get; set; }
        [DataMember]
        public int InhStatus { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
    }
}
