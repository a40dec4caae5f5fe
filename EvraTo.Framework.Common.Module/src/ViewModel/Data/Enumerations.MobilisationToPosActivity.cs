/*
 * Declares part of the static partial class Enumerations: a run of nested enums covering
 * mobilisation overview counters, nationality and briefing types, office and order lookups, oil
 * brands, office HazOcc codes and POS activity status. Most members carry an EnumValueData
 * attribute with a display Name and a KeyValue string, but some members and one whole enum carry
 * none. Numbers are implicit from declaration order in most enums and set explicitly in others. A
 * member's integer, its Name and its KeyValue are therefore three separate identities, and code
 * that converts between them must use the one the other side expects.
 */
using System;
using Shared = EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    { 
        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so each member's integer is
        /// fixed only by its position. Inserting, removing or reordering a member shifts the value
        /// of every member after it, and the trailing number comments would then no longer match.
        /// Appending at the end keeps all existing values.
        /// </summary>
        public enum MobilisationOverview
        {
            /// <summary>
            /// The first member gets 0, so default(MobilisationOverview) and any uninitialised
            /// field of this type read as AwaitingResponse, not as "no selection".
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Awaiting Response", KeyValue = "AwaitingResponse")]
            AwaitingResponse, //0
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Due To Expire", KeyValue = "DueToExpire")]
            DueToExpire, //1
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Expired", KeyValue = "Expired")]
            Expired, //2
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Proposed", KeyValue = "CrewProposed")]
            CrewProposed, //3
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Approved", KeyValue = "CrewApproved")]
            CrewApproved, //4
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "NAN Awaiting", KeyValue = "NANAwaiting")]
            NANAwaiting, //5
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Contracts Signed", KeyValue = "ContractsSigned")]
            ContractsSigned, //6
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Contracts Pending", KeyValue = "ContractsPending")]
            ContractsPending, //7
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Missing Travel", KeyValue = "MissingTravel")]
            MissingTravel, //8
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Promotions", KeyValue = "Promotions")]
            Promotions,//9
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "New Hires", KeyValue = "NewHires")]
            NewHires, //10
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Signed On", KeyValue = "SignedOn")]
            SignedOn, //11
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Signed Off", KeyValue = "SignedOff")]
            SignedOff, //12
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Availability", KeyValue = "Availability")]
            Availability, //13
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Debriefing Due", KeyValue = "DebriefingDue")]
            DebriefingDue,//14
            /// <summary>
            /// From here the attribute Name equals the KeyValue and the member name, with no spaced
            /// display text. Any label built from Name shows the identifier as written, for example
            /// "OwnedByMeActive".
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OwnedByMeActive", KeyValue = "OwnedByMeActive")]
            OwnedByMeActive,//15
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OwnedByMeOverdue", KeyValue = "OwnedByMeOverdue")]
            OwnedByMeOverdue,//16
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OwnedByMeDue", KeyValue = "OwnedByMeDue")]
            OwnedByMeDue,//17
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMeActive", KeyValue = "AssignedToMeActive")]
            AssignedToMeActive,//18
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMeOverdue", KeyValue = "AssignedToMeOverdue")]
            AssignedToMeOverdue,//19
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMeDue", KeyValue = "AssignedToMeDue")]
            AssignedToMeDue,//20
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMyCrewpoolActive", KeyValue = "AssignedToMyCrewpoolActive")]
            AssignedToMyCrewpoolActive,//21
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMyCrewpoolOverdue", KeyValue = "AssignedToMyCrewpoolOverdue")]
            AssignedToMyCrewpoolOverdue,//22
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AssignedToMyCrewpoolDue", KeyValue = "AssignedToMyCrewpoolDue")]
            AssignedToMyCrewpoolDue,//23
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OneDayOverdue", KeyValue = "OneDayOverdue")]
            OneDayOverdue,//24
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Extension", KeyValue = "Extension")]
            Extension,//25
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "CriticalOverdue", KeyValue = "CriticalOverdue")]
            CriticalOverdue,//26
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "CriticalOverdue", KeyValue = "CriticalOverdue")]
            WarningOverdue,//27
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "DigitalPresenceMobile", KeyValue = "DigitalPresenceMobile")]
            DigitalPresenceMobile,//28
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "NOK Active Crew", KeyValue = "NOKActiveCrew")]
            NOKActiveCrew,//29
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "NOK Inactive Crew", KeyValue = "NOKInactiveCrew")]
            NOKInactiveCrew,//30
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "PEME", KeyValue = "PEME")]
            PEME,//31
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "COC", KeyValue = "COC")]
            COC,//32
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "CRA", KeyValue = "CRA")]
            CRA,//33
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Travel Docs", KeyValue = "TravelDocs")]
            TravelDocs, //34
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "DCE", KeyValue = "DCE")]
            DCE,//35
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ApprovedAndAwaitingAcceptance", KeyValue = "ApprovedAndAwaitingAcceptance")]
            ApprovedAndAwaitingAcceptance,//36
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ApprovedAndAccepted", KeyValue = "ApprovedAndAccepted")]
            ApprovedAndAccepted,//37
            /// <summary>
            /// The Name values of the schedule-contacts group are short labels such as "All", "Due
            /// (7D)" and "OverDue". Only the prefixed KeyValue, for example "ScheduleContactsAll",
            /// identifies the group, so lookups that must be unique should use KeyValue rather than
            /// Name.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "All", KeyValue = "ScheduleContactsAll")]
            ScheduleContactsAll,//38
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Due (7D)", KeyValue = "ScheduleContactsDueWeekly")]
            ScheduleContactsDueWeekly,//39
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Due Today", KeyValue = "ScheduleContactsDueToday")]
            ScheduleContactsDueToday,//40
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OverDue", KeyValue = "ScheduleContactsOverDue")]
            ScheduleContactsOverDue,//41
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Debriefing Overdue", KeyValue = "DebriefingOverdue")]
            DebriefingOverdue,//42
            /// <summary>
            /// The dispensation members follow the same pattern: the Name is a short label
            /// ("Draft", "Active Onboard", "Expiring/Expired"), and the KeyValue carries the
            /// "Dispensation" prefix that tells them apart from other groups.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Draft", KeyValue = "DispensationDraft")]
            DispensationDraft,//43
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Active Onboard", KeyValue = "DispensationActiveOnboard")]
            DispensationActiveOnboard,//44
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Expiring/Expired", KeyValue = "DispensationExpiringExpired")]
            DispensationExpiringExpired,//45
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ICE Active Crew", KeyValue = "ICEActiveCrew")]
            ICEActiveCrew,//46
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ICE Inactive Crew", KeyValue = "ICEInactiveCrew")]
            ICEInactiveCrew,//47
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Phone Active Crew", KeyValue = "PhoneActiveCrew")]
            PhoneActiveCrew,//48
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Phone Inactive Crew", KeyValue = "PhoneInactiveCrew")]
            PhoneInactiveCrew,//49
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Photo Active Crew", KeyValue = "PhotoActiveCrew")]
            PhotoActiveCrew,//50
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Photo Inactive Crew", KeyValue = "PhotoInactiveCrew")]
            PhotoInactiveCrew,//51
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Training Needs Total", KeyValue = "TrainingNeedsTotal")]
            TrainingNeedsTotal,//52
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Training Needs Mandatory", KeyValue = "TrainingNeedsMandatory")]
            TrainingNeedsMandatory,//53
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "DigitalPresenceNoMobile", KeyValue = "DigitalPresenceNoMobile")]
            DigitalPresenceNoMobile,//54
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Onboard Missing Checklist", KeyValue = "OnboardMissingChecklist")]
            OnboardMissingChecklist,//55
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Missing Checklist", KeyValue = "MissingChecklist")]
            MissingChecklist,//56
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Active Checklist", KeyValue = "ActiveChecklist")]
            ActiveChecklist,//57
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Singed Off Checklist", KeyValue = "SingedOffChecklist")]
            SignedOffChecklist,//58
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Completed Checklist", KeyValue = "CompletedChecklist")]
            CompletedChecklist,//59
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Rejected Checklist", KeyValue = "RejectedChecklist")]
            RejectedChecklist,//60
            /// <summary>
            /// The display Name here is "Bank Account Pending Approvals", while the KeyValue
            /// matches the member name. A search by label and a search by key therefore use
            /// different strings for the same member.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Bank Account Pending Approvals", KeyValue = "CrewApprovalPendingAllotment")]
            CrewApprovalPendingAllotment,//61
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Appraisal Count SigningOff", KeyValue = "AppraisalCountSigningOff")]
            AppraisalCountSigningOff,//62
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Appraisal Count SignedOff", KeyValue = "AppraisalCountSignedOff")]
            AppraisalCountSignedOff,//63
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Appraisal Count NotSubmitted", KeyValue = "AppraisalCountNotSubmitted")]
            AppraisalCountNotSubmitted,//64
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Appraisal Due", KeyValue = "AppraisalDue")]
            AppraisalDue,//65
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Appraisal Overdue", KeyValue = "AppraisalOverDue")]
            AppraisalOverDue,//66
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Missing Policies", KeyValue = "MissingPolicies")]
            MissingPolicies,//67
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Overdue Policies", KeyValue = "OverduePolicies")]
            OverduePolicies,//68
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Policies Not Sent Nor Overdue", KeyValue = "PoliciesNotSentNorOverdue")]
            PoliciesNotSentNorOverdue,//69
            /// <summary>
            /// APSValidation is the last member with an EnumValueData attribute and has value 70.
            /// Every member after it has no Name or KeyValue attached, so reflection over the
            /// attribute finds nothing for those members.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "APS Validation", KeyValue = "APSValidation")]
            APSValidation, //70
            /// <summary>
            /// Implicit numbering continues from the attributed block, so ActiveOnboardMO is 71 and
            /// AllotmentsPendingApproval is 72. The list runs to Visas, the 105th unattributed
            /// member, which is 175.
            /// </summary>
            ActiveOnboardMO,
            AllotmentsPendingApproval,
            AppraisalCommentsMissing,
            AppraisalCommentsMissingOverdue,
            AppraisalPlanOfCareMissing,
            /// <summary>
            /// AppraisalsDue (76) and AppraisalsOverDue (78) are separate members from the
            /// attributed AppraisalDue (65) and AppraisalOverDue (66). Each has its own number, so
            /// the exact spelling decides which value is meant.
            /// </summary>
            AppraisalsDue,
            AppraisalsNearingDues,
            AppraisalsOverDue,
            Approved,
            ApprovedAcceptance,
            ApprovedAwaiting,
            AssignedToCrewPoolDue,
            AssignedToCrewPoolGTTen,
            AssignedToCrewPoolLTTen,
            AssignedToMeGTTen,
            AssignedToMeLTETen,
            AwaitingResponseSent,
            ChecklistInductionTraining,
            ChecklistOtherOnboardTraining,
            ChecklistPostEmbarkation,
            ChecklistPreJoining,
            ChecklistPreSigning,
            CrewDueSMSTraining,
            CrewDueSMSTrainingPriorPlanningScheduled,
            CrewDueVesselInduction,
            CrewDueVesselInductionPriorPlanningScheduled,
            CrewDueVesselSpecificTrainingPriorPlanningScheduled,
            CrewDueVesselSpecifictraining,
            CrewMobilisationDebriefingKPIWithCRASigning,
            CrewMobilisationDebriefingKPIWithDCEPerform,
            CrewMobilisationDebriefingKPIWithPEME,
            CrewMobilisationDebriefingKPIWithTravelDocs,
            CrewMobilisationDebriefingKPIWithWaiverApproved,
            CrewMobilisationDebriefingKPIWithWaiverRejected,
            CrewMobilisationDebriefingKPIWithoutWaiver,
            CrewMobilisationDebriefingKPIWithoutWaiverAndPEME,
            CrewMobilisationwithExpiredAuthorizedPositionDispensation,
            CrewMobilisationwithExpiringSoonAuthorizedPositionDispensation,
            CrewMobilisationwithNoAuthorizedPositionDispensation,
            CrewPlanningCrewPlanningDetailsForMobiliseByCellKPIWithWaiverAccepted,
            CrewWithNoReview,
            CrewWithOpenAppraisal,
            CrewwithNoOpenAppraisal,
            Debriefing7To14Days,
            DebriefingLessThanSevenDays,
            DoNotHaveMobileAppOwners,
            DueToExpireSent,
            EmbarkingLessThanThirtyDays,
            EmbarkingNextFourEightDays,
            EmbarkingNextSevenDays,
            EmbarkingNextTwoEightDays,
            EmbarkingOver90Days,
            EmbarkingWithinNinetyDays,
            EmbarkingWithinSixtyDays,
            ExpiredSent,
            ExpiringExpired,
            ExtensionOverdueSignOn,
            Fully50TONMissingIce,
            Fully50TONMissingNok,
            Fully50TONMissingPhone,
            Fully50TONMissingPhoto,
            HasMobileAppOwners,
            InNext15Days,
            InNext30Days,
            InvalidEmployment,
            MissingDebriefingCertificateCheckLists,
            MissingMedicalCheckChecklist,
            MissingNewAppraisalCheckCerts,
            MissingOffshoreCertCheckChecklist,
            /// <summary>
            /// MissingPolices is 140, a different member from the attributed MissingPolicies at 67.
            /// Parsing a member name picks whichever spelling the input carries.
            /// </summary>
            MissingPolices,
            MissingRecertCheckCerts,
            MobilisationChecklistSummaryCompleted,
            MobilisationChecklistSummaryExpired,
            MobilisationChecklistSummaryNotSubmitted,
            MobilisationChecklistSummaryPending,
            MobilisationChecklistSummaryRejected,
            Officers,
            OnboardMissingChecklistDetails,
            OverdueMissingIce,
            OverdueMissingNok,
            OverdueMissingPhone,
            OverdueMissingPhoto,
            OverdueSignOn,
            OwnedByMeGTTen,
            OwnedByMeLTETen,
            /// <summary>
            /// PEM is 156 and carries no attribute, while PEME is 31 and has Name and KeyValue
            /// "PEME". The two are distinct values.
            /// </summary>
            PEM,
            PoliciesOverDue,
            PolicyNotSent,
            PolicyNotSentNorOverdue,
            PolicyNotSentOverdue,
            PolicyOverdue,
            ProposedSent,
            Ratings,
            ScheduledContact,
            ScheduledContactDue,
            SeniorOfficers,
            ShoreOnboardAll,
            ShoreOnboardFullyOnboard,
            ShoreOnboardFullyShore,
            ShoreOnboardOnboard,
            ShoreOnboardShore,
            ShoreOnboardTotal,
            TasDraft,
            TravelDocument,
            /// <summary>
            /// Visas is the last member, with value 175. New members added below it take 176 upward
            /// and leave all existing numbers unchanged.
            /// </summary>
            Visas,
        }

        /// <summary>
        /// Values are set explicitly and the KeyValue string is the same number written as text, so
        /// "3" maps to 3. No member has 0, so default(NationalityTypes) matches no named member.
        /// </summary>
        public enum NationalityTypes
        {
            /// <summary>
            /// AnyNationality is declared first but holds 3. Enum.GetValues and similar listings
            /// return members sorted by value (Multi 1, Specific 2, Any 3), not in declaration
            /// order.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Any", KeyValue = "3")]
            AnyNationality = 3,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Multi", KeyValue = "1")]
            MultiNationality = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Specific", KeyValue = "2")]
            SpecificNationality = 2,
        }

        /// <summary>
        /// A single-member enum with value 0. Its only content is the attribute pair, whose
        /// KeyValue is an opaque code string and not a number.
        /// </summary>
        public enum NotToBeReEmployedId
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "NotToBeReEmployedId", KeyValue = "VSHP00000001")]
            NotToBeReEmployedId,
        }
        /// <summary>
        /// A single-member enum like the one above. Its KeyValue is the one-character string "X"
        /// instead of a code.
        /// </summary>
        public enum NotToBeReEmployedIdIcon
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "NotToBeReEmployedIdIcon", KeyValue = "X")]
            NotToBeReEmployedIdIcon,
        }
        /// <summary>
        /// EntityCompany is 0 and CoyCompany is 1 by declaration order. Their KeyValue codes do not
        /// follow that order, so the integer and the key cannot be derived from each other.
        /// </summary>
        public enum OCRConfigurationAccountingCompanyType
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Entity Company", KeyValue = "GLAS00000045")]
            EntityCompany,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Coy Company", KeyValue = "GLAS00000044")]
            CoyCompany,
        }

        /// <summary>
        /// A single member, numbered 0. Its Name and KeyValue equal the name of the
        /// OfficeKeyUserPosition enum declared next.
        /// </summary>
        public enum OfficeKeyEnum
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OfficeKeyUserPosition", KeyValue = "OfficeKeyUserPosition")]
            OfficeKeyUserPosition,
        }

        /// <summary>
        /// CEO is 0 and ManagingDirector is 1 by position. The opaque KeyValue codes are the only
        /// values that link a member to a stored position record.
        /// </summary>
        public enum OfficeKeyUserPosition
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "CEO", KeyValue = "MRAA00000093")]
            CEO,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Managing Director", KeyValue = "MRAA00000094")]
            ManagingDirector,
        }

        /// <summary>
        /// Each KeyValue is identical to its member name, so Enum.ToString() and KeyValue give the
        /// same text for these four members. Values run 0 to 3 by position.
        /// </summary>
        public enum OilBrandMaintenanceAttributeLookupCode
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "LubOilType", KeyValue = "LubOilType")]
            LubOilType,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "BunkerFuelType", KeyValue = "BunkerFuelType")]
            BunkerFuelType,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OilType", KeyValue = "OilType")]
            OilType,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OilTypeStatus", KeyValue = "OilTypeStatus")]
            OilTypeStatus,
        }

        /// <summary>
        /// Active is 0 and Deactive is 1. The default value of the type is therefore Active.
        /// </summary>
        public enum OilBrandStatus
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Active", KeyValue = "D90200000002")]
            Active,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Deactive", KeyValue = "D90200000003")]
            Deactive,
        }

        /// <summary>
        /// Explicit numbers 1 and 2 match the KeyValue strings. 0 is not named, so
        /// default(OnShoreBriefingType) is a value outside the declared set.
        /// </summary>
        public enum OnShoreBriefingType
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "JoiningBriefing", KeyValue = "1")]
            JoiningBriefing = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "MidTermBriefing", KeyValue = "2")]
            MidTermBriefing = 2,
        }

        /// <summary>
        /// Members are numbered 0 to 2 by position. Their KeyValue codes are not in that order, so
        /// a conversion must go through the attribute and not through arithmetic on the integer.
        /// </summary>
        public enum OrderNoteType
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Delivery Information", KeyValue = "GLAS00000003")]
            DeliveryInformation,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "For information Only", KeyValue = "GLAS00000001")]
            ForInformationOnly,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Technical Information", KeyValue = "GLAS00000009")]
            TechnicalInformation,
        }

        /// <summary>
        /// Urgent (0) and FastTrack (1) carry attributes. URGENT_ORDER_PRIORITY_MESSAGE (2) and
        /// CRITICAL_ORDER_PRIORITY_MESSAGE (3) carry none, so they have no Name or KeyValue.
        /// </summary>
        public enum OrderPriorityAlertMessage
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Urgent", KeyValue = "SYST00000323")]
            Urgent,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Fast Track", KeyValue = "SYST00000324")]
            FastTrack,
            /// <summary>
            /// This member and the next have no attribute. Code that reads EnumValueData from them
            /// gets no attribute back.
            /// </summary>
            URGENT_ORDER_PRIORITY_MESSAGE,
            CRITICAL_ORDER_PRIORITY_MESSAGE,
        }

        /// <summary>
        /// The integers are implicit from 0, while the KeyValue strings start at "1". A member's
        /// KeyValue is therefore its integer plus one; for example, Created is 0 with key "1".
        /// </summary>
        public enum OrderTracker
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Created", KeyValue = "1")]
            Created,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Requested", KeyValue = "2")]
            Requested,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Convert To Enquiry", KeyValue = "3")]
            ConvertToEnquiry,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Enquiry In Progress", KeyValue = "4")]
            EnquiryInProgress,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Quote Available", KeyValue = "5")]
            QuoteAvailable,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Authorised", KeyValue = "6")]
            Authorised,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Ordered", KeyValue = "7")]
            Ordered,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Expected Delivery", KeyValue = "8")]
            ExpectedDelivery,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Partially Received", KeyValue = "9")]
            PartiallyReceived,
            /// <summary>
            /// Closed is the tenth member, so its integer is 9 while its KeyValue is "10".
            /// Formatting the integer as text does not produce the key, and parsing the key as an
            /// integer yields the next member's number.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData( Name = "Closed", KeyValue = "10")]
            Closed,
        }

        /// <summary>
        /// For each of these 26 members the KeyValue is exactly the member name, including its
        /// mixed case, so Enum.ToString() matches the key. The descriptive text is in Name. Values
        /// run from 0 (ONMOP) to 25 (OPoObs) by position.
        /// </summary>
        public enum OfficeHazOccLookupCodes
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Operation", KeyValue = "ONMOP")]
            ONMOP,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "PossConsequences", KeyValue = "ONMPC")]
            ONMPC,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Conditions", KeyValue = "ODASC")]
            ODASC,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Substandard Acts", KeyValue = "OSBACT")]
            OSBACT,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Substandard Conditions", KeyValue = "OSBCON")]
            OSBCON,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Human Factors", KeyValue = "ORCHUM")]
            ORCHUM,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Job Factors", KeyValue = "ORCJOB")]
            ORCJOB,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Management Failure", KeyValue = "ORCMAN")]
            ORCMAN,
            /// <summary>
            /// This key is mixed case. A comparison against these keys that is sensitive to case
            /// must keep the exact form, so "OTPINJ" does not match.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "InjuryType", KeyValue = "OTpInj")]
            OTpInj,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "BodyAreas", KeyValue = "OBDAR")]
            OBDAR,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "VisitType", KeyValue = "OMMVT")]
            OMMVT,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Limitation", KeyValue = "OMMD1")]
            OMMD1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "DutyStatus", KeyValue = "ODUT")]
            ODUT,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Department", KeyValue = "ODEP")]
            ODEP,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "AccidentType", KeyValue = "OTpcAc")]
            OTpcAc,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "PPE", KeyValue = "OPPE")]
            OPPE,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Familiarity", KeyValue = "OJFFA")]
            OJFFA,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Planning", KeyValue = "OPLPR")]
            OPLPR,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Tools", KeyValue = "OVEEQ")]
            OVEEQ,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Jobs", KeyValue = "OJFTS")]
            OJFTS,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Factors", KeyValue = "OPEFA")]
            OPEFA,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Training", KeyValue = "OTRSK")]
            OTRSK,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ActionTypes", KeyValue = "OACTT")]
            OACTT,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "SystemAreas", KeyValue = "OSYSA")]
            OSYSA,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Acts", KeyValue = "ODCSA")]
            ODCSA,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Positive Observation", KeyValue = "OPoObs")]
            OPoObs,
        }

        /// <summary>
        /// The stored answer of an office HazOcc questionnaire question, the same numbers the vessel
        /// questionnaire writes: 1 Yes, 2 No, 3 Not applicable. A direct-cause checkbox stores 1 when
        /// checked, so it reads as Yes.
        /// </summary>
        public enum OfficeHazOccAnswer
        {
            /// <summary>
            /// No member is 0, so default(OfficeHazOccAnswer) or a zero read from storage names no
            /// answer.
            /// </summary>
            Yes = 1,
            No = 2,
            NotApplicable = 3,
        }

        /// <summary>
        /// Values 1 to 4 are explicit. The KeyValue codes for these four are also used by
        /// OfficeHazOccTypeCodes below, but the integers differ between the two enums.
        /// </summary>
        public enum OfficeHazOccReportCodes
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Accident", KeyValue = "INCMAN000049")]
            Accident = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident", KeyValue = "INCMAN000050")]
            Incident = 2,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Near Miss", KeyValue = "INCMAN000051")]
            NearMiss = 3,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Observation", KeyValue = "INCMAN000052")]
            Observation = 4,
        }

        /// <summary>
        /// The explicit numbers leave gaps (2, 3, 5 and 16 are unnamed). They do not line up with
        /// OfficeHazOccReportCodes: ReportCodes.Observation is 4, and 4 here is NM, while
        /// Observation's key belongs to SO (18). A cast between the two enums by integer therefore
        /// names the wrong type, and only the shared KeyValue links them.
        /// </summary>
        public enum OfficeHazOccTypeCodes
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Accident", KeyValue = "INCMAN000049")]
            AC = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Near Miss", KeyValue = "INCMAN000051")]
            NM = 4,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident", KeyValue = "INCMAN000050")]
            IP = 6,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Fire)", KeyValue = "INCMAN000055")]
            IF = 7,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Grounding/Collision/Contact)", KeyValue = "INCMAN000056")]
            IC = 8,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Equipment Failure)", KeyValue = "INCMAN000057")]
            IE = 9,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Process Loss / Failure)", KeyValue = "INCMAN000058")]
            IL = 10,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Environmental)", KeyValue = "INCMAN000059")]
            IV= 11,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Incident (Security)", KeyValue = "INCMAN000060")]
            IS = 12,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Positive Observations/Condition", KeyValue = "INCMAN000063")]
            SA = 13,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Unsafe Act/Condition", KeyValue = "INCMAN000062")]
            OB = 14,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Office User Accident", KeyValue = "INCMAN000053")]
            CA = 15,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Third Party Accident", KeyValue = "INCMAN000054")]
            TA = 17,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Observation", KeyValue = "INCMAN000052")]
            SO = 18,
            /// <summary>
            /// ALL is 19, and its KeyValue "AllTypes" is a plain word rather than a code of the
            /// form used by the other members. Its Name "All" marks it as the catch-all entry.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "All", KeyValue = "AllTypes")]
            ALL = 19,
        }

        /// <summary>
        /// Members are numbered 0 to 14 by position. Every KeyValue equals its member name except
        /// CrewMedicalFatality's.
        /// </summary>
        public enum OfficeHazoccType
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Near Miss", KeyValue = "NearMiss")]
            NearMiss,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Positive Observations", KeyValue = "PositiveObservations")]
            PositiveObservations,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "UnSafety Acts", KeyValue = "UnSafetyActs")]
            UnSafetyActs,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "UnSafety Conditions", KeyValue = "UnSafetyConditions")]
            UnSafetyConditions,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "MExpHs", KeyValue = "MExpHs")]
            MExpHs,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OpenAccidents", KeyValue = "OpenAccidents")]
            OpenAccidents,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "OpenIncidents", KeyValue = "OpenIncidents")]
            OpenIncidents,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Open Items", KeyValue = "OpenItems")]
            OpenItems,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "LTI", KeyValue = "LTI")]
            LTI,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "TRC", KeyValue = "TRC")]
            TRC,
            /// <summary>
            /// This KeyValue contains spaces ("Crew Medical Fatality") and differs from the member
            /// name CrewMedicalFatality. A key built from ToString() does not match it.
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Medical Fatality", KeyValue = "Crew Medical Fatality")]
            CrewMedicalFatality,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "ThirdPartyAccidents", KeyValue = "ThirdPartyAccidents")]
            ThirdPartyAccidents,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "PassengerAccidents", KeyValue = "PassengerAccidents")]
            PassengerAccidents,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Illness", KeyValue = "Illness")]
            Illness,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Open Actions", KeyValue = "OpenActions")]
            OpenActions,
        }

        /// <summary>
        /// Values 0 and 1 are explicit and match declaration order. ActOtherOption is therefore
        /// also the default value.
        /// </summary>
        public enum OtherStandards
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Act", KeyValue = "INCMAN003279")]
            ActOtherOption = 0,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Condition", KeyValue = "INCMAN003300")]
            ConditionOtherOption = 1,
        }

        /// <summary>
        /// Proposed is 0 and Confirmed is 1 by position, so an unset field of this type reads as
        /// Proposed.
        /// </summary>
        public enum POSActivityStatus
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Proposed", KeyValue = "GLAS00000441")]
            Proposed,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Confirmed", KeyValue = "GLAS00000442")]
            Confirmed,
        }
    }
}
