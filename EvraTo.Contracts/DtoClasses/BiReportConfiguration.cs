/*
 * Report configuration entry with ordering, title, identifiers, category, four parameter names,
 * template, URL and control details, serialized without logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class BiReportConfiguration
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int Ordering { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public string BrcId { get; set; }
        /// <summary>
        /// Nullable bool, so besides true and false a configuration can leave this unset.
        /// </summary>
        [DataMember]
        public bool? BrcIsPowerBiReport { get; set; }
        [DataMember]
        public string BrcReportId { get; set; }
        [DataMember]
        public string BrcWorkspaceId { get; set; }
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// Non-nullable Guid, so a value is present after deserialization even when the payload
        /// omitted it.
        /// </summary>
        [DataMember]
        public Guid ControlId { get; set; }
        [DataMember]
        public string DashboardId { get; set; }
        /// <summary>
        /// ParamName1 to ParamName4 are fixed slots, not a list, so supporting a fifth parameter
        /// changes the contract.
        /// </summary>
        [DataMember]
        public string ParamName1 { get; set; }
        [DataMember]
        public string ParamName2 { get; set; }
        [DataMember]
        public string ParamName3 { get; set; }
        [DataMember]
        public string ParamName4 { get; set; }
        [DataMember]
        public string Template { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string ControlName { get; set; }
    }
}
