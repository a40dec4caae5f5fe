/*
 * Looks up bank details by account id and accounting company together.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetBankDetailByCoyIdAndAccIDRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
