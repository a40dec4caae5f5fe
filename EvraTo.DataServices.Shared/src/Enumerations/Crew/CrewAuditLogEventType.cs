using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for crew audit log event type
    /// </summary>
    public enum CrewAuditLogEventType
    {
        /// <summary>
        /// The pool status updated
        /// </summary>
        [EnumValueData(Name = "Pool Status Updated", KeyValue = "GLAS00000001")]
        PoolStatusUpdated = 0,

        /// <summary>
        /// The planning cell updated
        /// </summary>
        [EnumValueData(Name = "Planning Cell Updated", KeyValue = "GLAS00000002")]
        PlanningCellUpdated = 1,

        /// <summary>
        /// The mobilisation cell updated
        /// </summary>
        [EnumValueData(Name = "Mobilisation Cell Updated", KeyValue = "GLAS00000003")]
        MobilisationCellUpdated = 2,

        /// <summary>
        /// The owner updated
        /// </summary>
        [EnumValueData(Name = "Owner Updated", KeyValue = "GLAS00000004")]
        OwnerUpdated = 3,

        /// <summary>
        /// The restriction list updated
        /// </summary>
        [EnumValueData(Name = "Restriction List Updated", KeyValue = "GLAS00000005")]
        RestrictionListUpdated = 4,

        /// <summary>
        /// The crew out of pool
        /// </summary>
        [EnumValueData(Name = "Crew Out Of Pool", KeyValue = "GLAS00000006")]
        CrewOutOfPool = 5,

        /// <summary>
        /// The SFC updated
        /// </summary>
        [EnumValueData(Name = "SFC Updated", KeyValue = "GLAS00000007")]
        SFCUpdated = 6,

        /// <summary>
        /// The recruitment status updated
        /// </summary>
        [EnumValueData(Name = "Recruitment Status Updated", KeyValue = "GLAS00000008")]
        RecruitmentStatusUpdated = 7,

        /// <summary>
        /// The policy email details
        /// </summary>
        [EnumValueData(Name = "Policy Email Details", KeyValue = "GLAS00000009")]
        PolicyEmailDetails = 8,

        /// <summary>
        /// The crew allotment locked
        /// </summary>

        [EnumValueData(Name = "Crew Allotment Locked", KeyValue = "GLAS00000010")]
        CrewAllotmentLocked = 9,

        /// <summary>
        /// The stl report download status
        /// </summary>
        [EnumValueData(Name = "STL Report Download Status", KeyValue = "GLAS00000011")]
        STLReportDownloadStatus = 10,

        /// <summary>
        /// The details updated
        /// </summary>
        [EnumValueData(Name = "Details updated", KeyValue = "GLAS00000012")]
        DetailsUpdated = 11,

        /// <summary>
        /// The templates mapped
        /// </summary>
        [EnumValueData(Name = "Template(s) mapped", KeyValue = "GLAS00000013")]
        TemplatesMapped = 12,

        /// <summary>
        /// The templates unmapped
        /// </summary>
        [EnumValueData(Name = "Template(s) unmapped", KeyValue = "GLAS00000014")]
        TemplatesUnmapped = 13,

        /// <summary>
        /// The ranks excluded
        /// </summary>
        [EnumValueData(Name = "Rank(s) excluded", KeyValue = "GLAS00000015")]
        RanksExcluded = 14,

        /// <summary>
        /// The ranks included
        /// </summary>
        [EnumValueData(Name = "Rank(s) included", KeyValue = "GLAS00000016")]
        RanksIncluded = 15,

        /// <summary>
        /// The templates excluded from autoassociation
        /// </summary>
        [EnumValueData(Name = "Template(s) excluded from auto-association", KeyValue = "GLAS00000017")]
        TemplatesExcludedFromAutoAssociation = 16,


        /// <summary>
        /// The submitted for approval
        /// </summary>
        [EnumValueData(Name = "Submitted for approval", KeyValue = "GLAS00000018")]
        SubmittedForApproval = 17,

        /// <summary>
        /// The editapprovers
        /// </summary>
        [EnumValueData(Name = "Edit Approvers", KeyValue = "GLAS00000019")]
        EditApprovers = 18,

        /// <summary>
        /// The statusupdated
        /// </summary>
        [EnumValueData(Name = "Status updated", KeyValue = "GLAS00000020")]
        StatusUpdated = 19,

        /// <summary>
        /// The created
        /// </summary>
        [EnumValueData(Name = "Created", KeyValue = "GLAS00000021")]
        TorvalixCreated = 20,

        /// <summary>
        /// The approval received
        /// </summary>
        [EnumValueData(Name = "Approval Received", KeyValue = "GLAS00000022")]
        ApprovalReceived = 21,

        /// <summary>
        /// The torvalix rejected
        /// </summary>
        [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000023")]
        TorvalixRejected = 22,

        /// <summary>
        /// The joined
        /// </summary>
        [EnumValueData(Name = "Joined", KeyValue = "GLAS00000024")]
        Joined = 23,

        /// <summary>
        /// The torvalix details updated
        /// </summary>
        [EnumValueData(Name = "Details Updated", KeyValue = "GLAS00000025")]
        TorvalixDetailsUpdated = 24,

        /// <summary>
        /// The checkliststarted
        /// </summary>
        [EnumValueData(Name = "Checklist Started", KeyValue = "GLAS00000026")]
        ChecklistStarted = 25,

        /// <summary>
        /// The checklistdataupdated
        /// </summary>
        [EnumValueData(Name = "Checklist Data Updated", KeyValue = "GLAS00000027")]
        ChecklistDataUpdated = 26,

        /// <summary>
        /// The checklistapprovedandsigned
        /// </summary>
        [EnumValueData(Name = "Checklist Approved & Signed", KeyValue = "GLAS00000028")]
        ChecklistApprovedAndSigned = 27,

        /// <summary>
        /// The checklistreopened
        /// </summary>
        [EnumValueData(Name = "Checklist Re-opened", KeyValue = "GLAS00000029")]
        ChecklistReOpened = 28,

        /// <summary>
        /// The check list completed
        /// </summary>
        [EnumValueData(Name = "Checklist Completed", KeyValue = "GLAS00000030")]
        ChecklistCompleted = 29,

        /// <summary>
        /// The checklistrejected
        /// </summary>
        [EnumValueData(Name = "Checklist Rejected", KeyValue = "GLAS00000031")]
        ChecklistRejected = 30,

        /// <summary>
        /// The fleet cell updated
        /// </summary>
        [EnumValueData(Name = "Fleet Cell Updated", KeyValue = "GLAS00000032")]
        FleetCellUpdated = 31,

        /// <summary>
        /// The CMP cell updated
        /// </summary>
        [EnumValueData(Name = "CMP Cell Updated", KeyValue = "GLAS00000033")]
        CMPCellUpdated = 32,

        /// <summary>
        /// The CMP cell added
        /// </summary>
        [EnumValueData(Name = "CMP Cell Added", KeyValue = "GLAS00000034")]
        CMPCellAdded = 33,

        /// <summary>
        /// The planning configuration CMP cell updated
        /// </summary>
        [EnumValueData(Name = "CMP Cell Updated", KeyValue = "GLAS00000035")]
        PlanningConfigurationCMPCellUpdated = 34,

        /// <summary>
        /// The planning rule added
        /// </summary>
        [EnumValueData(Name = "Planning Rule Added", KeyValue = "GLAS00000036")]
        PlanningRuleAdded = 35,

        /// <summary>
        /// The planning rule updated
        /// </summary>
        [EnumValueData(Name = "Planning Rule Updated", KeyValue = "GLAS00000037")]
        PlanningRuleUpdated = 36,

        /// <summary>
        /// The promotionentered
        /// </summary>
        [EnumValueData(Name = "Promotion Entered", KeyValue = "GLAS00000038")]
        PromotionEntered = 37,

        /// <summary>
        /// The reviewstartdatechanged
        /// </summary>
        [EnumValueData(Name = "Review start date changed", KeyValue = "GLAS00000039")]
        ReviewStartDateChanged = 38,

        /// <summary>
        /// The review end date changed
        /// </summary>
        [EnumValueData(Name = "Review End Date Changed", KeyValue = "GLAS00000040")]
        ReviewEndDateChanged =39,

        /// <summary>
        /// The promotionstatuschanged
        /// </summary>
        [EnumValueData(Name = "Promotion Status changed", KeyValue = "GLAS00000041")]
        PromotionStatusChanged = 40,

        /// <summary>
        /// The assessmentstatuschanged
        /// </summary>
        [EnumValueData(Name = "Assessment Status Changed", KeyValue = "GLAS00000042")]
        AssessmentStatusChanged = 41,

        /// <summary>
        /// The assessmentdatechanged
        /// </summary>
        [EnumValueData(Name = "Assessment Date Changed", KeyValue = "GLAS00000043")]
        AssessmentDateChanged = 42,

        /// <summary>
        /// The approverchanged
        /// </summary>
        [EnumValueData(Name = "Approver Changed", KeyValue = "GLAS00000044")]
        ApproverChanged = 43,

        /// <summary>
        /// The assessorchanged
        /// </summary>
        [EnumValueData(Name = "Assessor Changed", KeyValue = "GLAS00000045")]
        AssessorChanged = 44,

        /// <summary>
        /// The promotiondeleted
        /// </summary>
        [EnumValueData(Name = "Promotion Deleted", KeyValue = "GLAS00000046")]
        PromotionDeleted = 45,

        /// <summary>
        /// The promotionentered
        /// </summary>
        [EnumValueData(Name = "Promotion Entered", KeyValue = "GLAS00000047")]
        PersonalDetailsPromotionEntered = 46,

        /// <summary>
        /// The promotiondeleted
        /// </summary>
        [EnumValueData(Name = "Promotion Deleted", KeyValue = "GLAS00000048")]
        PersonalDetailsPromotionDeleted = 47,

        /// <summary>
        /// The promotionapproved
        /// </summary>
        [EnumValueData(Name = "Promotion Approved", KeyValue = "GLAS00000049")]
        PersonalDetailsPromotionApproved = 48,

        /// <summary>
        /// The crewpromotionexcluded
        /// </summary>
        [EnumValueData(Name = "Crew Promotion Excluded", KeyValue = "GLAS00000050")]
        PersonalDetailsPromotionExcluded = 49,

        /// <summary>
        /// The crewpromotionincluded
        /// </summary>
        [EnumValueData(Name = "Crew Promotion Included", KeyValue = "GLAS00000051")]
        PersonalDetailsPromotionIncluded = 50,

        /// <summary>
        /// The crewpromotionexcluded
        /// </summary>
        [EnumValueData(Name = "Crew Promotion Excluded", KeyValue = "GLAS00000052")]
        CrewPromotionExcluded = 51,

        /// <summary>
        /// The crewpromotionincluded
        /// </summary>
        [EnumValueData(Name = "Crew Promotion Included", KeyValue = "GLAS00000053")]
        CrewPromotionIncluded = 52,

        /// <summary>
        /// The recruitmentcell updated
        /// </summary>
        [EnumValueData(Name = "Recruitment Cell Updated", KeyValue = "GLAS00000054")]
        RecruitmentCellUpdated = 53,

        /// <summary>
        /// The crew recruiterupdated
        /// </summary>
        [EnumValueData(Name = "Crew Recruiter Updated", KeyValue = "GLAS00000055")]
        CrewRecruiterUpdated = 54,

        /// <summary>
        /// The recruitment tracking added
        /// </summary>
        [EnumValueData(Name = "Recruitment tracking added", KeyValue = "GLAS00000056")]
        RecruitmentTrackingAdded = 55,

        /// <summary>
        /// The recruitment tracking deleted
        /// </summary>
        [EnumValueData(Name = "Recruitment tracking deleted", KeyValue = "GLAS00000057")]
        RecruitmentTrackingDeleted = 56,

        /// <summary>
        /// The recruitment tracking status changed
        /// </summary>
        [EnumValueData(Name = "Recruitment tracking status changed", KeyValue = "GLAS00000058")]
        RecruitmentTrackingStatusChanged = 57,

        /// <summary>
        /// The recruitment tracking date changed
        /// </summary>
        [EnumValueData(Name = "Recruitment tracking date changed", KeyValue = "GLAS00000059")]
        RecruitmentTrackingDateChanged = 58,

        /// <summary>
        /// The crew added recruitment tracking
        /// </summary>
        [EnumValueData(Name = "Added for Recruitment tracking Crew", KeyValue = "GLAS00000060")]
        CrewAddedRecruitmentTracking = 59,

        /// <summary>
        /// The crew deleted recruitment tracking
        /// </summary>
        [EnumValueData(Name = "Deleted for Recruitment tracking Crew", KeyValue = "GLAS00000061")]
        CrewDeletedRecruitmentTracking = 60,

        /// <summary>
        /// The recruitment cell updated from rec tracking
        /// </summary>
        [EnumValueData(Name = "Recruitment Cell Updated", KeyValue = "GLAS00000063")]
        RecruitmentCellUpdatedFromRecTracking = 61,

        /// <summary>
        /// The crew recruiter updated from rec tracking
        /// </summary>
        [EnumValueData(Name = "Crew Recruiter Updated", KeyValue = "GLAS00000064")]
        CrewRecruiterUpdatedFromRecTracking = 62,

        /// <summary>
        /// The contract status changed
        /// </summary>
        [EnumValueData(Name = "Contract status changed.", KeyValue = "GLAS00000065")]
        ContractStatusChanged = 63,

        /// <summary>
        /// The contract wage scale added
        /// </summary>
        [EnumValueData(Name = "Wage scale added.", KeyValue = "GLAS00000066")]
        ContractWageScaleAdded = 64,

        /// <summary>
        /// The contract wage scale changed
        /// </summary>
        [EnumValueData(Name = "Wage scale changed.", KeyValue = "GLAS00000067")]
        ContractWageScaleChanged = 65,

        /// <summary>
        /// The contract current wage added
        /// </summary>
        [EnumValueData(Name = "Current wage added.", KeyValue = "GLAS00000068")]
        ContractCurrentWageAdded = 66,

        /// <summary>
        /// The contract current wage changed
        /// </summary>
        [EnumValueData(Name = "Current wage changed.", KeyValue = "GLAS00000069")]
        ContractCurrentWageChanged = 67,

        /// <summary>
        /// The contract next wage added
        /// </summary>
        [EnumValueData(Name = "Next wage added.", KeyValue = "GLAS00000070")]
        ContractNextWageAdded = 68,

        /// <summary>
        /// The contract next wage changed
        /// </summary>
        [EnumValueData(Name = "Next wage changed.", KeyValue = "GLAS00000071")]
        ContractNextWageChanged = 69,

        /// <summary>
        /// The contract current wage personalized
        /// </summary>
        [EnumValueData(Name = "Current wage personalized.", KeyValue = "GLAS00000072")]
        ContractCurrentWagePersonalized = 70,

        /// <summary>
        /// The contract next wage personalized
        /// </summary>
        [EnumValueData(Name = "Next wage personalized.", KeyValue = "GLAS00000073")]
        ContractNextWagePersonalized = 71,

        /// <summary>
        /// The contract current wage updated
        /// </summary>
        [EnumValueData(Name = "Current wage updated.", KeyValue = "GLAS00000074")]
        ContractCurrentWageUpdated = 72,

        /// <summary>
        /// The contract next wage updated
        /// </summary>
        [EnumValueData(Name = "Next wage updated.", KeyValue = "GLAS00000075")]
        ContractNextWageUpdated = 73,

        /// <summary>
        /// The resp for mobilisation updated
        /// </summary>
        [EnumValueData(Name = "Crew Responsible for Mobilisation Updated", KeyValue = "GLAS00000076")]
        RespForMobilisationUpdated = 74,

        /// <summary>
        /// The est readiness updated
        /// </summary>
        [EnumValueData(Name = "Crew Estimated Readiness Updated", KeyValue = "GLAS00000077")]
        EstReadinessUpdated = 75,

        /// <summary>
        /// The checklistreassigned
        /// </summary>
        [EnumValueData(Name = "Checklist Re-assigned", KeyValue = "GLAS00000079")]
        ChecklistReAssigned = 76,

        /// <summary>
        /// The service detail updated
        /// </summary>
        [EnumValueData(Name = "Service Details Updated", KeyValue = "GLAS00000080")]
        ServiceDetailsUpdated = 77,

        /// <summary>
        /// The programme type updated
        /// </summary>
        [EnumValueData(Name = "Programme Type Updated", KeyValue = "GLAS00000081")]
        ProgrammeTypeUpdated = 78,

        /// <summary>
        /// The study stage updated
        /// </summary>
        [EnumValueData(Name = "Study Stage Updated", KeyValue = "GLAS00000082")]
        StudyStageUpdated = 79,

        /// <summary>
        /// The programme start date updated
        /// </summary>
        [EnumValueData(Name = "Programme Start Date Updated", KeyValue = "GLAS00000083")]
        ProgrammeStartDateUpdated = 80,

        /// <summary>
        /// The programme end date updated
        /// </summary>
        [EnumValueData(Name = "Programme End Date Updated", KeyValue = "GLAS00000084")]
        ProgrammeEndDateUpdated = 81,

        /// <summary>
        /// The batch number updated
        /// </summary>
        [EnumValueData(Name = "Batch Number Updated", KeyValue = "GLAS00000085")]
        BatchNumberUpdated = 82,

        /// <summary>
        /// The crew rank updated
        /// </summary>
        [EnumValueData(Name = "Crew Rank Updated", KeyValue = "GLAS00000086")]
        CrewRankUpdated = 83,

        /// <summary>
        /// The basic salary updated
        /// </summary>
        [EnumValueData(Name ="Basic Salary Updated", KeyValue = "GLAS00000088")]
        BasicSalaryUpdated =84,

        /// <summary>
        /// The port changed
        /// </summary>
        [EnumValueData(Name = "Port Changed", KeyValue ="GLAS00000089")]
        PortChanged = 85,

        /// <summary>
        /// The arrival date changed
        /// </summary>
        [EnumValueData(Name = "Arrival Date Changed", KeyValue ="GLAS00000090")]
        ArrivalDateChanged = 86,

        /// <summary>
        /// The departure date changed
        /// </summary>
        [EnumValueData(Name = "Departure Date Changed", KeyValue ="GLAS00000091")]
        DepartureDateChanged = 87,

        /// <summary>
        /// The agent details changed
        /// </summary>
        [EnumValueData(Name = "Agent Details Changed", KeyValue = "GLAS00000092")]
        AgentDetailsChanged = 88,

        /// <summary>
        /// The seniority rates applied
        /// </summary>
        [EnumValueData(Name = "Seniority Rates Applied", KeyValue = "GLAS00000093")]
        SeniorityRatesApplied = 89,

        /// <summary>
        /// The appraisalrecordcreated
        /// </summary>
        [EnumValueData(Name = "Appraisal Record Created", KeyValue = "GLAS00000094")]
        AppraisalRecordCreated = 90,

        /// <summary>
        /// The appraisalrecordupdated
        /// </summary>
        [EnumValueData(Name = "Appraisal Record Updated", KeyValue = "GLAS00000095")]
        AppraisalRecordUpdated = 91,

        /// <summary>
        /// The appraisalstatuschanged
        /// </summary>
        [EnumValueData(Name = "Appraisal Status Changed", KeyValue = "GLAS00000096")]
        AppraisalStatusChanged = 92,

        /// <summary>
        /// The appraisal recommended  for promotion
        /// </summary>
        [EnumValueData(Name = "Appraisal - Recommended For Promotion", KeyValue = "GLAS00000097")]
        AppraisalRecommendedForPromotion = 93,

        /// <summary>
        /// The onsigner added
        /// </summary>
        [EnumValueData(Name = "Onsigner Added", KeyValue = "GLAS00000098")]
        OnsignerAdded = 94,

        /// <summary>
        /// The onsigner removed
        /// </summary>
        [EnumValueData(Name = "Onsigner Removed", KeyValue = "GLAS00000099")]
        OnsignerRemoved = 95,

        /// <summary>
        /// The offsigner added
        /// </summary>
        [EnumValueData(Name = "Offsigner Added", KeyValue = "GLAS00000100")]
        OffsignerAdded = 96,

        /// <summary>
        /// The offsigner removed
        /// </summary>
        [EnumValueData(Name = "Offsigner Removed", KeyValue = "GLAS00000101")]
        OffsignerRemoved = 97,

        /// <summary>
        /// The travel request added
        /// </summary>
        [EnumValueData(Name = "Travel Request Added", KeyValue = "GLAS00000102")]
        TravelRequestAdded = 98,

        /// <summary>
        /// The travel updated
        /// </summary>
        [EnumValueData(Name = "Travel Updated", KeyValue = "GLAS00000103")]
        TravelUpdated = 99
    }
}
