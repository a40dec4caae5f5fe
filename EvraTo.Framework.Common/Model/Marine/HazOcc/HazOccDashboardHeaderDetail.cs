/*
 * Serializable header figures for a HazOcc dashboard: rates and hours as decimals, accident,
 * incident and observation counts as ints, separate third-party and passenger breakdowns, vessel
 * management counts, and daughter vessel and incident totals. Every member is a plain DataMember
 * property.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazOccDashboardHeaderDetail
    {
        /// <summary>
        /// The first five members and the rate members further down are decimals, so fractional
        /// figures survive serialization without float rounding.
        /// </summary>
        [DataMember]
        public decimal LtifCount { get; set; }
        [DataMember]
        public decimal TrcfCount { get; set; }
        [DataMember]
        public decimal MexpHrs { get; set; }
        [DataMember]
        public decimal IncidentRate { get; set; }
        [DataMember]
        public decimal TotalIR { get; set; }
        /// <summary>
        /// Count members such as this are non-nullable ints that read 0 when not supplied, so an
        /// omitted count looks the same as a real zero.
        /// </summary>
        [DataMember]
        public int FatalCount { get; set; }
        [DataMember]
        public int MtcCount { get; set; }
        [DataMember]
        public int FacCount { get; set; }
        [DataMember]
        public int RwcCount { get; set; }
        [DataMember]
        public int LwcCount { get; set; }
        [DataMember]
        public int LtiCount { get; set; }
        [DataMember]
        public int TrcCount { get; set; }
        /// <summary>
        /// TotalAccidents is a separate member, not a sum computed from the counts above, so it can
        /// disagree with them if filled inconsistently.
        /// </summary>
        [DataMember]
        public int TotalAccidents { get; set; }
        [DataMember]
        public int VerySeriousIncidentCount { get; set; }
        [DataMember]
        public int SeriousIncidentCount { get; set; }
        [DataMember]
        public int ModerateIncidentCount { get; set; }
        [DataMember]
        public int MinorIncidentCount { get; set; }
        [DataMember]
        public int TotalIncidents { get; set; }
        [DataMember]
        public int NearMissCount { get; set; }
        [DataMember]
        public int UnsafeActCount { get; set; }
        [DataMember]
        public int SafeActConditionCount { get; set; }
        [DataMember]
        public int UnsafeConditionCount { get; set; }
        [DataMember]
        public int ThirdPartyFatalCount { get; set; }
        [DataMember]
        public int ThirdPartyFacCount { get; set; }
        [DataMember]
        public int ThirdPartyLwcCount { get; set; }
        [DataMember]
        public int ThirdPartyMtcCount { get; set; }
        [DataMember]
        public int ThirdPartyRwcCount { get; set; }
        [DataMember]
        public int PassengerFatalCount { get; set; }
        [DataMember]
        public int PassengerFacCount { get; set; }
        [DataMember]
        public int PassengerMtcCount { get; set; }
        /// <summary>
        /// Within the passenger group, these three are decimals while the passenger counts around
        /// them are ints.
        /// </summary>
        [DataMember]
        public decimal PassengerTrfcCount { get; set; }
        [DataMember]
        public decimal PassengerLtifCount { get; set; }
        [DataMember]
        public decimal PassengerMExpHrs { get; set; }
        [DataMember]
        public decimal NearMissRate { get; set; }
        [DataMember]
        public decimal SafeActRate { get; set; }
        [DataMember]
        public decimal UnsafeActRate { get; set; }
        [DataMember]
        public int TotalThirdPartyAccident { get; set; }
        [DataMember]
        public int TotalPassengerAccident { get; set; }
        [DataMember]
        public int PassengerLwcCount { get; set; }
        [DataMember]
        public int PassengerRwcCount { get; set; }
        /// <summary>
        /// Nothing links TotalVesselCount to the in-management and left-management counts; each is
        /// set independently.
        /// </summary>
        [DataMember]
        public int InManagementVesselCount { get; set; }
        [DataMember]
        public int LeftManagementVesselCount { get; set; }
        [DataMember]
        public int TotalVesselCount { get; set; }
        /// <summary>
        /// From here on the members are nullable, so null marks a figure that was not supplied,
        /// unlike the zero defaults above.
        /// </summary>
        [DataMember]
        public int? DaughterVesselOpenReportsCount { get; set; }
        [DataMember]
        public int? DaughterVesselOfficeRevCount { get; set; }
        [DataMember]
        public int? DaughterVesselOpenActionsCount { get; set; }
        [DataMember]
        public int? TotalEnvironmentalIncidents { get; set; }
        [DataMember]
        public int? TotalOtherIncidents { get; set; }
        [DataMember]
        public int? TotalEquipmentFailureIncidents { get; set; }
        [DataMember]
        public int? TotalOffhireIncidents { get; set; }
    }
}
