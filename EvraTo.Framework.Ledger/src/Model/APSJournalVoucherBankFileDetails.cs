/*
 * Links a bank file's identifier and reference to a journal voucher reference.
 */
namespace EvraTo.Framework.Ledger.Model
{
    public class APSJournalVoucherBankFileDetails
    {
        public string APSBankFileId { get; set; }
        public string APSBankFileReference { get; set; }
        public string JVReference { get; set; }
    }
}
