using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Run Optimiser Default Value Attributes.
    /// </summary>
    public enum RunOptimiserDefaultValueAttribute
    {
        /// <summary>
        /// Run Optimiser Default Value Attribute - Incompatibility.
        /// </summary>
        [EnumValueData(Name = "Incompatibility", KeyValue = "GLAS00000001")]
        Incompatibility = 0,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Doc Lead Time.
        /// </summary>
        [EnumValueData(Name = "Doc Lead Time", KeyValue = "GLAS00000002")]
        DocLeadTime,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Daily Wait Penalty.
        /// </summary>
        [EnumValueData(Name = "Daily Waiting Penalty", KeyValue = "GLAS00000003")]
        DailyWaitPenalty,

        /// <summary>
        /// Run Optimiser Default Value Attribute - COE Over In Days.
        /// </summary>
        [EnumValueData(Name = "COE Over (In days)", KeyValue = "GLAS00000004")]
        COEOverInDays,

        /// <summary>
        /// Run Optimiser Default Value Attribute - COE Under In Days.
        /// </summary>
        [EnumValueData(Name = "COE Under (In days)", KeyValue = "GLAS00000005")]
        COEUnderInDays,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Open And Open-Esc.
        /// </summary>
        [EnumValueData(Name = "Open & Open-Esc", KeyValue = "GLAS00000006")]
        OpenAndOpenEsc,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Out Of Pool.
        /// </summary>
        [EnumValueData(Name = "Out of Pool", KeyValue = "GLAS00000007")]
        OutOfPool,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Applicant.
        /// </summary>
        [EnumValueData(Name = "Applicant", KeyValue = "GLAS00000008")]
        Applicant,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Pool Adherance.
        /// </summary>
        [EnumValueData(Name = "Pool Adherance", KeyValue = "GLAS00000009")]
        PoolAdherance,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Include Optimiser.
        /// </summary>
        [EnumValueData(Name = "Include Optimiser", KeyValue = "GLAS00000010")]
        IncludeOptimiser,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Include Planning Status.
        /// </summary>
        [EnumValueData(Name = "Include Planning Status", KeyValue = "GLAS00000011")]
        IncludePlanStat,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Include Berth.
        /// </summary>
        [EnumValueData(Name = "Include Berth", KeyValue = "GLAS00000012")]
        IncludeBerth,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Wages Cost.
        /// </summary>
        [EnumValueData(Name = "Wages Cost", KeyValue = "GLAS00000013")]
        WagesCost,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Travel Cost.
        /// </summary>
        [EnumValueData(Name = "Travel Cost", KeyValue = "GLAS00000014")]
        TravelCost,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Recruitment Cost.
        /// </summary>
        [EnumValueData(Name = "Recruitment Cost", KeyValue = "GLAS00000015")]
        RecruitmentCost,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Escalation Cost.
        /// </summary>
        [EnumValueData(Name = "Escalation Cost", KeyValue = "GLAS00000016")]
        EscalationCost,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Override.
        /// </summary>
        [EnumValueData(Name = "Override", KeyValue = "GLAS00000017")]
        Override,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Rank Cat.
        /// </summary>
        [EnumValueData(Name = "Rank Cat.", KeyValue = "GLAS00000018")]
        RankCat,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Vessel.
        /// </summary>
        [EnumValueData(Name = "Vessel", KeyValue = "GLAS00000019")]
        Vessel,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Vessel Min Exp.
        /// </summary>
        [EnumValueData(Name = "Vessel (Min Experience)", KeyValue = "GLAS00000020")]
        VesselMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - VMS.
        /// </summary>
        [EnumValueData(Name = "VMS", KeyValue = "GLAS00000021")]
        VMS,

        /// <summary>
        /// Run Optimiser Default Value Attribute - VMS Min Exp.
        /// </summary>
        [EnumValueData(Name = "VMS (Min Experience)", KeyValue = "GLAS00000022")]
        VMSMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Client.
        /// </summary>
        [EnumValueData(Name = "Client", KeyValue = "GLAS00000023")]
        Client,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Client Min Exp.
        /// </summary>
        [EnumValueData(Name = "Client (Min Experience)", KeyValue = "GLAS00000024")]
        ClientMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Vessel Type.
        /// </summary>
        [EnumValueData(Name = "Vessel Type", KeyValue = "GLAS00000025")]
        VesselType,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Vessel Type Min Exp.
        /// </summary>
        [EnumValueData(Name = "Vessel Type (Min Experience)", KeyValue = "GLAS00000026")]
        VesTypeMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Rank.
        /// </summary>
        [EnumValueData(Name = "Rank", KeyValue = "GLAS00000027")]
        Rank,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Rank Min Exp.
        /// </summary>
        [EnumValueData(Name = "Rank (Min Experience)", KeyValue = "GLAS00000028")]
        RankMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Engine Type.
        /// </summary>
        [EnumValueData(Name = "Engine Type", KeyValue = "GLAS00000029")]
        EngineType,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Engine Type Min Exp.
        /// </summary>
        [EnumValueData(Name = "Engine Type (Min Experience)", KeyValue = "GLAS00000030")]
        EngTypeMinExp,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Match Budgeted Nationality Flag.
        /// </summary>
        [EnumValueData(Name = "Match Budgeted Nationality Flag", KeyValue = "GLAS00000031")]
        MatchBudNatFlg,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Match Budgeted Nationality Value.
        /// </summary>
        [EnumValueData(Name = "Match Budgeted Nationality Value", KeyValue = "GLAS00000032")]
        MatchBudNatVal,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Consider One Up Rank Flag.
        /// </summary>
        [EnumValueData(Name = "Consider for One Up Rank Flag", KeyValue = "GLAS00000033")]
        ConsOneUpRnkFlg,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Consider One Up Rank Value.
        /// </summary>
        [EnumValueData(Name = "Consider for One Up Rank Value", KeyValue = "GLAS00000034")]
        ConsOneUpRnkVal,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Consider One Down Rank Flag.
        /// </summary>
        [EnumValueData(Name = "Consider for One Down Rank Flag", KeyValue = "GLAS00000035")]
        ConsOneDwnRnkFlg,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Consider One Down Rank Value.
        /// </summary>
        [EnumValueData(Name = "Consider for One Down Rank Value", KeyValue = "GLAS00000036")]
        ConsOneDwnRnkVal,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Pair Seaffarer Flag.
        /// </summary>
        [EnumValueData(Name = "Paired Seafarer Flag", KeyValue = "GLAS00000037")]
        PairSeafarerFlg,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Pair Seaffarer Value.
        /// </summary>
        [EnumValueData(Name = "Paired Seafarer Value", KeyValue = "GLAS00000038")]
        PairSeafarerVal,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Crew Change Penalty.
        /// </summary>
        [EnumValueData(Name = "Crew Change Penalty", KeyValue = "GLAS00000039")]
        CrwChngPenalty,

        /// <summary>
        /// Run Optimiser Default Value Attribute - COE Over Penalty.
        /// </summary>
        [EnumValueData(Name = "COE Over Penalty", KeyValue = "GLAS00000040")]
        COEOverPenalty,

        /// <summary>
        /// Run Optimiser Default Value Attribute - COE Under Penalty.
        /// </summary>
        [EnumValueData(Name = "COE Under Penalty", KeyValue = "GLAS00000041")]
        COEUnderPenalty,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Preference Factor Bonus.
        /// </summary>
        [EnumValueData(Name = "Preference Factor Bonus", KeyValue = "GLAS00000042")]
        PrefFactBonus,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Relief Rule Option.
        /// </summary>
        [EnumValueData(Name = "Relief Rule Option", KeyValue = "GLAS00000043")]
        ReliefRuleOpt,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Relief Rule Template.
        /// </summary>
        [EnumValueData(Name = "Relief Rule Template", KeyValue = "GLAS00000044")]
        ReliefRuleTemplate,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Combined Experience Option.
        /// </summary>
        [EnumValueData(Name = "Combined Experience Option", KeyValue = "GLAS00000045")]
        CombinedEXPOpt,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Combined Experience Template.
        /// </summary>
        [EnumValueData(Name = "Combined Experience Template", KeyValue = "GLAS00000046")]
        CombinedEXPTemplate,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Combined Experience Matrix.
        /// </summary>
        [EnumValueData(Name = "Combined Experience Matrix", KeyValue = "GLAS00000047")]
        CombinedEXPMatrix,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Doc Lead Time Option.
        /// </summary>
        [EnumValueData(Name = "Doc Lead Time Option", KeyValue = "GLAS00000048")]
        DocLeadTimeOpt,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Crew Age Restriction.
        /// </summary>
        [EnumValueData(Name = "Crew Age Restriction", KeyValue = "GLAS00000049")]
        CrewAgeRestriction,

        /// <summary>
        /// Run Optimiser Default Value Attribute - Include TPA Crew.
        /// </summary>
        [EnumValueData(Name = "Include TPA Crew", KeyValue = "GLAS00000050")]
        IncludeTPACrew,
        AgeRestrictionLimit = 50,
        BerthTypeId = 51,
        COEOverDays = 52,
        COEOverFactor = 53,
        COEOverPenaltyFactor = 54,
        COEUnderDays = 55,
        COEUnderFactor = 56,
        COEUnderPenaltyFactor = 57,
        ClientExperience = 58,
        ClientExperienceFactor = 59,
        ClientExperienceMin = 60,
        ClientExperienceMinimumValue = 61,
        CombineExperiences = 62,
        CombineExperiencesOilMatrixType = 63,
        CombinedExperienceSelectedMatrixTypeId = 64,
        CombinedExperiencedOverrideType = 65,
        CombinedExperiencedSelectedTemplateId = 66,
        ConsiderForOneDownRank = 67,
        ConsiderForOneDownRankFactor = 68,
        ConsiderForOneUpRank = 69,
        ConsiderForOneUpRankFactor = 70,
        CostOfRecruitment = 71,
        CostOfTravelUnit = 72,
        CostOfWagesUnit = 73,
        CrewBerthType = 74,
        CrewChangePenaltyFactor = 75,
        DefaultTemplateCombineExperience = 76,
        DefaultTemplateReliefRules = 77,
        DocTimeFlag = 78,
        DocTimeOverrideType = 79,
        DocsLeadTime = 80,
        DocsLeadTimeOption = 81,
        EngineCategoryExperience = 82,
        EngineCategoryExperienceFactor = 83,
        EngineCategoryExperienceMin = 84,
        EngineCategoryExperienceMinimumValue = 85,
        EscalationCostFactor = 86,
        EscalationCostUnit = 87,
        IncludeApplicant = 88,
        IncludeApplicantCount = 89,
        IncludeExperiences = 90,
        IncludeIncompatibility = 91,
        IncludeOpenAndOpenEsc = 92,
        IncludeOpenAndOpenEscCount = 93,
        IncludeOptimize = 94,
        IncludePoolAdherance = 95,
        IncludePoolAdherence = 96,
        IncludeSfC = 97,
        IncludeSfCCount = 98,
        IsConsiderForOneDownRank = 99,
        IsConsiderForOneUpRank = 100,
        IsIncludeOptimiser = 101,
        IsMatchBudgetedNationality = 102,
        IsPairedSeafarer = 103,
        JoinOpenRLOverrideOption = 104,
        MatchBudgetNationality = 105,
        MatchBudgetNationalityFactor = 106,
        MatchBudgetedNationalityFactor = 107,
        MinExperienceOverrideType = 108,
        PairedSeafarer = 109,
        PairedSeafarerFactor = 110,
        PreferenceFactorBonusFactor = 111,
        RankCategoryExperience = 112,
        RankCategoryExperienceMin = 113,
        RankCategoryList = 114,
        RankExperienceFactor = 115,
        RankExperienceMinimumValue = 116,
        RecruitmentCostFactor = 117,
        ReliefRuleOverrideType = 118,
        ReliefRuleSelectedTemplateId = 119,
        ReliefRulesRetiredCrew = 120,
        TravelCostValue = 121,
        VesGenTypeExperience = 122,
        VesGenTypeExperienceFactor = 123,
        VesGenTypeExperienceMin = 124,
        VesGenTypeExperienceMinimumValue = 125,
        VesselExperience = 126,
        VesselExperienceFactor = 127,
        VesselExperienceMin = 128,
        VesselExperienceMinimumValue = 129,
        VesselTypeExperienceFactor = 130,
        VesselTypeExperienceMinimumValue = 131,
        VmsVerExperience = 132,
        VmsVerExperienceMin = 133,
        WagesCostValue = 134,
        WaitingPenaltyCriteria = 135,
        WaitingPenaltyUnit = 136,
    }
}
