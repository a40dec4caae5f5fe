/*
 * Data contract of an optional FromDate and two string ids. InspectionReportRatingRequest carries
 * a list of these in its HistoricalReports member.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class HistoricalInspectionReportResponse
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string VisId { get; set; }
    }
}
