/*
 * A request for a client's crew leave summary; IsDirectEmploymentClient defaults to false when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewLeaveSummaryRequest
    {
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
    }
}
