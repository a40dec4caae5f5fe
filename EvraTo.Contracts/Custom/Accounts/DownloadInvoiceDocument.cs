/*
 * Request to download an invoice document for a company, with voucher and document identifiers,
 * options to merge by voucher and to add a cover page, and a file name chosen by the user.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DownloadInvoiceDocument
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public bool IsMergeByVoucher { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public bool IsCoverPage { get; set; }
        [DataMember]
        public string UserDefinedFileName { get; set; }
    }
}
