/*
 * Declares nested enums inside the static partial class Enumerations, reached as Enumerations plus
 * the enum name. Many members carry an EnumValueData attribute that pairs a display Name with a
 * KeyValue string, and several enums add members without it after the attributed ones; those take
 * numbers by counting on from the last value. Keys are opaque codes, plain numbers, member names
 * or symbols, and a member's number seldom equals its key, so converting goes through the
 * attribute, not a cast. The same key string can appear in more than one enum, so a key identifies
 * a member only together with its enum type.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Only the first six members and the two upper-case aliases at the end carry attributes;
        /// IntervalRange through POR are in-code values with no Name or KeyValue.
        /// </summary>
        public enum RescheduleType
        {
            [EnumValueData(Name = "Reschedule", KeyValue = "SYST00000153")]
            Reschedule = 0,
            [EnumValueData(Name = "Planned For", KeyValue = "SYST00000154")]
            PlannedFor = 1,
            [EnumValueData(Name = "Postpone Work Order", KeyValue = "SYST00000164")]
            PostponeWorkOrder = 2,
            [EnumValueData(Name = "Triggered  Work Order", KeyValue = "SYST00000167")]
            Triggered = 3,
            [EnumValueData(Name = "Report Performance", KeyValue = "SYST00000273")]
            ReportPerformance = 4,
            [EnumValueData(Name = "Postpone via MOC", KeyValue = "SYST00000303")]
            PostponeViaMOC = 5,
            IntervalRange = 6,
            /// <summary>
            /// WO and RWO have no initializer, so they count on from IntervalRange = 6: WO is 7 and
            /// RWO is 8. MOC = 7 and MOCForRescheduleInDraft = 8 set those same numbers explicitly,
            /// so WO equals MOC and RWO equals MOCForRescheduleInDraft. A switch cannot hold case
            /// labels for both members of a pair, and turning 7 back into a name yields only one of
            /// the two.
            /// </summary>
            WO,
            RWO,
            MOC = 7,
            MOCForRescheduleInDraft = 8,
            POR = 9,
            /// <summary>
            /// REPORT_PERFORMANCE is ReportPerformance, value 4, under a second name with the same
            /// Name and KeyValue, so an equality test on either name matches both and no new stored
            /// key is added.
            /// </summary>
            [EnumValueData(Name = "Report Performance", KeyValue = "SYST00000273")]
            REPORT_PERFORMANCE = ReportPerformance,
            /// <summary>
            /// RESCHEDULE aliases Reschedule the same way, so both are 0 and share one key; 0 is
            /// also the default of an unset RescheduleType field.
            /// </summary>
            [EnumValueData(Name = "Reschedule", KeyValue = "SYST00000153")]
            RESCHEDULE = Reschedule,
        }

        public enum ResponsibilitySource
        {
            [EnumValueData(Name = "ShipStaff", KeyValue = "GLAS00000550")]
            ShipStaff = 0,
            [EnumValueData(Name = "Office", KeyValue = "GLAS00000551")]
            Office = 1,
            [EnumValueData(Name = "ThirdParty", KeyValue = "GLAS00000552")]
            ThirdParty = 2,
            /// <summary>
            /// From Rank on, the seven members carry no attribute and take 3 to 10 in declaration
            /// order, Rank 3 through VESSEL_RANKS 10, so reordering or inserting among them changes
            /// their numbers.
            /// </summary>
            Rank,
            Role,
            Ship,
            INTERNAL_ROLES,
            THIRD_PARTY_POSITIONS,
            ThirdPartyPosition,
            ThirdPartyRole,
            VESSEL_RANKS,
        }

        public enum RestrictionOperator
        {
            /// <summary>
            /// Name holds the comparison symbol and KeyValue repeats the member name, so a stored
            /// key matches the member name text, such as LessThanEqual for &lt;=; the numbers 0 to
            /// 3 come only from declaration order.
            /// </summary>
            [EnumValueData(Name = "<", KeyValue = "LessThan")]
            LessThan,
            [EnumValueData(Name = "<=", KeyValue = "LessThanEqual")]
            LessThanEqual,
            [EnumValueData(Name = ">", KeyValue = "GreaterThan")]
            GreaterThan,
            [EnumValueData(Name = ">=", KeyValue = "GreaterThanEqual")]
            GreaterThanEqual
        }

        public enum RiskFactor
        {
            /// <summary>
            /// Each key is the member's number plus one, and the Name starts with that same digit:
            /// VeryLowRisk is 0 with key 1, HighRisk is 4 with key 5. Casting the enum to int
            /// therefore gives a value one lower than the stored key.
            /// </summary>
            [EnumValueData(Name = "1. Very Low Risk", KeyValue = "1")]
            VeryLowRisk = 0,
            [EnumValueData(Name = "2. Low Risk", KeyValue = "2")]
            LowRisk,
            [EnumValueData(Name = "3. Medium Risk", KeyValue = "3")]
            MediumRisk,
            [EnumValueData(Name = "4. Significant Risk", KeyValue = "4")]
            SignificantRisk,
            [EnumValueData(Name = "5. High Risk", KeyValue = "5")]
            HighRisk,
            [EnumValueData(Name = "6. Very High Risk", KeyValue = "6")]
            VeryHighRisk
        }

        public enum RiskRatingEnum
        {
            [EnumValueData(Name = "None", KeyValue = "VGRP00000005")]
            None = 0,
            [EnumValueData(Name = "Low", KeyValue = "VGRP00000006")]
            Low = 1,
            [EnumValueData(Name = "Medium", KeyValue = "VGRP00000007")]
            Medium = 2,
            [EnumValueData(Name = "High", KeyValue = "VGRP00000008")]
            High = 3,
            /// <summary>
            /// Level_3 has no initializer, so it follows High = 3 and becomes 4; it is not equal to
            /// High and carries no Name or KeyValue.
            /// </summary>
            Level_3,
        }

        public enum RiskRatingMatrixEnum
        {
            [EnumValueData(Name = "Good", KeyValue = "VGRP00000001")]
            Good = 0,
            [EnumValueData(Name = "Medium", KeyValue = "VGRP00000002")]
            Medium = 1,
            [EnumValueData(Name = "Poor", KeyValue = "VGRP00000003")]
            Poor = 2,
            [EnumValueData(Name = "Unsatisfactory", KeyValue = "VGRP00000004")]
            Unsatisfactory = 3,
            /// <summary>
            /// ConsiderableRisk, HighRisk and ModerateRisk count on from Unsatisfactory = 3 and
            /// become 4, 5 and 6 in declaration order, with no attributes.
            /// </summary>
            ConsiderableRisk,
            HighRisk,
            ModerateRisk,
        }

        public enum ScheduleBasedOnType
        {
            /// <summary>
            /// With only 0 and 1 defined, an unset field of this type reads as CompletionDate.
            /// </summary>
            [EnumValueData(Name = "Completion Date", KeyValue = "GLAS00000009")]
            CompletionDate = 0,
            [EnumValueData(Name = "Due Date", KeyValue = "GLAS00000010")]
            DueDate = 1
        }

        public enum ScheduleJobIntervalType
        {
            /// <summary>
            /// Numbers run 0 to 6 in declaration order, but the key digits do not move in step with
            /// them through the whole list, so convert between member and key through the attribute
            /// rather than by adding an offset.
            /// </summary>
            [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
            CounterBased = 0,
            [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
            CalendarBased,
            [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
            CalendarOrSingleCounter,
            [EnumValueData(Name = "Calendar or Multiple Counters", KeyValue = "GLAS00000015")]
            CalendarOrMultipleCounters,
            [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
            MultipleCounters,
            [EnumValueData(Name = "Continuous Monitoring", KeyValue = "GLAS00000017")]
            ContinuousMonitoring,
            [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
            RunningHoursRange
        }

        public enum SeafarerAppNotificationAction
        {
            /// <summary>
            /// None of these members has an attribute, so they are used by their numbers, 0 to 5 in
            /// declaration order; inserting a member shifts every later number.
            /// </summary>
            UserTasksDetailPage = 0,
            DocumentAndCertPage,
            AcceptedNextAssignmentDetailPage,
            PortAgentDetailsPage,
            PayslipPage,
            WebContentPage
        }

        public enum SeafarerNotificationTemplateType
        {
            /// <summary>
            /// For the first eight members the key is the number plus one, so AddTask is 2 with key
            /// 3. Payslip, however, is 8 with key 13 and Gangway is 9 with key 14, so the offset
            /// rule breaks after CrewLineupDetail.
            /// </summary>
            [EnumValueData(Name = "Lineup Add Crew Attachment", KeyValue = "1")]
            LineupAddCrewAttachment = 0,
            [EnumValueData(Name = "Lineup Edit Crew Attachment", KeyValue = "2")]
            LineupEditCrewAttachment = 1,
            [EnumValueData(Name = "Add Task", KeyValue = "3")]
            AddTask = 2,
            [EnumValueData(Name = "Edit Task", KeyValue = "4")]
            EditTask = 3,
            [EnumValueData(Name = "Reassign Task", KeyValue = "5")]
            ReassignTask = 4,
            [EnumValueData(Name = "Unassign Task", KeyValue = "6")]
            UnassignTask = 5,
            [EnumValueData(Name = "Update Task", KeyValue = "7")]
            UpdateTask = 6,
            /// <summary>
            /// The member name CrewLineupDetail and its Name text differ, so a lookup by Name must
            /// use the text in the attribute.
            /// </summary>
            [EnumValueData(Name = "Crew Change date updated", KeyValue = "8")]
            CrewLineupDetail = 7,
            [EnumValueData(Name = "Payslip", KeyValue = "13")]
            Payslip = 8,
            [EnumValueData(Name = "Gangway", KeyValue = "14")]
            Gangway = 9

        }

        public enum SoftwareType
        {
            /// <summary>
            /// Antivirus is the only defined member and is 0, so the default value of this type is
            /// Antivirus.
            /// </summary>
            [EnumValueData(Name = "Antivirus", KeyValue = "Antivirus")]
            Antivirus = 0
        }

        /// <summary>
        /// Ordinal order and key order differ. All is 0 but keyed "-1", Critical is 1 and keyed
        /// "1", and NonCritical is 2 but keyed "0". Casting the enum to int never gives the stored
        /// key. All_Modes, which the criticality lists built from every value show beside All,
        /// keeps a key of its own, its number; a caller that means every criticality names All.
        /// </summary>
        public enum SpareCriticality
        {
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All = 0,
            [EnumValueData(Name = "Critical", KeyValue = "1")]
            Critical = 1,
            [EnumValueData(Name = "Non Critical", KeyValue = "0")]
            NonCritical = 2,
            [EnumValueData(Name = "All_Modes", KeyValue = "3")]
            All_Modes,
        }

        public enum StaffType
        {
            [EnumValueData(Name = "Ship Staff", KeyValue = "GLAS00000175")]
            ShipStaff = 0,
            [EnumValueData(Name = "Shore Staff", KeyValue = "GLAS00000176")]
            ShoreStaff = 1,
            [EnumValueData(Name = "Third Party", KeyValue = "GLAS00000177")]
            ThirdParty = 2,
            /// <summary>
            /// Crew, Office and Contractor set numbers 3 to 5 but carry no attribute, so only
            /// ShipStaff, ShoreStaff and ThirdParty have a Name and KeyValue.
            /// </summary>
            Crew = 3,
            Office = 4,
            Contractor = 5
        }

        public enum StakeholderStatus
        {
            /// <summary>
            /// The member is Pending while its Name reads Review Pending, so the text shown differs
            /// from the member name.
            /// </summary>
            [EnumValueData(Name = "Review Pending", KeyValue = "GLAS00000196")]
            Pending = 0,
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000197")]
            Approved = 1,
            [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000198")]
            Rejected = 2
        }

        public enum StatusCheck
        {
            /// <summary>
            /// Here the key is the member's number written as text, 0 for Active and 1 for
            /// InActive. The Name of InActive is spelled Inactive, so a case-sensitive match of the
            /// Name against the member name fails.
            /// </summary>
            [EnumValueData(Name = "Active", KeyValue = "0")]
            Active = 0,
            [EnumValueData(Name = "Inactive", KeyValue = "1")]
            InActive = 1
        }

        public enum TaskLinkType
        {
            /// <summary>
            /// With no attributes and no initializers, JSA is 0 through Permits 4; the default
            /// value is JSA, and inserting a member renumbers those after it.
            /// </summary>
            JSA,
            Requisition,
            DefectManager,
            WorkOrder,
            Permits
        }

        public enum TimesheetStatus
        {
            /// <summary>
            /// Name repeats the member name while KeyValue is a separate code; the numbers 0 to 3
            /// are explicit, so reordering lines keeps them.
            /// </summary>
            [EnumValueData(Name = "ExportPending", KeyValue = "GLAS00000031")]
            ExportPending = 0,
            [EnumValueData(Name = "Exported", KeyValue = "GLAS00000032")]
            Exported = 1,
            [EnumValueData(Name = "ReviewPending", KeyValue = "GLAS00000033")]
            ReviewPending = 2,
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000034")]
            Approved = 3
        }

        public enum TrackerStatus
        {
            /// <summary>
            /// All numbers are explicit, 0 to 7, so reordering lines leaves values unchanged.
            /// Complete (2) and Completed (6) are distinct values, and an equality check for one
            /// never matches the other.
            /// </summary>
            NotStarted = 0,
            InProgress = 1,
            Complete = 2,
            Error = 3,
            Return = 4,
            Rejected = 5,
            Completed = 6,
            Pending = 7
        }

        public enum TrainingNeedsType
        {
            /// <summary>
            /// Key is the number plus one, from Total 0 with key 1 to NonMandatory 2 with key 3.
            /// TotalMandatoryTrainingNeeds and TotalTrainingNeeds follow as 3 and 4 with no
            /// attribute, so NonMandatory's key 3 equals TotalMandatoryTrainingNeeds' number, and
            /// casting a key to the enum picks the wrong member.
            /// </summary>
            [EnumValueData(Name = "Total", KeyValue = "1")]
            Total = 0,
            [EnumValueData(Name = "Mandatory", KeyValue = "2")]
            Mandatory = 1,
            [EnumValueData(Name = "Non-Mandatory", KeyValue = "3")]
            NonMandatory = 2,
            TotalMandatoryTrainingNeeds,
            TotalTrainingNeeds,
        }

        public enum TravelTargetCostSummaryStatusType
        {
            /// <summary>
            /// Name and KeyValue both repeat the member name, so a stored key also parses back to
            /// the member with a name-based parse such as Enum.Parse, not only through the
            /// attribute.
            /// </summary>
            [EnumValueData(Name = "OnboardBelowTarget", KeyValue = "OnboardBelowTarget")]
            OnboardBelowTarget = 0,
            [EnumValueData(Name = "OnboardAboveTarget", KeyValue = "OnboardAboveTarget")]
            OnboardAboveTarget = 1,
            [EnumValueData(Name = "RelieverBelowTarget", KeyValue = "RelieverBelowTarget")]
            RelieverBelowTarget = 2,
            [EnumValueData(Name = "RelieverAboveTarget", KeyValue = "RelieverAboveTarget")]
            RelieverAboveTarget = 3
        }

        /// <summary>
        /// The 38 members run 0 to 37 in order of increasing offset, so comparing or sorting
        /// members by number orders them by offset.
        /// </summary>
        public enum UTC
        {
            /// <summary>
            /// Negative Names use the Unicode minus sign U+2212 while keys use the ASCII hyphen, so
            /// matching a Name against text written with a hyphen fails.
            /// </summary>
            [EnumValueData(Name = "UTC−12:00", KeyValue = "-12.00")]
            UTCMinus12 = 0,
            [EnumValueData(Name = "UTC−11:00", KeyValue = "-11.00")]
            UTCMinus11 = 1,
            [EnumValueData(Name = "UTC−10:00", KeyValue = "-10.00")]
            UTCMinus10 = 2,
            /// <summary>
            /// Keys write hours and minutes separated by a dot, not decimal hours: -9.30 stands for
            /// the Name UTC−09:30, nine and a half hours behind, while parsing it as a decimal
            /// gives -9.3, which is 9 hours 18 minutes.
            /// </summary>
            [EnumValueData(Name = "UTC−09:30", KeyValue = "-9.30")]
            UTCMinus09_30 = 3,
            [EnumValueData(Name = "UTC−09:00", KeyValue = "-9.00")]
            UTCMinus09 = 4,
            [EnumValueData(Name = "UTC−08:00", KeyValue = "-8.00")]
            UTCMinus08 = 5,
            [EnumValueData(Name = "UTC−07:00", KeyValue = "-7.00")]
            UTCMinus07 = 6,
            [EnumValueData(Name = "UTC−06:00", KeyValue = "-6.00")]
            UTCMinus06 = 7,
            [EnumValueData(Name = "UTC−05:00", KeyValue = "-5.00")]
            UTCMinus05 = 8,
            [EnumValueData(Name = "UTC−04:00", KeyValue = "-4.00")]
            UTCMinus04 = 9,
            [EnumValueData(Name = "UTC−03:30", KeyValue = "-3.30")]
            UTCMinus03_30 = 10,
            [EnumValueData(Name = "UTC−03:00", KeyValue = "-3.00")]
            UTCMinus03 = 11,
            [EnumValueData(Name = "UTC−02:00", KeyValue = "-2.00")]
            UTCMinus02 = 12,
            [EnumValueData(Name = "UTC−01:00", KeyValue = "-1.00")]
            UTCMinus01 = 13,
            /// <summary>
            /// UTCMinus00 is the zero offset; its Name uses the ± sign and its key is 0.00.
            /// </summary>
            [EnumValueData(Name = "UTC±00:00", KeyValue = "0.00")]
            UTCMinus00 = 14,
            [EnumValueData(Name = "UTC+01:00", KeyValue = "1.00")]
            UTCPlus01 = 15,
            [EnumValueData(Name = "UTC+02:00", KeyValue = "2.00")]
            UTCPlus02 = 16,
            [EnumValueData(Name = "UTC+03:00", KeyValue = "3.00")]
            UTCPlus03 = 17,
            [EnumValueData(Name = "UTC+03:30", KeyValue = "3.30")]
            UTCPlus03_30 = 18,
            [EnumValueData(Name = "UTC+04:00", KeyValue = "4.00")]
            UTCPlus04 = 19,
            [EnumValueData(Name = "UTC+04:30", KeyValue = "4.30")]
            UTCPlus04_30 = 20,
            [EnumValueData(Name = "UTC+05:00", KeyValue = "5.00")]
            UTCPlus05 = 21,
            [EnumValueData(Name = "UTC+05:30", KeyValue = "5.30")]
            UTCPlus05_30 = 22,
            /// <summary>
            /// Read as a decimal, key 5.45 would be 5 hours 27 minutes, but the Name gives 5 hours
            /// 45 minutes, so the part after the dot is minutes, not a fraction of an hour.
            /// </summary>
            [EnumValueData(Name = "UTC+05:45", KeyValue = "5.45")]
            UTCPlus05_45 = 23,
            [EnumValueData(Name = "UTC+06:00", KeyValue = "6.00")]
            UTCPlus06 = 24,
            [EnumValueData(Name = "UTC+06:30", KeyValue = "6.30")]
            UTCPlus06_30 = 25,
            [EnumValueData(Name = "UTC+07:00", KeyValue = "7.00")]
            UTCPlus07 = 26,
            [EnumValueData(Name = "UTC+08:00", KeyValue = "8.00")]
            UTCPlus08 = 27,
            [EnumValueData(Name = "UTC+08:45", KeyValue = "8.45")]
            UTCPlus08_45 = 28,
            [EnumValueData(Name = "UTC+09:00", KeyValue = "9.00")]
            UTCPlus09 = 29,
            [EnumValueData(Name = "UTC+09:30", KeyValue = "9.30")]
            UTCPlus09_30 = 30,
            [EnumValueData(Name = "UTC+10:00", KeyValue = "10.00")]
            UTCPlus10 = 31,
            [EnumValueData(Name = "UTC+10:30", KeyValue = "10.30")]
            UTCPlus10_30 = 32,
            [EnumValueData(Name = "UTC+11:00", KeyValue = "11.00")]
            UTCPlus11 = 33,
            [EnumValueData(Name = "UTC+12:00", KeyValue = "12.00")]
            UTCPlus12 = 34,
            [EnumValueData(Name = "UTC+12:45", KeyValue = "12.45")]
            UTCPlus12_45 = 35,
            [EnumValueData(Name = "UTC+13:00", KeyValue = "13.00")]
            UTCPlus13 = 36,
            [EnumValueData(Name = "UTC+14:00", KeyValue = "14.00")]
            UTCPlus14 = 37
        }

        public enum UserRoleDetailReportEnum
        {
            /// <summary>
            /// Office and Role have keys equal to their numbers as text; OfficeWise and RoleWise
            /// follow as 2 and 3 without attributes.
            /// </summary>
            [EnumValueData(Name = "Office", KeyValue = "0")]
            Office = 0,
            [EnumValueData(Name = "Role", KeyValue = "1")]
            Role = 1,

            OfficeWise,

            RoleWise
        }

        public enum UserTaskDataType
        {
            /// <summary>
            /// Each key is ten times the member number: Appointment is 3 with key 30, and
            /// AcceptOrReject is 6 with key 60. A cast to int gives the number, not the key, and
            /// the value 30 cast back to this enum is not a defined member.
            /// </summary>
            [EnumValueData(Name = "System", KeyValue = "0")]
            System = 0,
            [EnumValueData(Name = "Information", KeyValue = "10")]
            Information = 1,
            [EnumValueData(Name = "Contact Details", KeyValue = "20")]
            ContactDetails = 2,
            [EnumValueData(Name = "Appointment", KeyValue = "30")]
            Appointment = 3,
            [EnumValueData(Name = "Document", KeyValue = "40")]
            Document = 4,
            [EnumValueData(Name = "Hellos Sign Contract", KeyValue = "50")]
            HellosSignContract = 5,
            [EnumValueData(Name = "Accept / Reject", KeyValue = "60")]
            AcceptOrReject = 6
        }

        public enum VChatChannelEventType
        {
            /// <summary>
            /// Keys follow no single pattern: some match the member name, ChannelCreate uses
            /// Channel_Create, SendUnreadCount uses SENDUNREADCOUNT and EditChatSubject uses
            /// CHANNEL_TITLE_UPDATED. A key therefore cannot be built from the member name and has
            /// to be read from the attribute exactly as written.
            /// </summary>
            [EnumValueData(Name = "ChannelChatEvent", KeyValue = "ChannelChatEvent")]
            ChannelChatEvent = 0,
            [EnumValueData(Name = "ChannelCreate", KeyValue = "Channel_Create")]
            ChannelCreate = 1,
            [EnumValueData(Name = "ChannelCancel", KeyValue = "Channel_Cancel")]
            ChannelCancel = 2,
            [EnumValueData(Name = "CreateNewConversation", KeyValue = "CreateNewConversation")]
            CreateNewConversation = 3,
            [EnumValueData(Name = "URL", KeyValue = "URL")]
            URL = 4,
            [EnumValueData(Name = "EXPAND_VCHAT_CONVERSATION", KeyValue = "EXPAND_VCHAT_CONVERSATION")]
            ExpandChatConversation = 5,
            [EnumValueData(Name = "CHANNEL_TITLE_UPDATED", KeyValue = "CHANNEL_TITLE_UPDATED")]
            EditChatSubject = 6,
            [EnumValueData(Name = "SendUnreadCount", KeyValue = "SENDUNREADCOUNT")]
            SendUnreadCount = 7,
            [EnumValueData(Name = "ChannelUnreadStatus", KeyValue = "CHANNEL_UNREAD_STATUS")]
            ChannelUnreadStatus = 8,
            [EnumValueData(Name = "ChannelLatestMessage", KeyValue = "CHANNEL_LATEST_MESSAGE")]
            ChannelLatestMessage = 9
        }

        public enum VESOFFICETYPE
        {
            /// <summary>
            /// The key digits are the number plus one throughout, but the same strings are keys in
            /// other enums here, such as GLAS00000009 for both CrewSupplyOffice and
            /// ScheduleBasedOnType.CompletionDate, so a key is resolved only against this type.
            /// </summary>
            [EnumValueData(Name = "Purchasing Office", KeyValue = "GLAS00000001")]
            PurchasingOffice = 0,
            [EnumValueData(Name = "DOC Holding Office", KeyValue = "GLAS00000002")]
            DOCHoldingOffice = 1,
            [EnumValueData(Name = "Responsible Office", KeyValue = "GLAS00000003")]
            ResponsibleOffice = 2,
            [EnumValueData(Name = "Accounting Office", KeyValue = "GLAS00000004")]
            AccountingOffice = 3,
            [EnumValueData(Name = "Technical Office", KeyValue = "GLAS00000005")]
            TechnicalOffice = 4,
            [EnumValueData(Name = "Crew Planning Office", KeyValue = "GLAS00000006")]
            CrewPlanningOffice = 5,
            [EnumValueData(Name = "Operations Office", KeyValue = "GLAS00000007")]
            OperationsOffice = 6,
            [EnumValueData(Name = "Post Fixtures", KeyValue = "GLAS00000008")]
            PostFixtures = 7,
            [EnumValueData(Name = "Crew Supply Office", KeyValue = "GLAS00000009")]
            CrewSupplyOffice = 8,
            [EnumValueData(Name = "Reporting Office", KeyValue = "GLAS00000010")]
            ReportingOffice = 9,
            [EnumValueData(Name = "Catering Office", KeyValue = "GLAS00000011")]
            CateringOffice = 10
        }

        public enum VOIRatings
        {
            [EnumValueData(Name = "VOI 1", KeyValue = "D90200000001")]
            VOI1 = 0,
            [EnumValueData(Name = "VOI 2", KeyValue = "D90200000002")]
            VOI2 = 1,
            [EnumValueData(Name = "VOI 3", KeyValue = "D90200000003")]
            VOI3 = 2,
            [EnumValueData(Name = "VOI 4", KeyValue = "D90200000004")]
            VOI4 = 3,
            [EnumValueData(Name = "VOI 5", KeyValue = "D90200000005")]
            VOI5 = 4,
            /// <summary>
            /// A, B and C take 5, 6 and 7 after VOI5 = 4 and carry no attribute, so only VOI1 to
            /// VOI5 have a Name and KeyValue.
            /// </summary>
            A,
            B,
            C,
        }

        public enum VOISource
        {
            [EnumValueData(Name = "Defect Manager", KeyValue = "GLAS00000287")]
            DefectManager = 0,
            /// <summary>
            /// Defect and DefectManagerActionReport become 1 and 2 after DefectManager = 0, with no
            /// attribute.
            /// </summary>
            Defect,
            DefectManagerActionReport,
        }

        public enum VOIStatus
        {
            /// <summary>
            /// Open is 0, so an unset VOIStatus reads as Open.
            /// </summary>
            [EnumValueData(Name = "Open", KeyValue = "GLAS00000285")]
            Open = 0,
            [EnumValueData(Name = "Closed", KeyValue = "GLAS00000286")]
            Closed = 1
        }

        public enum VesSpecificAttributeType
        {
            /// <summary>
            /// Keys mix two prefixes, so they are matched as whole strings, and no key can be
            /// derived from a member's number.
            /// </summary>
            [EnumValueData(Name = "Ignore Crew Certificate For Control of Work", KeyValue = "GLAS00000586")]
            IgnoreCrewCertificateForControlofWork = 0,
            [EnumValueData(Name = "Spare Bulk Import Validation Batch Size", KeyValue = "GLAS00000594")]
            SpareBulkImportValidationBatchSize = 1,
            [EnumValueData(Name = "PMS Library Spare Bulk Import Validation Batch Size", KeyValue = "GLAS00000595")]
            PMSLibrarySpareBulkImportValidationBatchSize = 2,
            [EnumValueData(Name = "Crew Certificate Required For Control Of Work", KeyValue = "MRAA00000038")]
            CrewCertificateRequiredForControlOfWork = 3,
            [EnumValueData(Name = "Mandatory Task completion to close JSA", KeyValue = "MRAA00000183")]
            MandatoryTaskCompletionToCloseJSA = 4,
            [EnumValueData(Name = "Component Code Editable", KeyValue = "MRAA00000194")]
            ComponentCodeEditable = 5,
            /// <summary>
            /// JSATaskBreakdownMandatory and VesselSpecificAttribute follow as 6 and 7 with no
            /// attribute.
            /// </summary>
            JSATaskBreakdownMandatory,
            VesselSpecificAttribute,
        }

        public enum VesVisitAuditEventType
        {
            /// <summary>
            /// Keys reuse strings that VESOFFICETYPE also uses, so InspectionAdded and
            /// DOCHoldingOffice are both GLAS00000002, and stored keys resolve only against this
            /// type.
            /// </summary>
            [EnumValueData(Name = "Inspection Added", KeyValue = "GLAS00000002")]
            InspectionAdded = 0,
            [EnumValueData(Name = "Inspection Updated", KeyValue = "GLAS00000003")]
            InspectionUpdated = 1,
            [EnumValueData(Name = "Finding Added", KeyValue = "GLAS00000004")]
            FindingAdded = 2,
            [EnumValueData(Name = "Finding Updated", KeyValue = "GLAS00000005")]
            FindingUpdated = 3,
            /// <summary>
            /// Unlike the Inspection, Finding and Screening pairs, Updated comes before Added here:
            /// ActionUpdated is 4 with key GLAS00000006, and ActionAdded is 5 with key
            /// GLAS00000007.
            /// </summary>
            [EnumValueData(Name = "Action Updated", KeyValue = "GLAS00000006")]
            ActionUpdated = 4,
            [EnumValueData(Name = "Action Added", KeyValue = "GLAS00000007")]
            ActionAdded = 5,
            [EnumValueData(Name = "Screening Added", KeyValue = "GLAS00000008")]
            ScreeningAdded = 6,
            [EnumValueData(Name = "Screening Updated", KeyValue = "GLAS00000009")]
            ScreeningUpdated = 7,
            /// <summary>
            /// Up to ScreeningUpdated, the key digits are the number plus two. From here the gap
            /// grows to three, with InspectionReportStatusUpdated at 8 keyed GLAS00000011, and to
            /// five at FindingCausationUpdated, 14 keyed GLAS00000019, so no single offset links
            /// number and key.
            /// </summary>
            [EnumValueData(Name = "Inspection Report Status Updated", KeyValue = "GLAS00000011")]
            InspectionReportStatusUpdated = 8,
            [EnumValueData(Name = "Details Copied", KeyValue = "GLAS00000012")]
            DetailsCopied = 9,
            [EnumValueData(Name = "Linked Orders", KeyValue = "GLAS00000013")]
            LinkedOrders = 10,
            [EnumValueData(Name = "Unlinked Orders", KeyValue = "GLAS00000014")]
            UnlinkedOrders = 11,
            [EnumValueData(Name = "Linked Defects", KeyValue = "GLAS00000015")]
            LinkedDefects = 12,
            [EnumValueData(Name = "Unlinked Defects", KeyValue = "GLAS00000016")]
            UnlinkedDefects = 13,
            [EnumValueData(Name = "Finding Causation Updated", KeyValue = "GLAS00000019")]
            FindingCausationUpdated= 14,
            [EnumValueData(Name = "Detention Details Updated", KeyValue = "GLAS00000020")]
            DetentionDetailsUpdated = 15,
            /// <summary>
            /// InspectionDetentionDetailsUpdated has no initializer, so it becomes 16 after
            /// DetentionDetailsUpdated = 15 and carries no attribute.
            /// </summary>
            InspectionDetentionDetailsUpdated,
        }

    }
}
