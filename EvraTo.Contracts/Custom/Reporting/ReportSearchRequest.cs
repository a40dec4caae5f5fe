/*
 * Criteria for searching reports by groups, state flags, keyword, report type, report name, file
 * name and SpName.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportSearchRequest
    {
        /// <summary>
        /// Groups is not initialised, so it stays null unless the caller or the deserializer sets
        /// it.
        /// </summary>
        [DataMember]
        public List<string> Groups { get; set; }
        /// <summary>
        /// Each bool? flag here has three states, and null is kept apart from false when
        /// serialized.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool? IsParameterMapped { get; set; }
        [DataMember]
        public bool? IsReportFileExists { get; set; }
        [DataMember]
        public string Keyword { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string SpName { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
