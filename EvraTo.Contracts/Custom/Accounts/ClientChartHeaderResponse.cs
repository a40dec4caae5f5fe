/*
 * Response contract for a chart header, carrying its id, description, a deleted flag and the
 * company type as a string rather than as the AccountUsedBy enum.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartHeaderResponse
    {
        [DataMember]
        public string ClientChartHeaderId { get; set; }
        [DataMember]
        public string ClientChartHeaderDescription { get; set; }
        [DataMember]
        public string ClientChartCoyType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
