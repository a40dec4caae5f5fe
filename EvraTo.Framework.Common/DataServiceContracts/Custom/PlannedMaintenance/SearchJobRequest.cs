/*
 * Request contract for a paged job search that combines text and identifier filters with a
 * full-text switch and six nullable bool filters; each bool? gives its filter a third state, null,
 * beside true and false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchJobRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// A short rather than a bool, so it can carry values other than 0 and 1, and it reads as 0
        /// when omitted.
        /// </summary>
        [DataMember]
        public short IsCritical { get; set; }
        [DataMember]
        public bool IsFulltextSearch { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        /// <summary>
        /// Non-nullable ints that read as 0 when omitted.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public bool? ExternalContractorRequired { get; set; }
        [DataMember]
        public bool? GoThroughControlOfWork { get; set; }
        [DataMember]
        public bool? JobsWithJobSurveyCode { get; set; }
        [DataMember]
        public bool? JsaRequired { get; set; }
        [DataMember]
        public string OriginSourceId { get; set; }
        [DataMember]
        public bool? ToolsAndJigsRequired { get; set; }
    }
}
