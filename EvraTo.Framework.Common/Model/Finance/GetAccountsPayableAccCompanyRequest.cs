/*
 * Names the accounting company whose payables data is requested.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetAccountsPayableAccCompanyRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
