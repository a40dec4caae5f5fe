/*
 * Declares crew-related enumerations nested in the static partial class Enumerations. They cover
 * bio-data tabs and sub-tabs, cloud document tables, document compliance statuses and their
 * colours, expense company types, categories, statuses and payment types, and several smaller
 * status sets. Most members carry an EnumValueData attribute that pairs a Name string with a
 * KeyValue string. Each such member therefore has three identities: its C# name, its integer value
 * and its KeyValue. Integer values follow declaration order from zero unless a member sets one,
 * and KeyValue often matches neither the name nor the integer.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
  public static partial class Enumerations
  {
      /// <summary>
      /// Every attributed member here has a Name and KeyValue equal to its own member name, so a
      /// lookup by either string finds the same member. Implicit values run from 0 to 52, ending at
      /// LeaveLedgerDetailsViewModel; for example, ContactHistoryViewModel is 0 and
      /// TrainingTabViewModel is 4.
      /// </summary>
      public enum CrewBioDataSubTab
      {
          [EnumValueData(Name = "ContactHistoryViewModel", KeyValue = "ContactHistoryViewModel")]
          ContactHistoryViewModel,
          [EnumValueData(Name = "GeneralViewModel", KeyValue = "GeneralViewModel")]
          GeneralViewModel,
          [EnumValueData(Name = "TrainingNeedsViewModel", KeyValue = "TrainingNeedsViewModel")]
          TrainingNeedsViewModel,
          [EnumValueData(Name = "TrainingBookingsViewModel", KeyValue = "TrainingBookingsViewModel")]
          TrainingBookingsViewModel,
          [EnumValueData(Name = "TrainingTabViewModel", KeyValue = "TrainingTabViewModel")]
          TrainingTabViewModel,
          [EnumValueData(Name = "ContractsViewModel", KeyValue = "ContractsViewModel")]
          ContractsViewModel,
          [EnumValueData(Name = "DispensationTabViewModel", KeyValue = "DispensationTabViewModel")]
          DispensationTabViewModel,
          [EnumValueData(Name = "DocumentsViewModel", KeyValue = "DocumentsViewModel")]
          DocumentsViewModel,
          [EnumValueData(Name = "OceanLMSViewTabModel", KeyValue = "OceanLMSViewTabModel")]
          OceanLMSViewTabModel,
          [EnumValueData(Name = "CoreCertificateCheckTabViewModel", KeyValue = "CoreCertificateCheckTabViewModel")]
          CoreCertificateCheckTabViewModel,
          [EnumValueData(Name = "BenefitsTabViewModel", KeyValue = "BenefitsTabViewModel")]
          BenefitsTabViewModel,
          [EnumValueData(Name = "PolicyAssignmentTabViewModel", KeyValue = "PolicyAssignmentTabViewModel")]
          PolicyAssignmentTabViewModel,
          [EnumValueData(Name = "JoiningBriefingListViewModel", KeyValue = "JoiningBriefingListViewModel")]
          JoiningBriefingListViewModel,
          [EnumValueData(Name = "MobilisationHistoricalCheckListTabViewModel", KeyValue = "MobilisationHistoricalCheckListTabViewModel")]
          MobilisationHistoricalCheckListTabViewModel,
          [EnumValueData(Name = "MobilisationTaskTabViewModel", KeyValue = "MobilisationTaskTabViewModel")]
          MobilisationTaskTabViewModel,
          [EnumValueData(Name = "MobilisationCheckListTabViewModel", KeyValue = "MobilisationCheckListTabViewModel")]
          MobilisationCheckListTabViewModel,
          [EnumValueData(Name = "DebriefingTabViewModel", KeyValue = "DebriefingTabViewModel")]
          DebriefingTabViewModel,
          [EnumValueData(Name = "CrewNotificationViewModel", KeyValue = "CrewNotificationViewModel")]
          CrewNotificationViewModel,
          [EnumValueData(Name = "NextOfKinViewModel", KeyValue = "NextOfKinViewModel")]
          NextOfKinViewModel,
          [EnumValueData(Name = "AppraisalsViewModel", KeyValue = "AppraisalsViewModel")]
          AppraisalsViewModel,
          [EnumValueData(Name = "NewAppraisalsViewModel", KeyValue = "NewAppraisalsViewModel")]
          NewAppraisalsViewModel,
          [EnumValueData(Name = "AttachmentsViewModel", KeyValue = "AttachmentsViewModel")]
          AttachmentsViewModel,
          [EnumValueData(Name = "MedicalViewModel", KeyValue = "MedicalViewModel")]
          MedicalViewModel,
          [EnumValueData(Name = "MobilisationRequestsTabViewModel", KeyValue = "MobilisationRequestsTabViewModel")]
          MobilisationRequestsTabViewModel,
          [EnumValueData(Name = "PromotionDetailTabItemViewModel", KeyValue = "PromotionDetailTabItemViewModel")]
          PromotionDetailTabItemViewModel,
          [EnumValueData(Name = "AllotmentsViewModel", KeyValue = "AllotmentsViewModel")]
          AllotmentsViewModel,
          [EnumValueData(Name = "CrewPaymentCardDetailsTabViewModel", KeyValue = "CrewPaymentCardDetailsTabViewModel")]
          CrewPaymentCardDetailsTabViewModel,
          [EnumValueData(Name = "AddressAndContactViewModel", KeyValue = "AddressAndContactViewModel")]
          AddressAndContactViewModel,
          [EnumValueData(Name = "CrewAvailabilityViewModel", KeyValue = "CrewAvailabilityViewModel")]
          CrewAvailabilityViewModel,
          [EnumValueData(Name = "CrewEmploymentTabViewModel", KeyValue = "CrewEmploymentTabViewModel")]
          CrewEmploymentTabViewModel,
          [EnumValueData(Name = "AttributesViewModel", KeyValue = "AttributesViewModel")]
          AttributesViewModel,
          [EnumValueData(Name = "NotesViewModel", KeyValue = "NotesViewModel")]
          NotesViewModel,
          [EnumValueData(Name = "PersonalDetailsLocalTabViewModel", KeyValue = "PersonalDetailsLocalTabViewModel")]
          PersonalDetailsLocalTabViewModel,
          [EnumValueData(Name = "EventsViewModel", KeyValue = "EventsViewModel")]
          EventsViewModel,
          [EnumValueData(Name = "TravelTabViewModel", KeyValue = "TravelTabViewModel")]
          TravelTabViewModel,
          [EnumValueData(Name = "AssignmentHistoryTabViewModel", KeyValue = "AssignmentHistoryTabViewModel")]
          AssignmentHistoryTabViewModel,
          [EnumValueData(Name = "TravelEventTabViewModel", KeyValue = "TravelEventTabViewModel")]
          TravelEventTabViewModel,
          [EnumValueData(Name = "ObjectiveReviewsListViewModel", KeyValue = "ObjectiveReviewsListViewModel")]
          ObjectiveReviewsListViewModel,
          [EnumValueData(Name = "GenericAppraisalsViewModel", KeyValue = "GenericAppraisalsViewModel")]
          GenericAppraisalsViewModel,
          [EnumValueData(Name = "FormalWarningsViewModel", KeyValue = "FormalWarningsViewModel")]
          FormalWarningsViewModel,
          [EnumValueData(Name = "IncompatibilityViewModel", KeyValue = "IncompatibilityViewModel")]
          IncompatibilityViewModel,
          [EnumValueData(Name = "CompatibilityViewModel", KeyValue = "CompatibilityViewModel")]
          CompatibilityViewModel,
          [EnumValueData(Name = "NTBRManagementTabItemViewModel", KeyValue = "NTBRManagementTabItemViewModel")]
          NTBRManagementTabItemViewModel,
          [EnumValueData(Name = "AllotmentsHistoryViewModel", KeyValue = "AllotmentsHistoryViewModel")]
          AllotmentsHistoryViewModel,
          [EnumValueData(Name = "CrewHazoccDetailsViewModel", KeyValue = "CrewHazoccDetailsViewModel")]
          CrewHazoccDetailsViewModel,
          [EnumValueData(Name = "RecruitmentAssessmentTabViewModel", KeyValue = "RecruitmentAssessmentTabViewModel")]
          RecruitmentAssessmentTabViewModel,
          [EnumValueData(Name = "MarlinsEnglishTabViewModel", KeyValue = "MarlinsEnglishTabViewModel")]
          MarlinsEnglishTabViewModel,
          [EnumValueData(Name = "RecruitmentTrackingTabViewModel", KeyValue = "RecruitmentTrackingTabViewModel")]
          RecruitmentTrackingTabViewModel,
          [EnumValueData(Name = "SummaryTabViewModel", KeyValue = "SummaryTabViewModel")]
          SummaryTabViewModel,
          [EnumValueData(Name = "PersonalTabViewModel", KeyValue = "PersonalTabViewModel")]
          PersonalTabViewModel,
          [EnumValueData(Name = "CrewLogTabViewModel", KeyValue = "CrewLogTabViewModel")]
          CrewLogTabViewModel,
          [EnumValueData(Name = "AllServiceAndSummaryViewModel", KeyValue = "AllServiceAndSummaryViewModel")]
          AllServiceAndSummaryViewModel,
          [EnumValueData(Name = "LeaveLedgerDetailsViewModel", KeyValue = "LeaveLedgerDetailsViewModel")]
          LeaveLedgerDetailsViewModel,

          /// <summary>
          /// These members have no EnumValueData, so they have no Name or KeyValue string. They
          /// continue the numbering from 53 (Contract_Dates) to 58 (Summary). Summary is a separate
          /// member from SummaryTabViewModel, which is 48.
          /// </summary>
          Contract_Dates,
          Contractuals,
          Certificates,
          CrewCV,
          Dispensation,
          Summary,
      }
      /// <summary>
      /// This enum shares several member names with CrewBioDataSubTab but not their integers.
      /// TrainingTabViewModel is 11 here and 4 there, and PersonalTabViewModel is 0 here and 49
      /// there. Moving a value between the two enums must therefore go by name or KeyValue, not by
      /// casting. The attributed members run from 0 to 11.
      /// </summary>
      public enum CrewBioDataTab
      {
        [EnumValueData(Name = "PersonalTabViewModel", KeyValue = "PersonalTabViewModel")]
        PersonalTabViewModel,
        [EnumValueData(Name = "DocumentsTabViewModel", KeyValue = "DocumentsTabViewModel")]
        DocumentsTabViewModel,
        [EnumValueData(Name = "ServiceTabViewModel", KeyValue = "ServiceTabViewModel")]
        ServiceTabViewModel,
        [EnumValueData(Name = "PerformanceTabViewModel", KeyValue = "PerformanceTabViewModel")]
        PerformanceTabViewModel,
        [EnumValueData(Name = "OtherTabViewModel", KeyValue = "OtherTabViewModel")]
        OtherTabViewModel,
        [EnumValueData(Name = "MobilisationTabViewModel", KeyValue = "MobilisationTabViewModel")]
        MobilisationTabViewModel,
        [EnumValueData(Name = "BankingTabViewModel", KeyValue = "BankingTabViewModel")]
        BankingTabViewModel,
        [EnumValueData(Name = "ContactsTabViewModel", KeyValue = "ContactsTabViewModel")]
        ContactsTabViewModel,
        [EnumValueData(Name = "RecruitmentTabViewModel", KeyValue = "RecruitmentTabViewModel")]
        RecruitmentTabViewModel,
        [EnumValueData(Name = "CrewLogTabViewModel", KeyValue = "CrewLogTabViewModel")]
        CrewLogTabViewModel,
        [EnumValueData(Name = "SummaryTabViewModel", KeyValue = "SummaryTabViewModel")]
        SummaryTabViewModel,
        [EnumValueData(Name = "TrainingTabViewModel", KeyValue = "TrainingTabViewModel")]
        TrainingTabViewModel,

        /// <summary>
        /// These unattributed members continue the numbering from 12 (SelectServiceHistoryTab) to
        /// 18 (ScheduleContact) and have no Name or KeyValue string.
        /// </summary>
        SelectServiceHistoryTab,
        ServiceRecordTab,
        TravelAndContracts,
        Appraisals,
        AdditionalCrewDetails,
        Crew,
        ScheduleContact,
    }
    /// <summary>
    /// Two attributed members, CrewList (0) and RelieverReport (1), whose Name and KeyValue equal
    /// their member names.
    /// </summary>
    public enum CrewChangeTransferSource
      {
          [EnumValueData(Name = "CrewList", KeyValue = "CrewList")]
          CrewList,
          [EnumValueData(Name = "RelieverReport", KeyValue = "RelieverReport")]
          RelieverReport
      }
      /// <summary>
      /// The data type of a crew mobilisation checklist answer, compared with the question's
      /// AnswerDataType number. The code does not show the numbers, so they follow declaration
      /// order.
      /// </summary>
      public enum AnswerDataTypes
      {
          Boolean,
          Text,
          Date,
          Number,
      }
      /// <summary>
      /// The group a scanned crew document is filed under. The code does not show the group keys,
      /// so each key is the member's own name.
      /// </summary>
      public enum CrewDocumentScannedGroup
      {
          Attachment,
          Document,
          Others,
          Appraisal,
          Medicals,
          Notes,
          PersonalDetails,
          Sea,
          Service,
      }
      /// <summary>
      /// Name is a label and KeyValue a fixed code, and the member name often differs from both.
      /// For example, CrewMisconduct has Name "Formal Warning" and CRWWaiver has Name
      /// "Dispensations". Integer order does not follow key order: CrewLineups (4) has a higher key
      /// than CrewDocScanned (5), and CRWAppraisal (15) a higher key than CRWMedicalHistory (16).
      /// </summary>
      public enum CrewCloudDocumentTables
      {
          [EnumValueData(Name = "Medical Drug and Alcohol Test", KeyValue = "GLAS00000008")]
          CRWMedicalDrugAlcoholTest,        
          [EnumValueData(Name = "Next of Kin", KeyValue = "GLAS00000014")]
          CrewNextOfKin,          
          [EnumValueData(Name = "Crew Documents", KeyValue = "GLAS00000015")]
          CrewDocumnents,
          [EnumValueData(Name = "Crew Documents (Archived)", KeyValue = "GLAS00000016")]
          ArchiveCrewDocuments,                
          [EnumValueData(Name = "Line ups", KeyValue = "GLAS00000023")]
          CrewLineups,          
          [EnumValueData(Name = "Crew Documents - OLD Documents", KeyValue = "GLAS00000021")]
          CrewDocScanned,          
          [EnumValueData(Name = "Personal Notes", KeyValue = "GLAS00000033")]
          CrewPersonalNotes,         
          [EnumValueData(Name = "Pictures", KeyValue = "GLAS00000062")]
          CrewPICS,          
          [EnumValueData(Name = "Contract Templates", KeyValue = "GLAS00000065")]
          CrewContractTemplates,          
          [EnumValueData(Name = "Formal Warning", KeyValue = "GLAS00000066")]
          CrewMisconduct,          
          [EnumValueData(Name = "Service Detail", KeyValue = "GLAS00000096")]
          CrewServiceDetail,          
          [EnumValueData(Name = "Previous Experience", KeyValue = "GLAS00000097")]
          CrewPreviousExperience,         
          [EnumValueData(Name = "Personal Details", KeyValue = "GLAS00000101")]
          CrewPersonalDetails,         
          /// <summary>
          /// This key and CRWWaiver's start with a different prefix from every other key in this
          /// enum, so the keys do not form one numbered series.
          /// </summary>
          [EnumValueData(Name = "Contract Details", KeyValue = "VGRP00000034")]
          CrewContractDetails,         
          [EnumValueData(Name = "Others", KeyValue = "GLAS00000112")]
          CRWDocsOthers,     
          [EnumValueData(Name = "Appraisals", KeyValue = "GLAS00000115")]
          CRWAppraisal,
          [EnumValueData(Name = "Medical", KeyValue = "GLAS00000114")]
          CRWMedicalHistory,
          [EnumValueData(Name = "Dispensations", KeyValue = "VGRP00000035")]
          CRWWaiver,
          [EnumValueData(Name = "Debriefing", KeyValue = "GLAS00000136")]
          Debriefing,
          [EnumValueData(Name = "Allotment", KeyValue = "GLAS00000138")]
          Allotment,
          /// <summary>
          /// From here on, Name holds identifier-style text rather than a spaced label. For
          /// example, PayrollPayslips has Name "PRLPeriodTranHeader" and CrewInterviewDetails has
          /// "CRW_InterviewDetails". The integers continue from 20 to 26.
          /// </summary>
          [EnumValueData(Name = "SalaryTransferLetter", KeyValue = "GLAS00000139")]
          SalaryTransferLetter,
          [EnumValueData(Name = "PRLPeriodTranHeader", KeyValue = "GLAS00000119")]
          PayrollPayslips,
          [EnumValueData(Name = "APSCrewAllotment", KeyValue = "GLAS00000127")]          
          ApsPayslips,
          [EnumValueData(Name = "CRW_InterviewDetails", KeyValue = "GLAS00000147")]
          CrewInterviewDetails,
          [EnumValueData(Name = "CRWPromotionHeader", KeyValue = "GLAS00000178")]
          CrewPromotionDetails,
          [EnumValueData(Name = "CRWNTBRReason", KeyValue = "GLAS00000182")]
          CrewNTBRReason,
          [EnumValueData(Name = "CRWCadetProgramDetails", KeyValue = "GLAS00000216")]
          CadetProgramDetails,
      }

      /// <summary>
      /// A single member with value 0, whose Name and KeyValue both equal its member name.
      /// </summary>
      public enum CrewContextMenuType
      {
          [EnumValueData(Name = "RelieverPlanningStatusContextMenu", KeyValue = "RelieverPlanningStatusContextMenu")]
          RelieverPlanningStatusContextMenu
      }

      /// <summary>
      /// Here Name is the short word and KeyValue is the member name. NextRank has Name "Next" and
      /// KeyValue "NextRank", so a lookup by Name must use "Next", while a lookup by KeyValue uses
      /// "NextRank".
      /// </summary>
      public enum CrewCMSRankType
      {
          [EnumValueData(Name = "Next", KeyValue = "NextRank")]
          NextRank,
          [EnumValueData(Name = "Current", KeyValue = "CurrentRank")]
          CurrentRank
      }

     

    /// <summary>
    /// KeyValue is one more than the integer: ICE is 0 with KeyValue "1", Phone is 1 with "2", and
    /// Photo is 2 with "3". Code that turns a key into a member by casting would be off by one.
    /// </summary>
    public enum CrewDataQualityType
      {
          [EnumValueData(Name = "ICE", KeyValue = "1")]
          ICE,
          [EnumValueData(Name = "Phone", KeyValue = "2")]
          Phone,
          [EnumValueData(Name = "Photo", KeyValue = "3")]
          Photo,
          /// <summary>
          /// Ice has no attribute and a value of 3. Its name differs from ICE only in letter case,
          /// so a name lookup that ignores case cannot tell the two apart.
          /// </summary>
          Ice,
      }
      /// <summary>
      /// KeyValue equals the member name for every member, and Name is a spaced label. NA is the
      /// one member whose Name, "Not Applicable", is not just its key with spaces added. The
      /// integers run from 0 to 4.
      /// </summary>
      public enum CrewDocCompliantStatus
      {
          [EnumValueData(Name = "Non Compliant", KeyValue = "NonCompliant")]
          NonCompliant,
          [EnumValueData(Name = "Compliant", KeyValue = "Compliant")]
          Compliant,
          [EnumValueData(Name = "Warning", KeyValue = "Warning")]
          Warning,
          [EnumValueData(Name = "Partial Compliant", KeyValue = "PartialCompliant")]
          PartialCompliant,
          [EnumValueData(Name = "Not Applicable", KeyValue = "NA")]
          NA
      }

      /// <summary>
      /// Name holds a colour string and KeyValue a status key. The first four members match
      /// CrewDocCompliantStatus in both integer (0 to 3) and KeyValue. The fifth member is Normal,
      /// with key "Normal", where the status enum has NA. Warning and PartialCompliant carry the
      /// same colour string, so a lookup by Name cannot tell them apart.
      /// </summary>
      public enum CrewDocCompliantStatusColor
      {
          [EnumValueData(Name = "#FFFF2905", KeyValue = "NonCompliant")]
          NonCompliant,
          [EnumValueData(Name = "#FF52A829", KeyValue = "Compliant")]
          Compliant,
          [EnumValueData(Name = "#FFFF8D1F", KeyValue = "Warning")]
          Warning,
          [EnumValueData(Name = "#FFFF8D1F", KeyValue = "PartialCompliant")]
          PartialCompliant ,
          [EnumValueData(Name = "#000000", KeyValue = "Normal")]
          Normal
      }      

      /// <summary>
      /// KeyValue is unrelated to the integer: EntityCompany is 0 with KeyValue "8", and CoyCompany
      /// is 1 with "9". Both keys match those of CrewExpenseAccountingCompanyTypeShortCode, and
      /// members at the same position in the two enums share an integer.
      /// </summary>
      public enum CrewExpenseAccountingCompanyType
      {
          [EnumValueData(Name = "Entity Company", KeyValue = "8")]
          EntityCompany,
          [EnumValueData(Name = "Coy Company", KeyValue = "9")]
          CoyCompany,
          /// <summary>
          /// Vessel (2) and HeadOffice (3) have no attribute, so they have no Name or KeyValue
          /// string.
          /// </summary>
          Vessel,
          HeadOffice,
      }
      /// <summary>
      /// Its first two members have the same names, integers and keys as those in
      /// CrewExpenseAccountingCompanyType, but Name holds a short upper-case code. CoyCompany's
      /// Name is "VESSEL" rather than a form of its member name.
      /// </summary>
      public enum CrewExpenseAccountingCompanyTypeShortCode
      {
          [EnumValueData(Name = "ENTITY", KeyValue = "8")]
          EntityCompany,
          [EnumValueData(Name = "VESSEL", KeyValue = "9")]
          CoyCompany,
          /// <summary>
          /// V is 2 and E is 3, and neither has an attribute.
          /// </summary>
          V,
          E,
      }
      /// <summary>
      /// Activity is set to 10 and Category to 11, and the members after them keep counting from
      /// there: Expense is 12, ExpenseReportHeader 13, Message 14 and Payment 15.
      /// </summary>
      public enum CrewExpenseCategoryTypeEnum
      {
          [EnumValueData(Name = "Activity", KeyValue = "Activity")]
          Activity = 10,
          [EnumValueData(Name = "Category", KeyValue = "Category")]
          Category = 11,
          Expense,
          ExpenseReportHeader,
          Message,
          Payment,
      }
      /// <summary>
      /// Values start at 1, so default(CrewExpenseCategoryEnum), which is 0, matches no named
      /// member.
      /// </summary>
      public enum CrewExpenseCategoryEnum
      {
          [EnumValueData(Name = "General", KeyValue = "General")]
          General = 1,
          [EnumValueData(Name = "Training", KeyValue = "Training")]
          Training = 2,
          [EnumValueData(Name = "OfficeOnly", KeyValue = "OfficeOnly")]
          OfficeOnly = 3,
          [EnumValueData(Name = "Travel", KeyValue = "Travel")]
          Travel = 4
      }
      /// <summary>
      /// Integers are set explicitly and leave gaps: 0, 1, 2, 4, 6 and 15 name no member, and 0 is
      /// the default. For CorrectionRequired, InProcess and SentForPayment, KeyValue holds the
      /// spaced text and Name the joined form. This is the reverse of the other attributed enums
      /// here.
      /// </summary>
      public enum CrewExpenseStatusEnum
      {
          [EnumValueData(Name = "Draft", KeyValue = "Draft")]
          Draft = 3,
          [EnumValueData(Name = "Submitted", KeyValue = "Submitted")]
          Submitted = 5,
          [EnumValueData(Name = "CorrectionRequired", KeyValue = "Correction Required")]
          CorrectionRequired =7,
          [EnumValueData(Name = "Approved", KeyValue = "Approved")]
          Approved = 8,
          [EnumValueData(Name = "Processed", KeyValue = "Processed")]
          Processed = 9,
          [EnumValueData(Name = "Rejected", KeyValue = "Rejected")]
          Rejected = 10,

          [EnumValueData(Name = "Validate", KeyValue = "Validate")]
          Validate =11,
          [EnumValueData(Name = "InProcess", KeyValue = "In Process")]
          InProcess = 12,
          [EnumValueData(Name = "SentForPayment", KeyValue = "Sent For Payment")]
          SentForPayment = 14,
          /// <summary>
          /// Paid is 13 although it is declared after SentForPayment (14). Sorting by value puts
          /// Paid first, while declaration order puts it second.
          /// </summary>
          [EnumValueData(Name = "Paid", KeyValue = "Paid")]
          Paid = 13,          
          /// <summary>
          /// These last five members carry no attribute, and their values from 16 to 20 are set
          /// explicitly.
          /// </summary>
          AwaitingOfficialApproval = 16,
          AccountantPendingForReview = 17,
          AccountantRejected = 18,
          VesselRejected = 19,
          ApprovedForPayment = 20,
      }

      /// <summary>
      /// The integers here, 0 to 4, are independent of CrewExpenseStatusEnum. Approved is 0 here
      /// but 8 there, and SentForPayment is 3 here but 14 there, so map between the two by name,
      /// not by cast.
      /// </summary>
      public enum CrewExpenseHeaderStatusEnum
      {
          Approved,
          QueriedByAccounts,
          QueriedForManager,
          SentForPayment,
          Cancelled,
      }

      /// <summary>
      /// The KeyValue strings "5", "6" and "7" do not overlap the "8" and "9" keys of the two
      /// company-type enums. The integers are 0 to 2, so neither key nor integer can stand in for
      /// the other.
      /// </summary>
      public enum CrewExpensePaymentTypeEnum
      {
          [EnumValueData(Name = "Portage Bill", KeyValue = "5")]
          PortageBill,
          [EnumValueData(Name = "Bank Account", KeyValue = "6")]
          BankAccount,
          [EnumValueData(Name = "Payment Card", KeyValue = "7")]
          PaymentCard,
      }

      /// <summary>
      /// KeyValue is a short upper-case code for most members, but MainEngine's key is "Engine".
      /// VMS uses the same string for its member name, Name and KeyValue.
      /// </summary>
      public enum CrewExperienceTypes
      {
          [EnumValueData(Name = "Rank", KeyValue = "RNK")]
          Rank,
          [EnumValueData(Name = "VMS", KeyValue = "VMS")]
          VMS,
          [EnumValueData(Name = "Vessel Group Type", KeyValue = "VGT")]
          VGT,
          [EnumValueData(Name = "Vessel Type", KeyValue = "VTY")]
          VTY,
          [EnumValueData(Name = "Main Engine", KeyValue = "Engine")]
          MainEngine
      }

      /// <summary>
      /// Keys rise with the integer, so ordering by value (0 to 6) and ordering by KeyValue string
      /// give the same sequence, unlike CrewCloudDocumentTables.
      /// </summary>
      public enum CrewHobReportStatus
      {
          [EnumValueData(Name = "Initialised", KeyValue = "GLAS00000001")]
          Initialised,
          [EnumValueData(Name = "Requested", KeyValue = "GLAS00000002")]
          Requested,
          [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000003")]
          InProgress,
          [EnumValueData(Name = "For Review", KeyValue = "GLAS00000004")]
          ForReview,
          [EnumValueData(Name = "Reviewed", KeyValue = "GLAS00000005")]
          Reviewed,
          [EnumValueData(Name = "Completed", KeyValue = "GLAS00000006")]
          Completed,
          [EnumValueData(Name = "Cancelled", KeyValue = "GLAS00000007")]
          Cancelled
      }

    

    /// <summary>
    /// KeyValue runs opposite to the integer: Successfull is 0 with KeyValue "1", and UnsuccessFull
    /// is 1 with KeyValue "0". Casting the number in a key to this enum therefore gives the other
    /// outcome; for example, (CrewInterviewOutcomeType)1 is UnsuccessFull.
    /// </summary>
    public enum CrewInterviewOutcomeType
      {
          [EnumValueData(Name = "Successfull", KeyValue = "1")]
          Successfull,
          [EnumValueData(Name = "Unsuccessfull", KeyValue = "0")]
          UnsuccessFull
      }
      /// <summary>
      /// Values run from 0 to 3, with keys in the same order, so the member with value n has the
      /// key ending in n + 1; for example, MustNotLose is 1 with a key ending in 2.
      /// </summary>
      public enum CrewNTBRStatus
      {
          [EnumValueData(Name = "Not To Be Re-Employed", KeyValue = "VSHP00000001")]
          NTBR,
          [EnumValueData(Name = "Must not Lose", KeyValue = "VSHP00000002")]
          MustNotLose,
          [EnumValueData(Name = "Pending Not To Be Re-Employed", KeyValue = "VSHP00000003")]
          PendingNTBR,
          [EnumValueData(Name = "Overturned", KeyValue = "VSHP00000004")]
          Overturned
      }

      /// <summary>
      /// Neither key appears among the CrewCloudDocumentTables keys, although both use the same
      /// prefix. The integers are 0 and 1.
      /// </summary>
      public enum CrewOnboardAttachmentType
      {
          [EnumValueData(Name = "ADM 10", KeyValue = "GLAS00000099")]
          Adm10,
          [EnumValueData(Name = "Cash Advance Summary", KeyValue = "GLAS00000100")]
          CashAdvanceSummary
      }
    }
}
