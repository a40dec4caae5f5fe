/*
 * Holds counts of accidents, incidents, near misses and observations, grouped as open, closed and
 * new, plus a Label for the row.
 */
using System.Runtime.Serialization;

namespace Contracts.Custom
{
    [DataContract]
    public class IncidentDashboardSummary
    {
        /// <summary>
        /// Every count is a nullable int, so a missing value stays distinct from a real count of 0.
        /// </summary>
        [DataMember]
        public int? AccidentOpen { get; set; }
        [DataMember]
        public int? IncidentOpen { get; set; }
        [DataMember]
        public int? NearMissOpen { get; set; }
        [DataMember]
        public int? ObservationOpen { get; set; }
        [DataMember]
        public int? AccidentClosed { get; set; }
        [DataMember]
        public int? IncidentClosed { get; set; }
        [DataMember]
        public int? NearMissClosed { get; set; }
        [DataMember]
        public int? ObservationClosed { get; set; }
        [DataMember]
        public int? AccidentNew { get; set; }
        [DataMember]
        public int? IncidentNew { get; set; }
        /// <summary>
        /// The new group has an extra MobileObservationNew count, giving five new counts against
        /// four open and four closed.
        /// </summary>
        [DataMember]
        public int? MobileObservationNew { get; set; }
        [DataMember]
        public int? NearMissNew { get; set; }
        [DataMember]
        public int? ObservationNew { get; set; }
        [DataMember]
        public string Label { get; set; }
    }
}
