/*
 * Describes one chart header: its id and description, chart type short code and description,
 * ChartCoyType, and whether it is deleted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartHeaderResponse
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChartHeaderDescription { get; set; }
        [DataMember]
        public string ChartTypeShortCode { get; set; }
        [DataMember]
        public string ChartTypeDescription { get; set; }
        [DataMember]
        public string ChartCoyType { get; set; }
        [DataMember]
        public bool ChartHeaderDeleted { get; set; }
    }
}
