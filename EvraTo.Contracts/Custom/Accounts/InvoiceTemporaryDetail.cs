/*
 * One temporary invoice line: an account, a required amount, an optional base amount and a company
 * id with its name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceTemporaryDetail
    {
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Amount is never null and defaults to 0, while BaseAmount may be null when absent.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string IndCoyId { get; set; }
        [DataMember]
        public string IndCoyIdName { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
    }
}
