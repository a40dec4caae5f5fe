/*
 * Request that saves executive-summary text against an inspection id, with both values carried as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SaveInspectionReportExecutiveSummaryRequest
    {
        [DataMember]
        public string ExecutiveSummary { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
    }
}
