/*
 * Serializable request holding two string identifiers: an accounting company and a voucher.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetGeneralLedgerMemosByCoyIdRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherId { get; set; }
    }
}
