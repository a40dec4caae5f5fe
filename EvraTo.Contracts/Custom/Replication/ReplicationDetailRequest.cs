/*
 * Filter for replication detail views by office, site, active flag and transport type, plus a
 * report-view filter with its own value and value type.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDetailRequest
    {
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public ReplicationPackageFilter? ReportViewFilter { get; set; }
        [DataMember]
        public TransportType? TransportTypeFilter { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public int? SiteId { get; set; }
        /// <summary>
        /// Nullable decimal: null means no value accompanies ReportViewFilter.
        /// </summary>
        [DataMember]
        public decimal? ReportViewFilterValue { get; set; }
        /// <summary>
        /// The only non-nullable value-type member, so it is false unless set.
        /// </summary>
        [DataMember]
        public bool IsReportViewFilterValueReadOnly { get; set; }
        [DataMember]
        public string ReportViewFilterValueType { get; set; }
    }
}
