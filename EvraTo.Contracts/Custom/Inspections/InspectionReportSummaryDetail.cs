/*
 * Data contract of one summary row: a Header, a VesselId, a nullable StandardScale and three
 * nullable general-condition readings (current, previous and second last). These match the three
 * inspection ids in InspectionReportSummaryRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReportSummaryDetail
    {
        [DataMember]
        public string Header { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal? StandardScale { get; set; }
        [DataMember]
        public decimal? GeneralConditionPreviousReading { get; set; }
        [DataMember]
        public decimal? GeneralConditionSecondLastReading { get; set; }
        [DataMember]
        public decimal? GeneralConditionCurrentReport { get; set; }
    }
}
