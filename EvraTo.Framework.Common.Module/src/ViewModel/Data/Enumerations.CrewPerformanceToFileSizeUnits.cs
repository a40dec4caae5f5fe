/*
 * Declares part of the static partial class Enumerations as a set of nested enums, many of whose
 * members carry an EnumValueData attribute pairing a display Name with a KeyValue string. The
 * KeyValue takes several forms: a coded identifier, a short letter, a number written as text, or
 * the member's own name. It is independent of the numeric enum value, so casting a member to int
 * does not give its key. Members without the attribute carry no Name or KeyValue. Several enums
 * mix attributed and plain members, restart numbering with explicit values, or declare aliases
 * that share one value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Members 0 to 8 carry a display Name and a coded KeyValue. The key order does not follow
        /// the value order: IssueAuthority (1) holds a lower key than PerformingAuthority (0).
        /// Sorting by key and sorting by value therefore give different orders.
        /// </summary>
        public enum CrewPerformanceAuthority
        {
            [EnumValueData(Name = "Performing Authority", KeyValue = "SYST00000328")]
            PerformingAuthority = 0,
            [EnumValueData(Name = "Issue Authority", KeyValue = "SYST00000327")]
            IssueAuthority = 1,
            [EnumValueData(Name = "Isolation Authority", KeyValue = "SYST00000375")]
            IsolationAuthority = 2,
            [EnumValueData(Name = "Gas Authority", KeyValue = "SYST00000330")]
            GasAuthority = 3,
            [EnumValueData(Name = "Firework Authority", KeyValue = "SYST00000331")]
            FireworkAuthority = 4,
            [EnumValueData(Name = "Hydraulic System Approval Authority", KeyValue = "SYST00000340")]
            HydraulicSystemApprovalAuthority = 5,
            [EnumValueData(Name = "Area Authority", KeyValue = "SYST00000329")]
            AreaAuthority = 6,
            [EnumValueData(Name = "Duty Officer", KeyValue = "SYST00000376")]
            DutyOfficer = 7,
            [EnumValueData(Name = "Office", KeyValue = "SYST00000491")]
            Office = 8,

            /// <summary>
            /// From here on members have no EnumValueData and so no Name or KeyValue. They count on
            /// implicitly from Office = 8, giving Approval = 9 through
            /// ApproverAuthorityByAreaAuthority = 19.
            /// </summary>
            Approval,
            Checking,
            Verification,
            NCApproval,
            CE,
            Master,
            PermitAuthority,
            WorkRequestor,
            WorkPlanningOfficeApproval,
            Approve,
            ApproverAuthorityByAreaAuthority
        }
        /// <summary>
        /// Here the KeyValue is the numeric value written as text, for example Reliever = 1 with
        /// key "1". The next two enums follow the same pattern.
        /// </summary>
        public enum CrewPlanningManagerReports
        {
            [EnumValueData(Name = "Unplanned Available Seafarer", KeyValue = "0")]
            UnplannedAvailableSeafarer = 0,
            [EnumValueData(Name = "Reliever", KeyValue = "1")]
            Reliever = 1,
        }
        public enum CrewPlanningReleaseSubStatus
        {
            [EnumValueData(Name = "Medical", KeyValue = "0")]
            Medical = 0,
            [EnumValueData(Name = "Visa", KeyValue = "1")]
            Visa = 1,
            [EnumValueData(Name = "Quit", KeyValue = "2")]
            Quit = 2,
        }

        public enum CrewRejectionReason
        {
            [EnumValueData(Name = "Wrong Document", KeyValue = "0")]
            WrongDocument = 0,
            [EnumValueData(Name = "Image Unclear", KeyValue = "1")]
            ImageUnclear = 1,
            [EnumValueData(Name = "Others", KeyValue = "2")]
            Others = 2,
        }

        /// <summary>
        /// No explicit values, so Onsigner = 0 and Offsinger = 1. The KeyValue is a word rather
        /// than a number, so storing the key and storing the number give different data.
        /// </summary>
        public enum CrewType
        {
            [EnumValueData(Name = "Onsigner", KeyValue = "Onsigner")]
            Onsigner,


            /// <summary>
            /// The KeyValue is spelled "Offsigner" while the member name is "Offsinger". Text
            /// compared against the key must use the first spelling, and Enum.Parse on the member
            /// name needs the second.
            /// </summary>
            [EnumValueData(Name = "Offsinger", KeyValue = "Offsigner")]
            Offsinger,

        }

        /// <summary>
        /// Numeric values and keys disagree here: All = 0 with key "-1", Yes = 1 with key "1", No =
        /// 2 with key "0". Casting All or No to int does not yield its key.
        /// </summary>
        public enum Criticality
        {
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            [EnumValueData(Name = "No", KeyValue = "0")]
            No,
            /// <summary>
            /// Critical = 3 and None = 4 follow implicitly and carry no Name or KeyValue. Only All,
            /// Yes and No have attribute data.
            /// </summary>
            Critical,
            None,
        }

        /// <summary>
        /// Values run 0 to 3 with single-letter keys. For example, ExternalClient is 3 with key
        /// "C", so the letter and the number are two separate encodings of one member.
        /// </summary>
        public enum CustomerTypes
        {
            [EnumValueData(Name = "Vessel", KeyValue = "V")]
            Vessel = 0,
            [EnumValueData(Name = "Entity Company", KeyValue = "E")]
            EntityCompany = 1,
            [EnumValueData(Name = "Leisure Vessel", KeyValue = "L")]
            LeisureVessel = 2,
            [EnumValueData(Name = "External Client", KeyValue = "C")]
            ExternalClient = 3
        }

        public enum CylinderOilFeedRateAttribute
        {
            [EnumValueData(Name = "Min Cylinder Oil Feed Rate", KeyValue = "GLAS00001073")]
            MinCylinderOilFeedRate = 0,
            [EnumValueData(Name = "Max Cylinder Oil Feed Rate", KeyValue = "GLAS00001074")]
            MaxCylinderOilFeedRate = 1
        }
        /// <summary>
        /// Members 0 to 9 carry attributes. For the CLMDC entries, Name and KeyValue both repeat
        /// the member name, while the DEF entries pair a short code key with worded display text.
        /// </summary>
        public enum DefectCausationLookup : int
        {
            [EnumValueData(Name = "Substandard Acts", KeyValue = "DEFACT")]
            DEFACT = 0,
            [EnumValueData(Name = "Substandard Conditions", KeyValue = "DEFCON")]
            DEFCON = 1,
            [EnumValueData(Name = "Human Factors", KeyValue = "DEFHUM")]
            DEFHUM = 2,
            [EnumValueData(Name = "Job Factors", KeyValue = "DEFJOB")]
            DEFJOB = 3,
            [EnumValueData(Name = "Management Failure", KeyValue = "DEFMAN")]
            DEFMAN = 4,
            [EnumValueData(Name = "CLMDC_001", KeyValue = "CLMDC_001")]
            CLMDC_001 = 5,
            [EnumValueData(Name = "CLMDC_002", KeyValue = "CLMDC_002")]
            CLMDC_002 = 6,
            [EnumValueData(Name = "CLMDC_003", KeyValue = "CLMDC_003")]
            CLMDC_003 = 7,
            [EnumValueData(Name = "CLMDC_004", KeyValue = "CLMDC_004")]
            CLMDC_004 = 8,
            [EnumValueData(Name = "CLMDC_005", KeyValue = "CLMDC_005")]
            CLMDC_005 = 9,
            /// <summary>
            /// These unattributed members continue from CLMDC_005 = 9, so DEFCDIRLOC = 10 up to
            /// Vessel = 21. Office and Vessel here are separate from same-named members of other
            /// enums in this class, because each enum scopes its own member names.
            /// </summary>
            DEFCDIRLOC,
            DEFCDIRUNTSAFE,
            MIPL,
            MMCI,
            SAPR,
            SATC,
            SOFV,
            Immediate,
            Contributing,
            ICompany,
            Office,
            Vessel,
        }

        /// <summary>
        /// Each KeyValue here equals the name of some member, so a key maps back to a member by
        /// name; OverDue's key names Overdue. Display Names repeat across members: "Overdue" marks
        /// Overdue, DaughterOverdueDefect and OverDue, and "Due in 30 Days" marks DueIn30Days and
        /// DaughterDueIn30Days. A Name alone therefore does not pick out one member.
        /// </summary>
        public enum DefectManagerType : int
        {
            [EnumValueData(Name = "Due", KeyValue = "Due")]
            Due = 0,
            [EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
            Overdue = 1,
            [EnumValueData(Name = "Open Defects With Outstanding Orders", KeyValue = "Order")]
            Order = 2,
            [EnumValueData(Name = "Off Hire Required", KeyValue = "OffHireRequired")]
            OffHireRequired = 3,
            [EnumValueData(Name = "Open Defect", KeyValue = "OpenDefect")]
            OpenDefect = 4,
            [EnumValueData(Name = "Closed Defect", KeyValue = "ClosedDefect")]
            ClosedDefect = 5,
            [EnumValueData(Name = "Pending Reschedule", KeyValue = "DefectRescheduled")]
            DefectRescheduled = 6,
            [EnumValueData(Name = "Category Type", KeyValue = "CategoryType")]
            CategoryType = 7,
            [EnumValueData(Name = "System Area Type", KeyValue = "SystemAreaType")]
            SystemAreaType = 8,
            [EnumValueData(Name = "Planned For Type", KeyValue = "PlannedForType")]
            PlannedForType = 9,
            [EnumValueData(Name = "Awaiting COC Approval", KeyValue = "PendingCoc")]
            PendingCoc = 10,
            [EnumValueData(Name = "Approved COC", KeyValue = "ApprovedCoc")]
            ApprovedCoc = 11,
            [EnumValueData(Name = "Approved COC due in 7 Days", KeyValue = "ApprovedCocInDueDays")]
            ApprovedCocInDueDays = 12,
            [EnumValueData(Name = "New", KeyValue = "New")]
            New = 13,
            [EnumValueData(Name = "Due in 7 Days", KeyValue = "DueIn7Days")]
            DueIn7Days = 14,
            [EnumValueData(Name = "Due in 30 Days", KeyValue = "DueIn30Days")]
            DueIn30Days = 15,
            [EnumValueData(Name = "Due in 60 Days", KeyValue = "DueIn60Days")]
            DueIn60Days = 16,
            [EnumValueData(Name = "Due in 90 Days", KeyValue = "DueIn90Days")]
            DueIn90Days = 17,
            [EnumValueData(Name = "VOI Types", KeyValue = "VOITypes")]
            VOITypes = 18,
            [EnumValueData(Name = "Open", KeyValue = "DaughterOpenDefect")]
            DaughterOpenDefect = 19,
            [EnumValueData(Name = "Overdue", KeyValue = "DaughterOverdueDefect")]
            DaughterOverdueDefect = 20,
            [EnumValueData(Name = "Due in 30 Days", KeyValue = "DaughterDueIn30Days")]
            DaughterDueIn30Days = 21,
            [EnumValueData(Name = "Critical", KeyValue = "DaughterCriticalDefect")]
            DaughterCriticalDefect = 22,
            /// <summary>
            /// These unattributed members count on from DaughterCriticalDefect = 22, so AwaitingCOC
            /// = 23 through OptionDefectVOI = 44.
            /// </summary>
            AwaitingCOC,
            AwaitingClosure,
            AwaitingFlag,
            Critical,
            DaughterCraftDefectCriticalDefects,
            DaughterCraftDefectDueIn30DaysDefects,
            DaughterCraftDefectOpenDefects,
            DaughterCraftDefectOverDueDefects,
            DefectList_Due,
            DefectList_OverDue,
            DueInThirtyDays,
            FleetDefect_COC_ApprovedCount,
            Open,
            OpenWorkOrders,
            OptionAllDefect,
            OptionDefectCategory,
            OptionDefectSiteType,
            OptionDefectStatusOpen,
            OptionDefectStatusOverdue,
            OptionDefectStatusWithin7Days,
            OptionDefectSystemArea,
            OptionDefectVOI,
            /// <summary>
            /// OverDue is an alias: it takes Overdue's value 1 and repeats its attribute. Because
            /// two names share 1, Enum.ToString or Enum.GetName on that value may return either
            /// name.
            /// </summary>
            [EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
            OverDue = Overdue,
            /// <summary>
            /// The explicit 46 restarts numbering after the alias. Without it, PendingReschedule
            /// and the members after it would count on from 1, taking 2, 3 and so on, and would
            /// collide with Order, OffHireRequired and the rest. Value 45 is left unused, and the
            /// following members run from PlannedAtPort = 47 to VesselDefect_COC_OpenCount = 58.
            /// </summary>
            PendingReschedule = 46,
            PlannedAtPort,
            PlannedAtPortApproved,
            PlannedAtSea,
            PlannedAtSeaApproved,
            PlannedForDrydock,
            PlannedForDrydockApproved,
            PlannedForLayover,
            PlannedForLayoverApproved,
            RescheduleWorkOrders,
            VOIRating,
            VesselDefect_COC_ApprovedCount,
            VesselDefect_COC_OpenCount,
        }

        /// <summary>
        /// Attributed members take 0 to 10. Each KeyValue equals its member name, while the display
        /// Name is worded separately; for example, CocPending shows "Awaiting COC Approval".
        /// </summary>
        public enum DefectStatistics : int
        {
            [EnumValueData(Name = "Gurantee Claim", KeyValue = "GuranteeClaim")]
            GuranteeClaim = 0,
            [EnumValueData(Name = "Damage Form", KeyValue = "DamageForm")]
            DamageForm = 1,
            [EnumValueData(Name = "Layover", KeyValue = "Layover")]
            Layover = 2,
            [EnumValueData(Name = "Drydock", KeyValue = "Drydock")]
            Drydock = 3,
            [EnumValueData(Name = "Awaiting COC Approval", KeyValue = "CocPending")]
            CocPending = 4,
            [EnumValueData(Name = "Approved COC", KeyValue = "CocApproved")]
            CocApproved = 5,
            [EnumValueData(Name = "Awaiting Closure", KeyValue = "AwaitingClosure")]
            AwaitingClosure = 6,
            [EnumValueData(Name = "Pending Reschedule", KeyValue = "PendingReschedule")]
            PendingReschedule = 7,
            [EnumValueData(Name = "Reopened", KeyValue = "Reopened")]
            Reopened = 8,
            [EnumValueData(Name = "Awaiting Flag", KeyValue = "FlagPending")]
            FlagPending = 9,
            [EnumValueData(Name = "Flag Dispensation Issued", KeyValue = "FlagApproved")]
            FlagApproved = 10,
            /// <summary>
            /// AddedInDamageForm through CompletedTotal count on from FlagApproved = 10, taking 11
            /// to 14.
            /// </summary>
            AddedInDamageForm,
            ApprovedJobs,
            ApprovedTotal,
            CompletedTotal,
            /// <summary>
            /// GaurenteeClaim is an alias of GuranteeClaim with value 0 and the same attribute.
            /// Parsing either spelling gives 0, and converting 0 back to a name may yield either
            /// one.
            /// </summary>
            [EnumValueData(Name = "Gurantee Claim", KeyValue = "GuranteeClaim")]
            GaurenteeClaim = GuranteeClaim,
            /// <summary>
            /// The explicit 16 restarts numbering after the alias. Without it, OpenJobs would
            /// become 1 and equal DamageForm, and OpenTotal onward would collide with Layover and
            /// the following members. Value 15 is unused, and OpenTotal to VesselTotal take 17 to
            /// 20.
            /// </summary>
            OpenJobs = 16,
            OpenTotal,
            RejectedCoc,
            TotalOffHire,
            VesselTotal,
        }
        /// <summary>
        /// The first four members carry short uppercase code keys. Operations through IT have no
        /// attribute and take 4 to 8, counting on from Crew = 3.
        /// </summary>
        public enum Department
        {
            [EnumValueData(Name = "Technical", KeyValue = "TECH")]
            Technical = 0,

            [EnumValueData(Name = "Office", KeyValue = "OFFICE")]
            Office = 1,

            [EnumValueData(Name = "Purchasing", KeyValue = "PRCH")]
            Purchasing = 2,

            [EnumValueData(Name = "Crew", KeyValue = "CREW")]
            Crew = 3,

            Operations,

            Nautical,

            CrewingManager,

            OperationsManager,

            IT
        }

        /// <summary>
        /// This and the next three enums give explicit values starting at 0 and pair them with
        /// coded keys. The value order and the key order are set separately.
        /// </summary>
        public enum DigitalNoonActivityVerificationStatus : int
        {
            [EnumValueData(Name = "Signed off", KeyValue = "GLAS00000419")]
            SignedOff = 0,
            [EnumValueData(Name = "Awaiting additional information from Monitoring Team", KeyValue = "GLAS00000420")]
            AwaitingAdditionalInformationFromMonitoringTeam = 1,
            [EnumValueData(Name = "Awaiting sign off from Fleet Cell", KeyValue = "GLAS00000421")]
            AwaitingSignOffFromFleetCell = 2
        }

        public enum DigitalNoonEventVerificationStatus : int
        {
            [EnumValueData(Name = "Pending office approval", KeyValue = "GLAS00000347")]
            PendingOfficeApproval = 0,
            [EnumValueData(Name = "Office acknowledged", KeyValue = "GLAS00000348")]
            OfficeAcknowledged = 1,
            [EnumValueData(Name = "Additional Information Required", KeyValue = "GLAS00000395")]
            AdditionalInformationRequired = 2,
            [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000418")]
            InProgress = 3
        }

        /// <summary>
        /// The key order differs from the value order: Distance = 3 holds a lower key than Position
        /// = 0 and MainEngineConsumption = 1.
        /// </summary>
        public enum DigitalNoonVerificationAttribute : int
        {
            [EnumValueData(Name = "Position", KeyValue = "GLAS00000369")]
            Position = 0,
            [EnumValueData(Name = "Main Engine Consumption", KeyValue = "GLAS00000361")]
            MainEngineConsumption = 1,
            [EnumValueData(Name = "Speed", KeyValue = "GLAS00000362")]
            Speed = 2,
            [EnumValueData(Name = "Distance", KeyValue = "GLAS00000360")]
            Distance = 3,
            [EnumValueData(Name = "Generator Consumption", KeyValue = "GLAS00000396")]
            GeneratorConsumption = 4,
            [EnumValueData(Name = "Boiler Consumption", KeyValue = "GLAS00000397")]
            BoilerConsumption = 5,
            [EnumValueData(Name = "Inert Gas Plant Consumption", KeyValue = "GLAS00000398")]
            InertGasPlantConsumption = 6
        }

        public enum DigitalNoonVerificationResponse : int
        {
            [EnumValueData(Name = "Within Range", KeyValue = "GLAS00000366")]
            WithinRange = 0,
            [EnumValueData(Name = "Outside Range", KeyValue = "GLAS00000367")]
            OutsideRange = 1,
            [EnumValueData(Name = "Est. details not available", KeyValue = "GLAS00000406")]
            EstDetailsNotAvailable = 2
        }

        /// <summary>
        /// Name repeats the member name here rather than spaced text. Three keys are also used by
        /// members of other enums in this class. GLAS00000418 also marks
        /// DigitalNoonEventVerificationStatus.InProgress. GLAS00000420 and GLAS00000421 also mark
        /// members of DigitalNoonActivityVerificationStatus. A key is only distinct within one
        /// enum, so a lookup by key has to know which enum it searches.
        /// </summary>
        public enum DigitalVerificationAttributes : int
        {
            [EnumValueData(Name = "VoyageDigitalVerificationStartDate", KeyValue = "GLAS00000390")]
            VoyageDigitalVerificationStartDate = 0,

            [EnumValueData(Name = "VoyageNoOfEventsWithoutVerification", KeyValue = "GLAS00000415")]
            VoyageNoOfEventsWithoutVerification = 1,

            [EnumValueData(Name = "VoyageEnableFuelConsumptionVerification", KeyValue = "GLAS00000418")]
            VoyageEnableFuelConsumptionVerification = 2,

            [EnumValueData(Name = "VoyageEnableAdditionalEventsForVerification", KeyValue = "GLAS00000421")]
            VoyageEnableAdditionalEventsForVerification = 3,

            [EnumValueData(Name = "VoyageDigitalVerificationIntegrationVesselMappingLloyrd", KeyValue = "GLAS00000420")]
            VoyageDigitalVerificationIntegrationVesselMappingLloyrd = 4
        }
        public enum DocumentManagerFileCriticality : int
        {
            [EnumValueData(Name = "Low", KeyValue = "GLAS00000534")]
            Low = 0,
            [EnumValueData(Name = "Medium", KeyValue = "GLAS00000535")]
            Medium = 1,
            [EnumValueData(Name = "High", KeyValue = "GLAS00000536")]
            High = 2
        }

        /// <summary>
        /// The KeyValue adds a leading underscore to the Name; for example,
        /// "_EntityPOInvoiceMergedDoc.pdf" versus "EntityPOInvoiceMergedDoc.pdf". The two strings
        /// are not interchangeable.
        /// </summary>
        public enum DocumentMergeSuffixCategory
        {
            [EnumValueData(Name = "EntityPOInvoiceMergedDoc.pdf", KeyValue = "_EntityPOInvoiceMergedDoc.pdf")]
            EntityPOInvoiceMergedDoc,
            [EnumValueData(Name = "EntityComparatorMergedDoc.pdf", KeyValue = "_EntityComparatorMergedDoc.pdf")]
            EntityComparatorMergedDoc,
            /// <summary>
            /// InvoiceNo = 2 and Default = 3 have no attribute and so no Name or KeyValue.
            /// </summary>
            InvoiceNo,
            Default
        }

        /// <summary>
        /// The view a drill and campaign statistics row is shown in, as the int ViewType it
        /// carries; the numbers match DrillCampaignTableViewType (Details, ItemList, Vessel).
        /// </summary>
        public enum DrillCampaignLandingViewType
        {
            Vessel = 0,
            Port = 1,
            VesselDetail = 2
        }

        /// <summary>
        /// Implicit values run 0 to 6 in declared order. The last four reuse the key strings
        /// DueIn7Days to DueIn90Days that DefectManagerType also uses, so those strings alone do
        /// not identify the enum.
        /// </summary>
        public enum DrillAndCampaignLandingType
        {
            [EnumValueData(Name = "NotPlannedType", KeyValue = "NotPlannedType")]
            NotPlannedType,

            [EnumValueData(Name = "DueType", KeyValue = "DueType")]
            DueType,

            [EnumValueData(Name = "OverdueType", KeyValue = "OverdueType")]
            OverdueType,

            [EnumValueData(Name = "Due in 7 Days", KeyValue = "DueIn7Days")]
            DueIn7Days,

            [EnumValueData(Name = "Due in 30 Days", KeyValue = "DueIn30Days")]
            DueIn30Days,

            [EnumValueData(Name = "Due in 60 Days", KeyValue = "DueIn60Days")]
            DueIn60Days,

            [EnumValueData(Name = "Due in 90 Days", KeyValue = "DueIn90Days")]
            DueIn90Days
        }
        /// <summary>
        /// Implicit values give Email = 0 and Domain = 1, each paired with its own coded key.
        /// </summary>
        public enum EmailType
        {
            [EnumValueData(Name = "Email", KeyValue = "GLAS00000046")]
            Email,

            [EnumValueData(Name = "Domain", KeyValue = "GLAS00000047")]
            Domain
        }

        /// <summary>
        /// Keys are single characters. ThirdPartyAgent has value 2 but key "3", so a key is not the
        /// value written as text.
        /// </summary>
        public enum EmploymentIcons
        {
            [EnumValueData(Name = "Owner", KeyValue = "O")]
            Owner = 0,
            [EnumValueData(Name = "Direct Employment", KeyValue = "D")]
            DirectEmployment = 1,
            [EnumValueData(Name = "Third Party Agent", KeyValue = "3")]
            ThirdPartyAgent = 2,
            [EnumValueData(Name = "Portage", KeyValue = "P")]
            Portage = 3,
            /// <summary>
            /// HomePort, SignOn and Wages have no attribute and take 4 to 6, counting on from
            /// Portage = 3.
            /// </summary>
            HomePort,
            SignOn,
            Wages,
        }
        /// <summary>
        /// The only member has value 0 but key "1". A default-initialised EmploymentLeaveType is
        /// therefore InActive.
        /// </summary>
        public enum EmploymentLeaveType
        {
            [EnumValueData(Name = "In-Active", KeyValue = "1")]
            InActive = 0,
        }

        /// <summary>
        /// Each KeyValue equals its member name, and values run 0 to 2.
        /// </summary>
        public enum EngineLogbookDashboardType : int
        {
            [EnumValueData(Name = "Last Approved Date", KeyValue = "LastApprovedDate")]
            LastApprovedDate = 0,
            [EnumValueData(Name = "Last Submitted Date", KeyValue = "LastSubmittedDate")]
            LastSubmittedDate = 1,
            [EnumValueData(Name = "Active Logbook Date", KeyValue = "ActiveLogbookDate")]
            ActiveLogbookDate = 2
        }

        /// <summary>
        /// No explicit values, so Active = 0, Deactive = 1 and Completed = 2.
        /// </summary>
        public enum EntityProjectStatus
        {
            [EnumValueData(Name = "Active", KeyValue = "GLAS00000060")]
            Active,

            [EnumValueData(Name = "Deactive", KeyValue = "GLAS00000061")]
            Deactive,

            [EnumValueData(Name = "Completed", KeyValue = "GLAS00000062")]
            Completed
        }

        public enum EntitySalesOrderDocCategory : int
        {
            [EnumValueData(Name = "General Documentation", KeyValue = "GLAS00000005")]
            GeneralDocumentation = 0,
            [EnumValueData(Name = "Sales Order", KeyValue = "GLAS00000134")]
            SalesOrder = 1,
            [EnumValueData(Name = "Customer Confirmation", KeyValue = "GLAS00000135")]
            CustomerConfirmation = 2,
            [EnumValueData(Name = "Delivery Information", KeyValue = "GLAS00000136")]
            DeliveryInformation = 3,
            [EnumValueData(Name = "Customer PO", KeyValue = "GLAS00000138")]
            CustomerPO = 4,
            /// <summary>
            /// ConfMessages has no attribute and takes 5, counting on from CustomerPO = 4.
            /// </summary>
            ConfMessages
        }

        public enum EntitySalesOrderLineStatus : int
        {
            [EnumValueData(Name = "Invoiced", KeyValue = "GLAS00000072")]
            Invoiced = 0,
            [EnumValueData(Name = "Cancelled", KeyValue = "GLAS00000073")]
            Cancelled = 1,
            [EnumValueData(Name = "Delivered", KeyValue = "GLAS00000074")]
            Delivered = 2,
            [EnumValueData(Name = "Partially Delivered", KeyValue = "GLAS00000078")]
            PartiallyDelivered = 3,
            /// <summary>
            /// PartiallyShipped and Shipped have no attribute and take 4 and 5.
            /// </summary>
            PartiallyShipped,
            Shipped
        }
        public enum EntitySalesOrderStage : int
        {
            [EnumValueData(Name = "Quote", KeyValue = "GLAS00000049")]
            Quote = 0,
            [EnumValueData(Name = "Order", KeyValue = "GLAS00000050")]
            Order = 1,
            /// <summary>
            /// Only Quote and Order carry attributes. All through Quotation count on from Order =
            /// 1, taking 2 to 9.
            /// </summary>
            All,
            D,
            Delivery,
            EntitiesSalesOrder,
            FollowUp,
            InReview,
            O,
            Quotation
        }

        /// <summary>
        /// Explicit values 0 to 11 carry attributes, followed by aliases and unattributed members
        /// whose numbering is restarted twice below.
        /// </summary>
        public enum EntitySalesOrderStatus : int
        {
            [EnumValueData(Name = "Draft", KeyValue = "GLAS00000051")]
            Draft = 0,

            [EnumValueData(Name = "Awaiting Approval", KeyValue = "GLAS00000052")]
            AwaitingApproval = 1,

            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000053")]
            Approved = 2,

            [EnumValueData(Name = "Sent", KeyValue = "GLAS00000054")]
            Sent = 3,

            [EnumValueData(Name = "Won", KeyValue = "GLAS00000055")]
            Won = 4,

            [EnumValueData(Name = "Closed", KeyValue = "GLAS00000056")]
            Closed = 5,

            [EnumValueData(Name = "Open", KeyValue = "GLAS00000057")]
            Open = 6,

            [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000063")]
            Rejected = 7,

            [EnumValueData(Name = "Ready for Processing", KeyValue = "GLAS00000064")]
            ReadyForProcessing = 8,

            [EnumValueData(Name = "Delivered", KeyValue = "GLAS00000065")]
            Delivered = 9,

            [EnumValueData(Name = "Partially Delivered", KeyValue = "GLAS00000077")]
            PartiallyDelivered = 10,

            [EnumValueData(Name = "Canceled", KeyValue = "GLAS00000079")]
            Canceled = 11,
            /// <summary>
            /// Cancelled and CANCELLED are aliases of Canceled, all equal to 11 with the same
            /// attribute. Enum.Parse is case-sensitive by default, so these are three separate
            /// names for one value, and converting 11 back to a name may give any of them.
            /// </summary>
            [EnumValueData(Name = "Canceled", KeyValue = "GLAS00000079")]
            Cancelled = Canceled,
            [EnumValueData(Name = "Canceled", KeyValue = "GLAS00000079")]
            CANCELLED = Canceled,
            /// <summary>
            /// INVOICED restarts numbering at 14 after the aliases, leaving 12 and 13 unused.
            /// Created through J then take 15 to 24.
            /// </summary>
            INVOICED = 14,
            Created,
            Reopened,
            S,
            X,
            L,
            O,
            D,
            V,
            W,
            J,
            /// <summary>
            /// APPROVED aliases Approved with value 2 and repeats its attribute.
            /// </summary>
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000053")]
            APPROVED = Approved,
            /// <summary>
            /// The explicit 26 is needed after the alias. Without it, CONVERTTOORDER would be 3 and
            /// equal Sent, and the members after it would collide with Won, Closed and onward.
            /// Value 25 is unused, and Quoted through SalesOrderWon take 27 to 35.
            /// </summary>
            CONVERTTOORDER = 26,
            Quoted,
            SentAckNote,
            PartiallyAllocated,
            Confirmed,
            Completed,
            PartiallyShipped,
            PartiallyConfirmed,
            DELIVERY,
            SalesOrderWon
        }

        /// <summary>
        /// Values are implicit, so Lost = 0 and Cancelled = 1.
        /// </summary>
        public enum EntitySalesQuoteCloseReason
        {
            [EnumValueData(Name = "Lost (Customer Declined)", KeyValue = "GLAS00000058")]
            Lost,

            [EnumValueData(Name = "Cancelled (Quote was Withdrawn)", KeyValue = "GLAS00000059")]
            Cancelled
        }
        public enum EntityShipmentType : int
        {
            [EnumValueData(Name = "Shipping Company", KeyValue = "GLAS00000075")]
            ShippingCompany = 0,
            [EnumValueData(Name = "Customer Pickup", KeyValue = "GLAS00000076")]
            CustomerPickup = 1,
            /// <summary>
            /// Supplier has no attribute and takes 2.
            /// </summary>
            Supplier
        }
        public enum EquipmentOilAttributes
        {
            [EnumValueData(Name = "System Oil Max Capacity", KeyValue = "SYST00000426")]
            SystemOilMaxCapacity = 0,

            [EnumValueData(Name = "Cylinder Oil Feed Rate", KeyValue = "SYST00000571")]
            CylinderOilFeedRate = 1,


            /// <summary>
            /// These unattributed members take 2 to 5, counting on from CylinderOilFeedRate = 1.
            /// </summary>
            SystemOil,
            XREFProductGradeBM,
            ReplacementInterval,
            Parameters,
        }
        public enum EquipmentOilSource
        {
            [EnumValueData(Name = "Lube Oil Grade", KeyValue = "SYST00000425")]
            LubeOilGrade = 0,
            /// <summary>
            /// ComponentManufacturerGrade = 1 and Consumption = 2 have no attribute.
            /// </summary>
            ComponentManufacturerGrade,
            Consumption,
        }

        public enum FRAsDate
        {
            [EnumValueData(Name = "PreviousMonth", KeyValue = "GLAS00000113")]
            PreviousMonth = 0,
            [EnumValueData(Name = "AsAtToday", KeyValue = "GLAS00000114")]
            AsAtToday = 1
        }

        /// <summary>
        /// Only 1 and 3 are defined, and the enum has no [Flags] attribute. default(FileProperties)
        /// is 0, which names no member, so ToString on it returns "0".
        /// </summary>
        public enum FileProperties
        {
            SystemFile = 1,
            ByteStringAvailable = 3
        }

        public enum FileReadStatus
        {
            [EnumValueData(Name = "File Viewed", KeyValue = "FileViewed")]
            FileViewed,

            [EnumValueData(Name = "File Not Viewed", KeyValue = "FileNotViewed")]
            FileNotViewed,

            [EnumValueData(Name = "File Not Available To View", KeyValue = "FileNotAvailableToView")]
            FileNotAvailableToView,

            [EnumValueData(Name = "File Pending Transfer", KeyValue = "FilePendingTransfer")]
            FilePendingTransfer
        }

        /// <summary>
        /// Implicit values run 0 to 6 in declared order from Byte to ExaBytes. The KeyValue holds
        /// the short unit symbol; for example, MegaByte is 2 with key "MB".
        /// </summary>
        public enum FileSizeUnits
        {
            [EnumValueData(Name = "Byte", KeyValue = "B")]
            Byte,
            [EnumValueData(Name = "KiloByte", KeyValue = "KB")]
            KiloByte,
            [EnumValueData(Name = "MegaByte", KeyValue = "MB")]
            MegaByte,
            [EnumValueData(Name = "GigaByte", KeyValue = "GB")]
            GigaByte,
            [EnumValueData(Name = "TeraByte", KeyValue = "TB")]
            TeraByte,
            [EnumValueData(Name = "PetaByte", KeyValue = "PB")]
            PetaByte,
            [EnumValueData(Name = "ExaBytes", KeyValue = "EB")]
            ExaBytes
        }
    }
}
