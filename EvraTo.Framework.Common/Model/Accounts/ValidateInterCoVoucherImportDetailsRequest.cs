/*
 * Carries an accounting company id, a journal type and the voucher details, each as a single
 * string, in a serializable request.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateInterCoVoucherImportDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string VoucherDetails { get; set; }
    }
}
