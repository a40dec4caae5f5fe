/*
 * Lookup criteria for chart account codes under one chart header and accounting company, narrowed
 * by ChdPosting.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartAccountCodeDetailRequest
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChdPosting { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
