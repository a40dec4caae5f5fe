/*
 * Describes one account in a client chart: its id, description, posting, header, parent and detail
 * ids, and a display string. The names follow ChartAccountDetailResponse with a ClientChart
 * prefix.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartAccountDetailResponse
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ClientChartDescription { get; set; }
        [DataMember]
        public string ClientChartPosting { get; set; }
        [DataMember]
        public string ClientChartHeaderId { get; set; }
        [DataMember]
        public string ClientChartParentId { get; set; }
        [DataMember]
        public string ClientChartDetailId { get; set; }
        [DataMember]
        public string ChartAccountDisplay { get; set; }
    }
}
