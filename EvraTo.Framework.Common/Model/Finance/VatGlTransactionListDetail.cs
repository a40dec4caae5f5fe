/*
 * Describes one general ledger transaction for a VAT listing: document id, a nullable GltOpen
 * value, and an account id with its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VatGlTransactionListDetail
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountIdDesc { get; set; }
    }
}
