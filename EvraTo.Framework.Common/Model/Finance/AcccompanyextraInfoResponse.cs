/*
 * Serializable set of nullable decimal limits for one company. Journal limits are numbered one to
 * six; sales invoice, sales credit note, credit note and invoice limits are each numbered one to
 * five. Every limit is null when it is not supplied, so a consumer must tell a missing limit apart
 * from a zero one. The members are declared out of numeric order. DataContractSerializer orders
 * members alphabetically when no Order is given, so the declaration order does not set the wire
 * order either.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AcccompanyextraInfoResponse
    {
        [DataMember]
        public decimal? AceJournalLimit2 { get; set; }
        [DataMember]
        public decimal? AceJournalLimit3 { get; set; }
        [DataMember]
        public decimal? AceJournalLimit4 { get; set; }
        [DataMember]
        public decimal? AceJournalLimit5 { get; set; }
        [DataMember]
        public decimal? AceJournalLimit1 { get; set; }
        /// <summary>
        /// This is the only sixth level; every other limit family stops at five.
        /// </summary>
        [DataMember]
        public decimal? AceJournalLimit6 { get; set; }
        [DataMember]
        public decimal? AceSalesInvoiceLimit2 { get; set; }
        [DataMember]
        public decimal? AceSalesInvoiceLimit3 { get; set; }
        [DataMember]
        public decimal? AceSalesInvoiceLimit4 { get; set; }
        [DataMember]
        public decimal? AceSalesInvoiceLimit1 { get; set; }
        [DataMember]
        public decimal? AceSalesCreditNoteLimit2 { get; set; }
        [DataMember]
        public decimal? AceSalesCreditNoteLimit3 { get; set; }
        [DataMember]
        public decimal? AceSalesCreditNoteLimit4 { get; set; }
        [DataMember]
        public decimal? AceSalesInvoiceLimit5 { get; set; }
        [DataMember]
        public decimal? AceSalesCreditNoteLimit1 { get; set; }
        [DataMember]
        public decimal? AceSalesCreditNoteLimit5 { get; set; }
        [DataMember]
        public decimal? AceCreditNoteLimit1 { get; set; }
        [DataMember]
        public decimal? AceCreditNoteLimit2 { get; set; }
        [DataMember]
        public decimal? AceCreditNoteLimit3 { get; set; }
        [DataMember]
        public decimal? AceCreditNoteLimit4 { get; set; }
        [DataMember]
        public decimal? AceCreditNoteLimit5 { get; set; }
        [DataMember]
        public decimal? AceInvoiceLimit1 { get; set; }
        [DataMember]
        public decimal? AceInvoiceLimit2 { get; set; }
        [DataMember]
        public decimal? AceInvoiceLimit3 { get; set; }
        [DataMember]
        public decimal? AceInvoiceLimit4 { get; set; }
        [DataMember]
        public decimal? AceInvoiceLimit5 { get; set; }
    }
}
