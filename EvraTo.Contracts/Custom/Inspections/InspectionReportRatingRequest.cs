/*
 * Data contract of VesselId, VstId and SectionId, an optional FetchQuestions flag and a list of
 * HistoricalInspectionReportResponse entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReportRatingRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        /// <summary>
        /// Nullable bool: true, false or not sent.
        /// </summary>
        [DataMember]
        public bool? FetchQuestions { get; set; }
        /// <summary>
        /// Not initialized, so it is null unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<HistoricalInspectionReportResponse> HistoricalReports { get; set; }
        [DataMember]
        public string SectionId { get; set; }
    }
}
