/*
 * Declares the crew-domain enumerations: master data tables, memo types, planning and service
 * statuses, pool types, search columns and filters. Most members carry an EnumValueData attribute
 * from the Helpers namespace that pairs a display Name with a KeyValue string, and code that needs
 * a member's string key reads it from that attribute. The link between a member's integer value
 * and its key differs from enum to enum. In some enums the key equals the value, in some it is the
 * value plus one, in some it is a fixed code with no numeric link, and in some it comes from
 * nameof of the member. Members without the attribute have only a name and an integer.
 */
using System;
using System.Collections.Generic;

using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Each member's KeyValue gives the master data table's key string, and its Name gives a
    /// display label. The first 45 members take implicit values 0 to 44, running from
    /// ContractLengthUnits 0 to CRAStatus 44. The explicit 45 on CommentOnOppositionReason
    /// continues that run without a gap. Inserting a member anywhere before CRAStatus would move
    /// CRAStatus to 45, where it would share a value with CommentOnOppositionReason.
    /// </summary>
    public enum CrewMasterDataTables
    {
        /// <summary>
        /// Keys vary in casing and separators from member to member, for example
        /// ContractLengthUnits, Personal_Note_Type and NATIONALITY_TYPE. No key can be derived from
        /// its member name, so each one must be copied exactly.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Contract Length Units", KeyValue = "ContractLengthUnits")]
        ContractLengthUnits,

        [DataAttributes.EnumValueData(Name = "Personal Note Type", KeyValue = "Personal_Note_Type")]
        PersonalNoteType,

        [DataAttributes.EnumValueData(Name = "Service Event Types", KeyValue = "SRV_Event_Types")]
        ServiceEventTypes,

        [DataAttributes.EnumValueData(Name = "Service Note Type", KeyValue = "ServiceNoteType")]
        ServiceNoteType,

        [DataAttributes.EnumValueData(Name = "Nationality Type", KeyValue = "NATIONALITY_TYPE")]
        NationalityType,

        [DataAttributes.EnumValueData(Name = "Plan Restrict Type", KeyValue = "PLAN_RESTRICT_TYPE")]
        PLAN_RESRTICTED_TYPE,

        [DataAttributes.EnumValueData(Name = "Document Reject Reason", KeyValue = "DocumentRejectReason")]
        Document_Reject_Reason,

        [DataAttributes.EnumValueData(Name = "CRW Planned Released SubStatus", KeyValue = "CRWPlannedReleasedSubStatus")]
        CRW_Planned_Released_SubStatus,

        /// <summary>
        /// The member name, the display Name and the key all differ here. A lookup by the key
        /// "CrewCell" lands on this member, value 8, not on any member named after cells.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Crew Pool Team Member Role", KeyValue = "CrewCell")]
        CrewPoolTeamMemberRole,

        [DataAttributes.EnumValueData(Name = "Task Type Group", KeyValue = "TASK_TYPE_GROUP")]
        TASK_TYPE_GROUP,

        [DataAttributes.EnumValueData(Name = "SRM", KeyValue = "SRM")]
        SRM,

        [DataAttributes.EnumValueData(Name = "CRWAppraisal", KeyValue = "CRWAppraisal")]
        CRWAppraisal,

        [DataAttributes.EnumValueData(Name = "Medical Disability", KeyValue = "MedicalDisability")]
        MedicalDisability,

        [DataAttributes.EnumValueData(Name = "Medical Case Status", KeyValue = "MedicalCaseStatus")]
        MedicalCaseStatus,

        [DataAttributes.EnumValueData(Name = "Medical Status", KeyValue = "MedicalStatus")]
        MedicalStatus,

        [DataAttributes.EnumValueData(Name = "Medical Classification", KeyValue = "MedicalClassification")]
        MedicalClassification,

        [DataAttributes.EnumValueData(Name = "Crewing Test Purpose", KeyValue = "CRWTestPurpose")]
        CRWTestPurpose,

        [DataAttributes.EnumValueData(Name = "Crewing Chart Purpose", KeyValue = "CRWChartWork")]
        CRWChartWork,

        [DataAttributes.EnumValueData(Name = "Crewing Mandatory Questions", KeyValue = "CRWMandQuestion")]
        CRWMandQuestion,

        [DataAttributes.EnumValueData(Name = "Crew Requirement Status", KeyValue = "CrewRequirementStatus")]
        CrewRequirementStatus,

        /// <summary>
        /// The member CRWCLVesCrewList, value 20, carries the key "MonthsForRelieverNotRequired".
        /// Any lookup by that key string resolves to this member whatever its name says.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Months for Reliever not Required", KeyValue = "MonthsForRelieverNotRequired")]
        CRWCLVesCrewList,

        [DataAttributes.EnumValueData(Name = "Statuses for Dispensations", KeyValue = "DispensationStatus")]
        DispensationStatus,

        [DataAttributes.EnumValueData(Name = "Types for Dispensations", KeyValue = "DispensationType")]
        DispensationType,

        [DataAttributes.EnumValueData(Name = "Vessel Wage Scale Required Types", KeyValue = "VesWageScaleReqType")]
        VesWageScaleReqType,

        [DataAttributes.EnumValueData(Name = "Crew Requirement Rejection Reason", KeyValue = "CrewRequirementRejectionReason")]
        CrewRequirementRejectionReason,

        [DataAttributes.EnumValueData(Name = "Crew Requirement Contract Type", KeyValue = "CrewRequirementContractType")]
        CrewRequirementContractType,

        [DataAttributes.EnumValueData(Name = "SFC TYPE", KeyValue = "SFC_TYPE")]
        SFCType,

        [DataAttributes.EnumValueData(Name = "Cell Type", KeyValue = "CREW_CELL_TYPE")]
        CrewCellType,

        [DataAttributes.EnumValueData(Name = "Vessel Training System", KeyValue = "VesselTrainingSystem")]
        VesselTrainingSystem,

        [DataAttributes.EnumValueData(Name = "Applicable Seniority", KeyValue = "ApplicableSeniority")]
        ApplicableSeniority,

        [DataAttributes.EnumValueData(Name = "Covid Vaccine Type", KeyValue = "CovidVaccineType")]
        CovidVaccineType,

        [DataAttributes.EnumValueData(Name = "Covid Vaccine Provider", KeyValue = "CovidVaccineProvider")]
        CovidVaccineProvider,

        [DataAttributes.EnumValueData(Name = "Covid Document Type", KeyValue = "CovidDocumentType")]
        CovidDocumentType,

        [DataAttributes.EnumValueData(Name = "Crew Notification Status", KeyValue = "CrewNotificationStatus")]
        CrewNotificationStatus,

        [DataAttributes.EnumValueData(Name = "Crew Notification Delivery Type", KeyValue = "CrewNotificationDeliveryType")]
        CrewNotificationDeliveryType,

        [DataAttributes.EnumValueData(Name = "OM Templates", KeyValue = "OMTemplates")]
        OMTemplates,

        [DataAttributes.EnumValueData(Name = "Crew Interview Reject Reason", KeyValue = "CrewInterviewRejectReason")]
        CrewInterviewRejectReason,

        [DataAttributes.EnumValueData(Name = "Crew Interview Candidate Type", KeyValue = "CrewInterviewCandidateType")]
        CrewInterviewCandidateType,

        [DataAttributes.EnumValueData(Name = "Medical Claim Status", KeyValue = "MedicalClaimStatus")]
        MedicalClaimStatus,

        [DataAttributes.EnumValueData(Name = "Medical Claim Made", KeyValue = "MedicalClaimMade")]
        MedicalClaimMade,

        [DataAttributes.EnumValueData(Name = "WorkStatus", KeyValue = "WorkStatus")]
        WorkStatus,

        [DataAttributes.EnumValueData(Name = "PaymentCardRegistrationStatus", KeyValue = "PaymentCardRegistrationStatus")]
        PaymentCardRegistrationStatus,

        [DataAttributes.EnumValueData(Name = "CRW Planned Dispute SubStatus", KeyValue = "CRWPlannedDisputeSubStatus")]
        CrewPlannedDisputeSubStatus,
        
        [DataAttributes.EnumValueData(Name = "Crew Recruitment Tracking Status", KeyValue = "CrewRecruitmentTrackingStatus")]
        CrewRecruitmentTrackingStatus,

        [DataAttributes.EnumValueData(Name = "CRA Status", KeyValue = "CRAStatus")]
        CRAStatus,
        /// <summary>
        /// CommentOnOppositionReason through VesselBerths have explicit values 45 to 50 and no
        /// EnumValueData attribute. Code that maps these members to keys through the attribute
        /// finds no Name or KeyValue for them.
        /// </summary>
        CommentOnOppositionReason = 45,
        CrewReleaseSubStatusReason = 46,
        Crw_CrewAppraisalLockDays = 47,
        LicenceManagement = 48,
        ReleasedReason = 49,
        VesselBerths = 50,
    }

    /// <summary>
    /// Keys are the ordinals "1" to "7" written as strings, while the implicit integer values run
    /// from 0 to 6. Any enum-to-key conversion must go through the attribute, not through the
    /// integer value. The members from 7 on are the names the memo screens use for those same
    /// memo types and carry their keys (CRQ and CentralisedRequest "2", CrewPromotion "1",
    /// ShoreCrewLineup "3", CrewRecruitment "4", CrewRecruitmentTracking "5", CadetTracking "6");
    /// OperationlWorkingCrew names none of them and keeps the ordinal rule ("14").
    /// </summary>
    public enum CrewMemoType
    {
        [DataAttributes.EnumValueData(Name = "Promotion Management", KeyValue = "1")]
        CRWPromotionHeader,

        [DataAttributes.EnumValueData(Name = "Centralised Request", KeyValue = "2")]
        CRWCentralisedRequest,
        
        [DataAttributes.EnumValueData(Name = "Crew Lineup", KeyValue = "3")]
        CRWLineup,

        [DataAttributes.EnumValueData(Name = "Recruitment Request", KeyValue = "4")]
        CRWRecruitmentRequest,

        [DataAttributes.EnumValueData(Name = "Recruitment Tracking Memo", KeyValue = "5")]
        CRWRecruitmentTracking,

        [DataAttributes.EnumValueData(Name = "Cadet Tracking Memo", KeyValue = "6")]
        CRWCadetProgramDetails,

        /// <summary>
        /// CRWPersonalDetails takes implicit value 6 and key "7". The explicit 7 on CRQ starts the
        /// second group right after it. A member added at the end of the first group would take
        /// value 7 and clash with CRQ.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Crew Personal Details", KeyValue = "7")]
        CRWPersonalDetails,

        /// <summary>
        /// The key "2" is shared by three members with values 1, 7 and 9. A reverse lookup from "2"
        /// cannot name a single member, so callers that need a specific one should hold the member
        /// itself rather than its key.
        /// </summary>
        [DataAttributes.EnumValueData(KeyValue = "2")]
        CRQ = 7,

        [DataAttributes.EnumValueData(KeyValue = "6")]
        CadetTracking = 8,

        [DataAttributes.EnumValueData(KeyValue = "2")]
        CentralisedRequest = 9,

        [DataAttributes.EnumValueData(KeyValue = "1")]
        CrewPromotion = 10,

        [DataAttributes.EnumValueData(KeyValue = "4")]
        CrewRecruitment = 11,

        [DataAttributes.EnumValueData(KeyValue = "5")]
        CrewRecruitmentTracking = 12,

        /// <summary>
        /// This member has value 13 and key "14", while ShoreCrewLineup has value 14 but key "3".
        /// Casting the integer 14 gives ShoreCrewLineup, but the key "14" belongs to this member.
        /// </summary>
        [DataAttributes.EnumValueData(KeyValue = "14")]
        OperationlWorkingCrew = 13,

        [DataAttributes.EnumValueData(KeyValue = "3")]
        ShoreCrewLineup = 14,
    }

    public enum CrewPaymentCardReferenceType
    {
        [DataAttributes.EnumValueData(Name = "Crew ID", KeyValue = nameof(CrewId))]
        CrewId = 0,

        [DataAttributes.EnumValueData(Name = "Crew PCN", KeyValue = nameof(CrewPCN))]
        CrewPCN = 1,

        [DataAttributes.EnumValueData(Name = "Alternate Reference", KeyValue = nameof(AlternateReference))]
        AlternateReference = 2,

        [DataAttributes.EnumValueData(Name = "Auto Generated ID", KeyValue = nameof(AutoGeneratedReference))]
        AutoGeneratedReference = 3,
    }

    /// <summary>
    /// The keys "0" and "1" equal the implicit values 0 and 1, so here the integer and the key
    /// agree. Reordering the two members would break that agreement, because the attribute keys
    /// stay with their members.
    /// </summary>
    public enum CrewPlanningRestrictedType
    {
        [DataAttributes.EnumValueData(Name = "Vessel", KeyValue = "0")]
        Vessel,
        [DataAttributes.EnumValueData(Name = "Fleet", KeyValue = "1")]
        Fleet
    }

    /// <summary>
    /// The first eleven members, Planned 0 to Dispute 10, carry short codes as Name and "VSHP"
    /// strings as KeyValue. The numeric tails of those keys do not follow member order: Planned 0
    /// has the tail 11 and Proposed 1 has 01. Neither the integer nor the position of a member
    /// gives its key.
    /// </summary>
    public enum CrewPlanningStatus
    {
        [DataAttributes.EnumValueData(Name = "PL", KeyValue = "VSHP00000011")]
        Planned,
        [DataAttributes.EnumValueData(Name = "PR", KeyValue = "VSHP00000001")]
        Proposed,
        [DataAttributes.EnumValueData(Name = "A", KeyValue = "VSHP00000002")]
        Approved,
        [DataAttributes.EnumValueData(Name = "RD", KeyValue = "VSHP00000004")]
        Ready,
        [DataAttributes.EnumValueData(Name = "RL", KeyValue = "VSHP00000008")]
        Released,
        [DataAttributes.EnumValueData(Name = "RJ", KeyValue = "VSHP00000003")]
        Rejected,
        [DataAttributes.EnumValueData(Name = "J", KeyValue = "VSHP00000007")]
        Joined,
        [DataAttributes.EnumValueData(Name = "C", KeyValue = "VSHP00000012")]
        Cancelled,
        [DataAttributes.EnumValueData(Name = "PP", KeyValue = "VSHP00000013")]
        PlanProposed,
        /// <summary>
        /// ToBeAssigned has value 9 and shows "TBA" as its Name. The separate member TBA further
        /// down has value 161 and no attribute. Matching the text "TBA" against Name gives 9, but
        /// parsing it as a member name gives 161.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "TBA", KeyValue = "VSHP00000014")]
        ToBeAssigned,
        /// <summary>
        /// Dispute has value 10, Name "D" and the key with tail 15. It is a different member from
        /// Disputed, value 43, which carries no attribute.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "D", KeyValue = "VSHP00000015")]
        Dispute,
        /// <summary>
        /// From ACCEPTED on, members carry explicit values 11 to 202 in one unbroken run and no
        /// attribute. Several names differ only in case and are still distinct members with their
        /// own values: ACCEPTED 11 and Accepted 12, OnBoard 99 and Onboard 102, StandBy 157 and
        /// Standby 158, and Cancelled 7 and cancelled 196. A case-insensitive name match is
        /// ambiguous for such pairs, so parsing must be case-sensitive to reach a specific member.
        /// </summary>
        ACCEPTED = 11,
        Accepted = 12,
        Accommodation = 13,
        Active = 14,
        Adviced = 15,
        Air = 16,
        ApprovalPending = 17,
        ApprovedAwaitingMobilisation = 18,
        Archive = 19,
        Assigned = 20,
        Available = 21,
        AwaitingNAN = 22,
        AwaitingSignOff = 23,
        AwaitingTraining = 24,
        BeenOffered = 25,
        Booked = 26,
        Break = 27,
        BtFinished = 28,
        BtStarted = 29,
        ChangeOfRellief = 30,
        CheckedOut = 31,
        CheckedSigned = 32,
        Cleared = 33,
        Confirmed = 34,
        ContractCreated = 35,
        Contracted = 36,
        ConvertedToIcb = 37,
        DECLINED = 38,
        Deceased = 39,
        Deleted = 40,
        Demoted = 41,
        Disembarkation = 42,
        Disputed = 43,
        Drafted = 44,
        DueRelief = 45,
        Embarkation = 46,
        ExpiredCleared = 47,
        Extension = 48,
        Finished_with_vessel = 49,
        Firm = 50,
        FlightRequested = 51,
        ForceApproved = 52,
        GangwayReturn = 53,
        HighRisk = 54,
        HomeLi = 55,
        Hospital = 56,
        IcbConfirmed = 57,
        Ignored1 = 58,
        Ignored2 = 59,
        InProgress = 60,
        InSignOffWindow = 61,
        InTraining = 62,
        Ineligible = 63,
        Internal = 64,
        InvalidNAN = 65,
        JobRecommended = 66,
        LateLeave = 67,
        LateOnBoard = 68,
        Leave = 69,
        LeavePayBack = 70,
        Legal = 71,
        Locked = 72,
        MasterConfirmed = 73,
        McuRequested = 74,
        McuScheduled = 75,
        MedicalBoarded = 76,
        MissingValidatedAwaitingApproval = 77,
        MobilisationCentre = 78,
        NAN = 79,
        NANCancelled = 80,
        NoLongerReplacing = 81,
        NotAvailable = 82,
        NotEmbarked = 83,
        NotInService = 84,
        NotPlanned = 85,
        NotRecommended = 86,
        NotToBeOnboarded1 = 87,
        NotToBeOnboarded2 = 88,
        OFFERED = 89,
        ONB = 90,
        OPTED = 91,
        Occupied = 92,
        OffSignerPlanned = 93,
        OffWork = 94,
        Off_Hire = 95,
        Officesg = 96,
        OffsignerRelieverHeldForOSLOC = 97,
        OffsignerRelieverHeldForTQ = 98,
        OnBoard = 99,
        OnHold = 100,
        OnLeave = 101,
        Onboard = 102,
        Onhold = 103,
        Open = 104,
        Optimised = 105,
        Options = 106,
        Ordered = 107,
        OtherShip = 108,
        OutNS = 109,
        OverlapApproved = 110,
        OwnerApproved = 111,
        PENDING = 112,
        Pencil = 113,
        PendingConfirmation = 114,
        PendingContract = 115,
        PendingWages = 116,
        Personal = 117,
        Personnal = 118,
        Placed = 119,
        PlanFix = 120,
        PlannedAsRelief = 121,
        PlanningConfirmed = 122,
        PlanningNotConfirmed = 123,
        PreContracted = 124,
        PreSea = 125,
        Promoted = 126,
        Proposal = 127,
        Propose = 128,
        Provisional = 129,
        Provisioning = 130,
        REJECTED = 131,
        ReProposed = 132,
        ReadyExt = 133,
        ReadyInt = 134,
        ReadyOnline = 135,
        ReliefDue = 136,
        Relieved = 137,
        Reliever = 138,
        RelieverOnboard = 139,
        RepatriationRequested = 140,
        Requested = 141,
        Reserved = 142,
        Resigned = 143,
        Rested = 144,
        Resting = 145,
        SIGNEDOFF = 146,
        SIGNEDON = 147,
        ScheduledForSignon = 148,
        Selected = 149,
        Sent = 150,
        ShoreLeave = 151,
        SickLeave = 152,
        SignOff = 153,
        SignOn = 154,
        Signed = 155,
        SignedOff = 156,
        StandBy = 157,
        Standby = 158,
        Surplus = 159,
        SwapRelieffollupTopickup = 160,
        TBA = 161,
        TBARANominated = 162,
        TBARASwapped = 163,
        TOBEMOBILISED = 164,
        TRClosed = 165,
        TROpen = 166,
        Tentative = 167,
        Termination = 168,
        ToBeArranged = 169,
        ToBeAvailable = 170,
        Training = 171,
        Transfer = 172,
        Trash = 173,
        TravelBack = 174,
        TravelTo = 175,
        Travelling = 176,
        Travelling2 = 177,
        UnAssigned = 178,
        UnableToConfirm = 179,
        Unknown = 180,
        Unmasked = 181,
        Unplanned = 182,
        Unvailable = 183,
        Unverified = 184,
        Vacation = 185,
        VirtualONB = 186,
        WL = 187,
        Wait = 188,
        WaitingForRelief = 189,
        Wanted = 190,
        YetFix = 191,
        AwaitingCompliance = 192,
        AwaitingCrew = 193,
        /// <summary>
        /// The lowercase members arrived to servicecomplete take 194 to 199. Three of them share a
        /// spelling, apart from case, with earlier members: booked 195 with Booked 26, cancelled
        /// 196 with Cancelled 7, and released 198 with Released 4.
        /// </summary>
        arrived = 194,
        booked = 195,
        cancelled = 196,
        inservice = 197,
        released = 198,
        servicecomplete = 199,
        /// <summary>
        /// These last three members take 200 to 202. Every value from 0 to 202 is used, so a new
        /// member needs 203 or higher to avoid sharing a value.
        /// </summary>
        PlannedinActive = 200,
        PlannedinSTS = 201,
        PlannedinApproval = 202,
    }
    
    /// <summary>
    /// Sent 0 through Cancelled 5 carry "VGRP" keys whose tails run from 01 to 06, one above each
    /// value. For example, Sent 0 has the tail 01 and Cancelled 5 has the tail 06.
    /// </summary>
    public enum CrewPolicyStatus
    {
        [DataAttributes.EnumValueData(Name = "Sent", KeyValue = "VGRP00000001")]
        Sent = 0,
        [DataAttributes.EnumValueData(Name = "In Progress", KeyValue = "VGRP00000002")]
        InProgress = 1,
        [DataAttributes.EnumValueData(Name = "Completed", KeyValue = "VGRP00000003")]
        Completed = 2,
        [DataAttributes.EnumValueData(Name = "Overdue", KeyValue = "VGRP00000004")]
        Overdue = 3,
        [DataAttributes.EnumValueData(Name = "Drafted", KeyValue = "VGRP00000005")]
        Drafted = 4,
        [DataAttributes.EnumValueData(Name = "Cancelled", KeyValue = "VGRP00000006")]
        Cancelled = 5,
        /// <summary>
        /// These five members take explicit values 6 to 10 and carry no EnumValueData attribute, so
        /// they have no Name or KeyValue.
        /// </summary>
        A = 6,
        C = 7,
        I = 8,
        P = 9,
        S = 10,
    }

    /// <summary>
    /// Values start at 1 and skip 4. Neither 0, the default of an unassigned field of this type,
    /// nor 4 names a member. Every key is the member's own value written as a string, for example
    /// CMPCell 5 has key "5" and SP 28 has key "28". Only the first six members carry a Name.
    /// </summary>
    public enum CrewPoolType
    {
        [DataAttributes.EnumValueData(Name = "Mobilisation Cell", KeyValue = "1")]
        MobilisationCell = 1,
        [DataAttributes.EnumValueData(Name = "Planning Cell", KeyValue = "2")]
        PlanningCell = 2,
        [DataAttributes.EnumValueData(Name = "Queue", KeyValue = "3")]
        Queue = 3,
        [DataAttributes.EnumValueData(Name = "CMP Cell", KeyValue = "5")]
        CMPCell = 5,
        [DataAttributes.EnumValueData(Name = "Recruitment Cell", KeyValue = "6")]
        RecruitmentCell = 6,
        [DataAttributes.EnumValueData(Name = "Travel Cell", KeyValue = "7")]
        TravelCell = 7,
        [DataAttributes.EnumValueData(KeyValue = "8")]
        Assessment = 8,
        [DataAttributes.EnumValueData(KeyValue = "9")]
        AwaitingContract = 9,
        [DataAttributes.EnumValueData(KeyValue = "10")]
        CMP = 10,
        [DataAttributes.EnumValueData(KeyValue = "11")]
        Cell = 11,
        [DataAttributes.EnumValueData(KeyValue = "12")]
        CrewQueue = 12,
        [DataAttributes.EnumValueData(KeyValue = "13")]
        Generic = 13,
        [DataAttributes.EnumValueData(KeyValue = "14")]
        HOBCMPCELL = 14,
        [DataAttributes.EnumValueData(KeyValue = "15")]
        HiddenRecruitmentCell = 15,
        [DataAttributes.EnumValueData(KeyValue = "16")]
        Mobilisation = 16,
        [DataAttributes.EnumValueData(KeyValue = "17")]
        Offshore = 17,
        [DataAttributes.EnumValueData(KeyValue = "18")]
        PLC = 18,
        [DataAttributes.EnumValueData(KeyValue = "19")]
        Permanent = 19,
        [DataAttributes.EnumValueData(KeyValue = "20")]
        Planning = 20,
        [DataAttributes.EnumValueData(KeyValue = "21")]
        Pooling = 21,
        [DataAttributes.EnumValueData(KeyValue = "22")]
        Private = 22,
        [DataAttributes.EnumValueData(KeyValue = "23")]
        QCL = 23,
        [DataAttributes.EnumValueData(KeyValue = "24")]
        RES = 24,
        [DataAttributes.EnumValueData(KeyValue = "25")]
        RecruitmentPool = 25,
        [DataAttributes.EnumValueData(KeyValue = "26")]
        Relief = 26,
        [DataAttributes.EnumValueData(KeyValue = "27")]
        Reliever = 27,
        [DataAttributes.EnumValueData(KeyValue = "28")]
        SP = 28,
    }

    /// <summary>
    /// Values are 1 to 8 and 11, and each key equals its value as a string. The values 0, 9 and 10
    /// name no member, so casting one of them yields an unnamed value of this type.
    /// </summary>
    public enum CrewPromotionHeaderStatus
    {
        [DataAttributes.EnumValueData(Name = "Suggested For Promotion", KeyValue = "1")]
        SuggestedForPromotion = 1,
        [DataAttributes.EnumValueData(Name = "Recommended for Promotion", KeyValue = "2")]
        RecommendedForPromotion = 2,
        [DataAttributes.EnumValueData(Name = "Assessment in Progress", KeyValue = "3")]
        AssessmentInProgress = 3,
        [DataAttributes.EnumValueData(Name = "Assessment Failed", KeyValue = "4")]
        AssessmentFailed = 4,
        [DataAttributes.EnumValueData(Name = "Pending Approval", KeyValue = "5")]
        PendingApproval = 5,
        [DataAttributes.EnumValueData(Name = "Approved", KeyValue = "6")]
        Approved = 6,
        [DataAttributes.EnumValueData(Name = "Rejected By Seafarer", KeyValue = "7")]
        RejectedBySeafarer = 7,
        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "8")]
        Rejected = 8,
        [DataAttributes.EnumValueData(Name = "Promoted", KeyValue = "11")]
        Promoted = 11
    }

    /// <summary>
    /// Values 0 to 2 follow declaration order, but the key tails run 09, 10 and 01. The key of
    /// SeniorOfficers is the same string as the key of CrewPlanningStatus.Proposed. Keys are unique
    /// only within one enum, so a key lookup must know which enum type it targets.
    /// </summary>
    public enum CrewRankCategory
    {
        [DataAttributes.EnumValueData(Name = "Officers", KeyValue = "VSHP00000009")]
        Officers,
        [DataAttributes.EnumValueData(Name = "Ratings", KeyValue = "VSHP00000010")]
        Ratings,
        [DataAttributes.EnumValueData(Name = "Senior Officers", KeyValue = "VSHP00000001")]
        SeniorOfficers
    }

    /// <summary>
    /// Values 0 to 2 follow declaration order. The keys are two-letter strings, so a value never
    /// maps to its key by arithmetic.
    /// </summary>
    public enum CrewRankCategoryGroup
    {
        [DataAttributes.EnumValueData(Name = "Senior Officer", KeyValue = "SO")]
        SeniorOfficer,
        [DataAttributes.EnumValueData(Name = "Junior Officer", KeyValue = "JO")]
        JuniorOfficer,
        [DataAttributes.EnumValueData(Name = "Rating", KeyValue = "RT")]
        Rating
    }

    /// <summary>
    /// Values 1 to 11 equal their keys, and 0 names no member. CrewMasterDataTables has a member
    /// with the same name as this type. That member is a table entry with value 43 and has no
    /// connection to these values.
    /// </summary>
    public enum CrewRecruitmentTrackingStatus
    {
        [DataAttributes.EnumValueData(Name = "Screening", KeyValue = "1")]
        Screening = 1,
        [DataAttributes.EnumValueData(Name = "Screening Passed", KeyValue = "2")]
        ScreeningPassed = 2,
        [DataAttributes.EnumValueData(Name = "Screening Failed", KeyValue = "3")]
        ScreeningFailed = 3,
        [DataAttributes.EnumValueData(Name = "Assessment Inprogress", KeyValue = "4")]
        AssessmentInprogress = 4,
        [DataAttributes.EnumValueData(Name = "Assessment Passed", KeyValue = "5")]
        AssessmentPassed = 5,
        [DataAttributes.EnumValueData(Name = "Assessment Failed", KeyValue = "6")]
        AssessmentFailed = 6,
        [DataAttributes.EnumValueData(Name = "Endorsed", KeyValue = "7")]
        Endorsed = 7,
        [DataAttributes.EnumValueData(Name = "Endorsed Released", KeyValue = "8")]
        EndorsedReleased = 8,
        [DataAttributes.EnumValueData(Name = "Endorsed Planned", KeyValue = "9")]
        EndorsedPlanned = 9,
        [DataAttributes.EnumValueData(Name = "Accepted", KeyValue = "10")]
        Accepted = 10,
        [DataAttributes.EnumValueData(Name = "Joined", KeyValue = "11")]
        Joined = 11
    }

    /// <summary>
    /// Rejection 0, Acceptance 1 and Surplus 2 carry "GLAS" keys with tails 01 to 03, one above
    /// each value. Rejected 3, Cancelled 4 and Deferred 5 have no attribute. Rejection 0 and
    /// Rejected 3 are distinct values.
    /// </summary>
    public enum CrewRequirementStatus
    {
        [DataAttributes.EnumValueData(Name = "Rejection", KeyValue = "GLAS00000001")]
        Rejection,
        [DataAttributes.EnumValueData(Name = "Acceptance", KeyValue = "GLAS00000002")]
        Acceptance,
        [DataAttributes.EnumValueData(Name = "Surplus", KeyValue = "GLAS00000003")]
        Surplus,
        Rejected = 3,
        Cancelled = 4,
        Deferred = 5,
    }

    /// <summary>
    /// ASK, SEAGULL, PredictiveIndex and ALL take implicit values 0 to 3. ASKTest 4 and
    /// SeagullCompetencyTest 5 continue that run with explicit values and no attribute. Inserting a
    /// member before ALL would push ALL to 4 and make it share a value with ASKTest.
    /// </summary>
    public enum CrewReruitmentAssessmentType
    {
        [DataAttributes.EnumValueData(Name = "Ask", KeyValue = "ASK")]
        ASK,
        [DataAttributes.EnumValueData(Name = "Seagull", KeyValue = "SEAGULL")]
        SEAGULL,
        [DataAttributes.EnumValueData(Name = "Predictive Index", KeyValue = "PREDCTV_INDX")]
        PredictiveIndex,
        [DataAttributes.EnumValueData(Name = "All", KeyValue = "ALL")]
        ALL,
        ASKTest = 4,
        SeagullCompetencyTest = 5,
    }

    /// <summary>
    /// The keys "0" and "1" equal the implicit values. The Name of Completed is lowercase
    /// "completed", so its display text differs from the member name in case.
    /// </summary>
    public enum CrewSalaryTransferLetterDetailStatus
    {
        [DataAttributes.EnumValueData(Name = "Active", KeyValue = "0")]
        Active,
        [DataAttributes.EnumValueData(Name = "completed", KeyValue = "1")]
        Completed
    }

    /// <summary>
    /// Name and key repeat each member name as a string literal, and the values are the implicit 0
    /// and 1.
    /// </summary>
    public enum CrewSalaryTransferLetterType
    {
        [DataAttributes.EnumValueData(Name = "General", KeyValue = "General")]
        General,
        [DataAttributes.EnumValueData(Name = "Filipino", KeyValue = "Filipino")]
        Filipino
    }

    /// <summary>
    /// Values 0 to 24 are explicit, and each key is nameof the member, so the key always equals the
    /// member name and changes if the member is renamed. The Names are labels that can differ from
    /// the key. For example, CrewAge shows "Age", DeadWeightTonnageCurrentVessel shows "DWT Current
    /// Vessel" and VesselManagementOfficeType shows "Vessel Management Type".
    /// </summary>
    public enum CrewSearchAddtionalColumns
    {
        [DataAttributes.EnumValueData(Name = "Vessel Type", KeyValue = nameof(VesselType))]
        VesselType = 0,

        [DataAttributes.EnumValueData(Name = "Vessel Management Type", KeyValue = nameof(VesselManagementOfficeType))]
        VesselManagementOfficeType = 1,

        [DataAttributes.EnumValueData(Name = "Rank Experience", KeyValue = nameof(RankExperience))]
        RankExperience = 2,

        [DataAttributes.EnumValueData(Name = "Tanker Experience", KeyValue = nameof(TankerExperience))]
        TankerExperience = 3,

        [DataAttributes.EnumValueData(Name = "Chemical Experience", KeyValue = nameof(ChemicalExperience))]
        ChemicalExperience = 4,

        [DataAttributes.EnumValueData(Name = "Gas Experience", KeyValue = nameof(GasExperience))]
        GasExperience = 5,

        [DataAttributes.EnumValueData(Name = "Dry Cargo Experience", KeyValue = nameof(DryCargoExperience))]
        DryCargoExperience = 6,

        [DataAttributes.EnumValueData(Name = "Passenger Vessel Experience", KeyValue = nameof(PassengerVesselExperience))]
        PassengerVesselExperience = 7,

        [DataAttributes.EnumValueData(Name = "Offshore Experience", KeyValue = nameof(OffshoreExperience))]
        OffshoreExperience = 8,

        [DataAttributes.EnumValueData(Name = "EvraTo Experience", KeyValue = nameof(EvraToExperience))]
        EvraToExperience = 9,

        [DataAttributes.EnumValueData(Name = "Client Name", KeyValue = nameof(ClientName))]
        ClientName = 10,

        [DataAttributes.EnumValueData(Name = "DWT Current Vessel", KeyValue = nameof(DeadWeightTonnageCurrentVessel))]
        DeadWeightTonnageCurrentVessel = 11,

        [DataAttributes.EnumValueData(Name = "DWT Previous Vessel", KeyValue = nameof(DeadWeightTonnagePreviousVessel))]
        DeadWeightTonnagePreviousVessel = 12,

        [DataAttributes.EnumValueData(Name = "Age", KeyValue = nameof(CrewAge))]
        CrewAge = 13,

        [DataAttributes.EnumValueData(Name = "Fleet", KeyValue = nameof(Fleet))]
        Fleet = 14,

        [DataAttributes.EnumValueData(Name = "SFC", KeyValue = nameof(SFC))]
        SFC = 15,

        [DataAttributes.EnumValueData(Name = "Recruiter", KeyValue = nameof(Recruiter))]
        Recruiter = 16,

        [DataAttributes.EnumValueData(Name = "Rec. Status", KeyValue = nameof(RecStatus))]
        RecStatus = 17,

        [DataAttributes.EnumValueData(Name = "Mob. Office", KeyValue = nameof(MobOffice))]
        MobOffice = 18,

        [DataAttributes.EnumValueData(Name = "Recruitment Cell", KeyValue = nameof(RecruitmentCell))]
        RecruitmentCell = 19,

        [DataAttributes.EnumValueData(Name = "CMP Cell", KeyValue = nameof(CMPCell))]
        CMPCell = 20,

        [DataAttributes.EnumValueData(Name = "Mobilisation Cell", KeyValue = nameof(MobilisationCell))]
        MobilisationCell = 21,

        [DataAttributes.EnumValueData(Name = "Planning Cell", KeyValue = nameof(PlanningCell))]
        PlanningCell = 22,

        [DataAttributes.EnumValueData(Name = "Pool Status", KeyValue = nameof(PoolStatus))]
        PoolStatus = 23,

        [DataAttributes.EnumValueData(Name = "Employee ID", KeyValue = nameof(EmployeeID))]
        EmployeeID = 24,
    }

    /// <summary>
    /// Values 0 to 3 are explicit, keys are nameof the member, and the Names add spacing, for
    /// example "Ever Onboard" for EverOnboard.
    /// </summary>
    public enum CrewSearchServiceStatus
    {
        [DataAttributes.EnumValueData(Name = "Ever Onboard", KeyValue = nameof(EverOnboard))]
        EverOnboard = 0,

        [DataAttributes.EnumValueData(Name = "Current Vessel", KeyValue = nameof(CurrentVessel))]
        CurrentVessel = 1,

        [DataAttributes.EnumValueData(Name = "Last Vessel", KeyValue = nameof(LastVessel))]
        LastVessel = 2,

        [DataAttributes.EnumValueData(Name = "Planned", KeyValue = nameof(Planned))]
        Planned = 3
    }

    /// <summary>
    /// Values 0 to 22 each equal their key as a string, for example TrainingAllocatedToVessel 21
    /// has key "21". Only the first four members carry a Name. The rest have a key alone.
    /// </summary>
    public enum CrewServiceActiveStatus
    {
        [DataAttributes.EnumValueData(Name = "Cancelled", KeyValue = "0")]
        Cancelled = 0,

        [DataAttributes.EnumValueData(Name = "Actual Active", KeyValue = "1")]
        ActualActive = 1,

        [DataAttributes.EnumValueData(Name = "Actual Historical", KeyValue = "2")]
        ActualHistorical = 2,

        [DataAttributes.EnumValueData(Name = "Future", KeyValue = "3")]
        Future = 3,

        [DataAttributes.EnumValueData(KeyValue = "4")]
        Accepted = 4,

        [DataAttributes.EnumValueData(KeyValue = "5")]
        Active = 5,

        [DataAttributes.EnumValueData(KeyValue = "6")]
        Confirmed = 6,

        [DataAttributes.EnumValueData(KeyValue = "7")]
        Contracted = 7,

        [DataAttributes.EnumValueData(KeyValue = "8")]
        FinishedWithEngines = 8,

        [DataAttributes.EnumValueData(KeyValue = "9")]
        InService = 9,

        [DataAttributes.EnumValueData(KeyValue = "10")]
        InactiveforPayment = 10,

        [DataAttributes.EnumValueData(KeyValue = "11")]
        NotInactiveforPayment = 11,

        [DataAttributes.EnumValueData(KeyValue = "12")]
        OnBoard = 12,

        [DataAttributes.EnumValueData(KeyValue = "13")]
        OnboardCrew = 13,

        [DataAttributes.EnumValueData(KeyValue = "14")]
        Onleave = 14,

        [DataAttributes.EnumValueData(KeyValue = "15")]
        Onshore = 15,

        [DataAttributes.EnumValueData(KeyValue = "16")]
        PartialAssigned = 16,

        [DataAttributes.EnumValueData(KeyValue = "17")]
        RA = 17,

        [DataAttributes.EnumValueData(KeyValue = "18")]
        RelievingForNonActiveStatus = 18,

        [DataAttributes.EnumValueData(KeyValue = "19")]
        Standby = 19,

        [DataAttributes.EnumValueData(KeyValue = "20")]
        Training = 20,

        [DataAttributes.EnumValueData(KeyValue = "21")]
        TrainingAllocatedToVessel = 21,

        [DataAttributes.EnumValueData(KeyValue = "22")]
        Upcoming = 22,
    }

    /// <summary>
    /// Both Name and KeyValue are nameof the member, so the display text, the key and the member
    /// name are the same string. Renaming a member changes all three.
    /// </summary>
    public enum CrewServiceChangeType
    {
        [DataAttributes.EnumValueData(Name = nameof(TransferredCrewSignOn), KeyValue = nameof(TransferredCrewSignOn))]
        TransferredCrewSignOn = 0,
        
        [DataAttributes.EnumValueData(Name = nameof(TransferredCrewSignOff), KeyValue = nameof(TransferredCrewSignOff))]
        TransferredCrewSignOff = 1,
        
        [DataAttributes.EnumValueData(Name = nameof(OnboardCrewSignOff), KeyValue = nameof(OnboardCrewSignOff))]
        OnboardCrewSignOff = 2,
        
        [DataAttributes.EnumValueData(Name = nameof(SourceVesselRelieverSignOn), KeyValue = nameof(SourceVesselRelieverSignOn))]
        SourceVesselRelieverSignOn = 3,
    }

    /// <summary>
    /// ThirdParty 0 and Other 1 carry keys with tails 02 and 03. These are the same strings as the
    /// keys of CrewPlanningStatus.Approved and Rejected, so the enum type must be known to read a
    /// key.
    /// </summary>
    public enum CrewServiceCompany
    {
        [DataAttributes.EnumValueData(Name = "Third Party", KeyValue = "VSHP00000002")]
        ThirdParty,
        [DataAttributes.EnumValueData(Name = "Other", KeyValue = "VSHP00000003")]
        Other
    }

    /// <summary>
    /// The attributed members have values 0 to 7 and keys one higher. For example, GanttView 1 has
    /// key "2" and CrewPDActiveChecklist 7 has key "8". CrewServiceHistory displays as "Service
    /// History".
    /// </summary>
    public enum CrewServiceDetailsChangedSource
    {
        [DataAttributes.EnumValueData(Name = "Plan Reliever", KeyValue = "1")]
        PlanReliever = 0,

        [DataAttributes.EnumValueData(Name = "Gantt View", KeyValue = "2")]
        GanttView = 1,
        
        [DataAttributes.EnumValueData(Name = "Update Onboard Details", KeyValue = "3")]
        UpdateOnboardDetails = 2,

        [DataAttributes.EnumValueData(Name = "Service History", KeyValue = "4")]
        CrewServiceHistory = 3,

        [DataAttributes.EnumValueData(Name = "Crew Lineup", KeyValue = "5")]
        CrewLineup = 4,

        [DataAttributes.EnumValueData(Name = "Crew Change", KeyValue = "6")]
        CrewChange = 5,

        [DataAttributes.EnumValueData(Name = "Crew Transfer", KeyValue = "7")]
        CrewTransfer = 6,

        [DataAttributes.EnumValueData(Name = "Crew PD Active Checklist", KeyValue = "8")]
        CrewPDActiveChecklist = 7,
        /// <summary>
        /// CrewPlannedDetails has value 8 and no attribute. The integer 8 is also the key of
        /// CrewPDActiveChecklist, so treating a key as a value would confuse the two members.
        /// </summary>
        CrewPlannedDetails = 8,

    }

    /// <summary>
    /// Keys are the value plus one. For example, CrewRequest 0 has key "1" and Other 6 has key "7".
    /// A stored key of "7" cast directly as an integer would fall outside the 0 to 6 range.
    /// </summary>
    public enum CrewServiceExtensionReason
    {
        [DataAttributes.EnumValueData(Name = "Crew Request", KeyValue = "1")]
        CrewRequest = 0,

        [DataAttributes.EnumValueData(Name = "Reliever Not Available", KeyValue = "2")]
        RelieverNotAvailable = 1,

        [DataAttributes.EnumValueData(Name = "Port Convenience/Vessel Schedule", KeyValue = "3")]
        PortConvenienceAndVesselSchedule = 2,

        [DataAttributes.EnumValueData(Name = "Stagger Of Crew Changes", KeyValue = "4")]
        StaggerOfCrewChanges = 3,

        [DataAttributes.EnumValueData(Name = "Projects/Tasks", KeyValue = "5")]
        ProjectsAndTasks = 4,

        [DataAttributes.EnumValueData(Name = "Legal Restrictions", KeyValue = "6")]
        LegalRestrictions = 5,

        [DataAttributes.EnumValueData(Name = "Other", KeyValue = "7")]
        Other = 6
    }

    /// <summary>
    /// Keys are the value plus one: OnBoard 0 has key "1" and Planning 1 has key "2". Casting the
    /// key "1" as an integer would give Planning, not OnBoard.
    /// </summary>
    public enum CrewServiceStatus
    {
        [DataAttributes.EnumValueData(Name = "OnBoard", KeyValue = "1")]
        OnBoard = 0,

        [DataAttributes.EnumValueData(Name = "Planning", KeyValue = "2")]
        Planning = 1
    }

    /// <summary>
    /// Values start at 1, so the default value 0 names none of the four filters. Keys and Names are
    /// string literals equal to the member names rather than nameof. Renaming a member therefore
    /// leaves its key unchanged, unlike the enums above that use nameof.
    /// </summary>
    public enum CrewServiceStatusFilter
    {
        [DataAttributes.EnumValueData(Name = "CompanyExperience", KeyValue = "CompanyExperience")]
        CompanyExperience = 1,

        [DataAttributes.EnumValueData(Name = "PreviousExperience", KeyValue = "PreviousExperience")]
        PreviousExperience = 2,

        [DataAttributes.EnumValueData(Name = "Onshore", KeyValue = "Onshore")]
        Onshore = 3,
        
        [DataAttributes.EnumValueData(Name = "Onboard", KeyValue = "Onboard")]
        Onboard = 4
    }
}
