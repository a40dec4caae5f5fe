/*
 * Carries a vessel's crew planning configuration. It holds planning horizon week ranges at three
 * levels, NAN settings, wage scale, forward planning and printing options, travel days, a nested
 * cell mapping and many crew change flags. Nullable settings can be sent as unset, unlike the
 * plain bools, which default to false when omitted. The class has no logic; callers read each
 * field directly.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselPlanningConfiguration
    {
        [DataMember]
        public string VesselCrewConfigurationId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Each level is a from/to pair of nullable week counts. Nothing here checks that from is
        /// below to or that the levels do not overlap.
        /// </summary>
        [DataMember]
        public int? PHLevelOneFromWeeks { get; set; }
        [DataMember]
        public int? PHLevelOneToWeeks { get; set; }
        [DataMember]
        public int? PHLevelTwoFromWeeks { get; set; }
        [DataMember]
        public int? PHLevelTwoToWeeks { get; set; }
        [DataMember]
        public int? PHLevelThreeFromWeeks { get; set; }
        [DataMember]
        public int? PHLevelThreeToWeeks { get; set; }
        /// <summary>
        /// All of the NAN settings are nullable, so any of them can arrive unset rather than as
        /// false or 0.
        /// </summary>
        [DataMember]
        public bool? UseNANProcess { get; set; }
        [DataMember]
        public int? NANExpiryDays { get; set; }
        [DataMember]
        public int? NANWarningFlagDays { get; set; }
        [DataMember]
        public bool? IsRestrictNAN { get; set; }
        [DataMember]
        public string ConfigurationType { get; set; }
        [DataMember]
        public bool IsVesselForwardPlanningApplicable { get; set; }
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
        [DataMember]
        public string VesselWageGroupId { get; set; }
        [DataMember]
        public int? SfcTypeId { get; set; }
        [DataMember]
        public bool? IsPOEAPrintingEnable { get; set; }
        [DataMember]
        public bool? IsDebriefingEnabled { get; set; }
        [DataMember]
        public int? TravelDays { get; set; }
        [DataMember]
        public bool? IsVesselTorvalixRequired { get; set; }
        /// <summary>
        /// Its type is an empty contract, so this member carries no data beyond whether it is null.
        /// </summary>
        [DataMember]
        public VesselCMPCellMappingDetails CMPCellMappingDetails { get; set; }
        [DataMember]
        public bool? IsLOCHighlightEnable { get; set; }
        [DataMember]
        public bool? IsShowCBA { get; set; }
        [DataMember]
        public bool? IsTemporaryRankEnabled { get; set; }
        [DataMember]
        public bool IsChangeOBEndDateInGanttView { get; set; }
        [DataMember]
        public bool IsAllowSameDayPlanningForReliever { get; set; }
        [DataMember]
        public bool IsRestrictMobOfficeToAssignedBudgetedBerths { get; set; }
        [DataMember]
        public bool CrewChangeSkipPreJoinChecks { get; set; }
        [DataMember]
        public bool IsBackToBackCrewOnboardEnabled { get; set; }
        [DataMember]
        public bool IsAddTravelEnabled { get; set; }
        /// <summary>
        /// A nullable count paired with the DefaultLOCUnit string below.
        /// </summary>
        [DataMember]
        public int? DefaultLOCDays { get; set; }
        [DataMember]
        public string DefaultLOCUnit { get; set; }
        [DataMember]
        public bool CrewChangeShowReplan { get; set; }
        [DataMember]
        public bool CrewChangeAutoCreateLineup { get; set; }
        [DataMember]
        public bool CrewChangeAutoCreateLeave { get; set; }
    }
}
