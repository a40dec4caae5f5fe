/*
 * A request that holds only the fleet id for a funding report.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class FundingReportRequest
    {
        [DataMember]
        public string FleetId { get; set; }
    }
}
