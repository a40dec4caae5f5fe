/*
 * One row of a purchase ledger invoice list: company, voucher and invoice ids, received,
 * supplier-invoice, posting and paid dates, currency and totals, pay note and pay run numbers,
 * text, supplier details, vessel, travel date, air company and a status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityPurchaseLedgerInvoiceList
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
        public DateTime? InhDateRec { get; set; }
        [DataMember]
        public DateTime? InhDateSupInv { get; set; }
        [DataMember]
        public DateTime? InhDatePost { get; set; }
        [DataMember]
        public DateTime? InhDatePaid { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string InhPayNoteNumber { get; set; }
        [DataMember]
        public string InhPayRunNumber { get; set; }
        /// <summary>
        /// InhTotalCurr and InhTotalBase are nullable decimals, so a total may be absent rather
        /// than zero.
        /// </summary>
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public string InhText { get; set; }
        [DataMember]
        public string InhSupInv { get; set; }
        [DataMember]
        public string InhAgentAccount { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
        [DataMember]
        public DateTime? TravelDate { get; set; }
        [DataMember]
        public string AirCoy { get; set; }
        /// <summary>
        /// A plain int rather than an enum, so its values have no names here, and an unset status
        /// reads as zero.
        /// </summary>
        [DataMember]
        public int InhStatus { get; set; }
    }
}
