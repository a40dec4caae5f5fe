/*
 * Data contract of a VesselId plus three inspection ids: current, previous and second last. These
 * are the same three positions InspectionReportSummaryDetail holds readings for.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReportSummaryRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string PreviousInspectionId { get; set; }
        [DataMember]
        public string SecondLastInspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
