/*
 * Looks up chart accounts under a chart header, optionally below a parent and filtered by a search
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ChartDetailAccountRequest
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
