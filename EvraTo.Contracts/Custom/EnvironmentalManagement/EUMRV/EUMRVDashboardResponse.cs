/*
 * One vessel row on an EUMRV dashboard: name, description and build date, the last report date,
 * whether a next position exists, and a RowNumber for the row.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EUMRVDashboardResponse
    {
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        /// <summary>
        /// Nullable; null when there is no report date.
        /// </summary>
        [DataMember]
        public DateTime? LastEumrvReportDate { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
    }
}
