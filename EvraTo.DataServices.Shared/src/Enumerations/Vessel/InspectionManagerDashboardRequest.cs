/*
 * Carries the filters of an inspection manager dashboard query as a data contract: a fleet or
 * vessel, a FromDate to ToDate window, an InDays count, inspection types and vessel ratings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class InspectionManagerDashboardRequest
    {
        [DataMember]
        public string FleetId { get; set; }
        /// <summary>
        /// FromDate and ToDate are non-nullable DateTime values, so when a caller leaves them unset
        /// they read as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        /// <summary>
        /// The lists have no initializer here, so they are null unless the caller or the
        /// deserializer sets them.
        /// </summary>
        [DataMember]
        public List<string> InspectionTypeList { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int InDays { get; set; }
        [DataMember]
        public bool IsFromDashboard { get; set; }
        [DataMember]
        public bool IsShowDetainedVessel { get; set; }
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
