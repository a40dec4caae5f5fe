/*
 * A response carrying a single validation message string, which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class FundingReportResponse
    {
        [DataMember]
        public string ValidationMsg { get; set; }
    }
}
