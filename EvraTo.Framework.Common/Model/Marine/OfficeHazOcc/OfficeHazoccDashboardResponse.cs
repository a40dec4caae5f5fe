/*
 * Per-vessel dashboard figures. It holds the vessel's identity and management period, and three
 * monthly summaries for near misses, unsafe items and safe items. It also carries decimal rate
 * values, integer counts for each report kind and for open work, and open-accident details built
 * from the HazOcc model namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazoccDashboardResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public ObsNMMonthSummary NearMissSummary { get; set; }
        [DataMember]
        public ObsNMMonthSummary UnSafeSummary { get; set; }
        [DataMember]
        public ObsNMMonthSummary SafeSummary { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        /// <summary>
        /// LtifCount, TrcfCount and MexpHrs are decimals, so unlike the int counts below they can
        /// hold fractional values.
        /// </summary>
        [DataMember]
        public decimal LtifCount { get; set; }
        [DataMember]
        public decimal TrcfCount { get; set; }
        [DataMember]
        public decimal MexpHrs { get; set; }
        [DataMember]
        public int NearMissCount { get; set; }
        [DataMember]
        public int UnsafeActCount { get; set; }
        [DataMember]
        public int SafeActConditionCount { get; set; }
        [DataMember]
        public int MyReviewsCount { get; set; }
        [DataMember]
        public int PendingActionsCount { get; set; }
        [DataMember]
        public int LtiCount { get; set; }
        [DataMember]
        public int TrcCount { get; set; }
        /// <summary>
        /// UnSafeCondtionCount keeps its spelling, because the property name is the serialized
        /// member name.
        /// </summary>
        [DataMember]
        public int UnSafeCondtionCount { get; set; }
        [DataMember]
        public int OpenItemsCount { get; set; }
        [DataMember]
        public int CrewFatalityMedicalCount { get; set; }
        /// <summary>
        /// A plain bool, so it reads false when not sent; ManagementEndDate is carried separately
        /// and is not checked against it here.
        /// </summary>
        [DataMember]
        public bool HasVesselLeftManagement { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardCountDetail> OpenAccidentDetails { get; set; }
    }
}
