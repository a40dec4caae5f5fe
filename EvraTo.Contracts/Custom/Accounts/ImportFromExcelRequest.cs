/*
 * Serializable import request holding an accounting company id, the file as raw bytes and the
 * journal type for the vouchers.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ImportFromExcelRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public byte[] File { get; set; }
        [DataMember]
        public JournalType VoucherJournalType { get; set; }
    }
}
