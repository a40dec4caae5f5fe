/*
 * Carries three string keys as a serializable data contract: an accounting company id, a bank file
 * reference and a JV reference.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Entity
{
    [DataContract]
    public class GetAPSBankFileJVDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string BankFileReferance { get; set; }
        [DataMember]
        public string JVReference { get; set; }
    }
}
