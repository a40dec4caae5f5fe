/*
 * Check result for an inspection report, holding gap flags and the current executive summary.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class ValidateInspectionReportResponse
    {
        /// <summary>
        /// The "missing" flags report a gap when true, while AllRequiredQuestionsAnswered has the
        /// opposite polarity and reports no gap when true.
        /// </summary>
        [DataMember]
        public bool IsFindingMissing { get; set; }
        [DataMember]
        public bool IsRatingMissing { get; set; }
        [DataMember]
        public string ExecutiveSummary { get; set; }
        [DataMember]
        public bool IsPhotographMissing { get; set; }
        [DataMember]
        public bool AllRequiredQuestionsAnswered { get; set; }
    }
}
