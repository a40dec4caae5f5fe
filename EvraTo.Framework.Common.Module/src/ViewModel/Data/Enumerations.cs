/*
 * Declares a set of enumerations nested in one static class, with no methods and no state of their
 * own. Many members carry an EnumValueData attribute that pairs a Name string with a KeyValue
 * string, and members without it have neither. Each member's integer value comes from its position
 * unless it is set explicitly, so a member's integer and its KeyValue are separate identifiers
 * that rarely agree. The same KeyValue string appears in several enums, and sometimes on several
 * members of one enum. A key therefore identifies a member only together with its enum type, and
 * in some enums not even then.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// This class will be used for defining various enumerations in the common module
    /// </summary>
    public static partial class Enumerations
    {

        /// <summary>
        /// Holds a single member, Accrual, with value 0, so default(BatchProcessType) is Accrual.
        /// Adding a member before it would move Accrual to a nonzero value.
        /// </summary>
        public enum BatchProcessType
        {


            [EnumValueData(Name = "Accrual", KeyValue = "GLAS00000120")]
            Accrual,


        }
        /// <summary>
        /// Enumeration for condition based monitoring
        /// </summary>
        public enum ConditionBasedMonitoringParameters
        {

            /// <summary>
            /// Only the first ten members carry a Name and KeyValue. They take values 0 through 9,
            /// with keys ending 01 through 10 in the same order. VibrationAnalysis is value 0 with
            /// key GLAS00000001, and ParameterAnalysis is value 9 with key GLAS00000010.
            /// </summary>
            [EnumValueData(Name = "Vibration Analysis", KeyValue = "GLAS00000001")]
            VibrationAnalysis,
            [EnumValueData(Name = "Thermographic Analysis", KeyValue = "GLAS00000002")]
            ThermographicAnalysis,
            [EnumValueData(Name = "Acoustic – Noise Analysis", KeyValue = "GLAS00000003")]
            AcousticAnalysis,
            [EnumValueData(Name = "Fluid Analysis - Lube Oil", KeyValue = "GLAS00000004")]
            FluidAnalysisLubeOil,
            [EnumValueData(Name = "Fluid Analysis - Fuel Oil", KeyValue = "GLAS00000005")]
            FluidAnalysisFuelOil,
            [EnumValueData(Name = "Ultrasonic Thickness Measurement", KeyValue = "GLAS00000006")]
            UltrasonicThicknessMeasurement,
            [EnumValueData(Name = "Engine Performance", KeyValue = "GLAS00000007")]
            EnginePerformance,
            [EnumValueData(Name = "Tension Analysis", KeyValue = "GLAS00000008")]
            TensionAnalysis,
            [EnumValueData(Name = "Motor Analysis", KeyValue = "GLAS00000009")]
            MotorAnalysis,
            [EnumValueData(Name = "Parameter Analysis", KeyValue = "GLAS00000010")]
            ParameterAnalysis,

            /// <summary>
            /// Members from here on have no attribute and continue the implicit numbering, so
            /// Unspecified is 10 and MachineryParameter is 14. The default value of this enum is
            /// therefore VibrationAnalysis, not Unspecified. Inserting a member anywhere above
            /// shifts every later value.
            /// </summary>
            Unspecified,
            SmartAnalysisReport,
            MeasurementTrends,
            MeasurementDirectUpdate,
            MachineryParameter,

            /// <summary>
            /// MlaAnalysis1 is 15, and the values rise by one per member down to
            /// MainGeneratorEngineAnalysis at 68. Any integer stored or compared for these members
            /// depends on this exact order.
            /// </summary>
            MlaAnalysis1,
            MlaAnalysis2,
            ThermographicInspection,
            LubeOilParameter,
            FuelOilParameter,
            ReportForm,
            FluidAnalysisMethanol,
            Fuel,
            Temperature,
            Pressure,
            Bearing,
            Hours,
            Starts,
            ConditionBasedMonitoring,
            TemperaturePressure,
            EngineJackingTest,
            FormLessProperBalancing,
            ValveTimingAdjustment,
            AVFAutoTrim,
            ARFVibrationTest,
            Fluid,
            TemperatureMonitoring,
            FluidAnalysis,
            DebrisMonitoring,
            Diffusion,
            HullAndUpWaterHullInspection,
            ExternalVibrationCheck,
            ProcessParameterAlarm,
            RoundsAlarm,
            WaterIngressTest,
            Alert,
            Event,
            FaultCode,
            PortInactivity,
            ManualTrigger,
            /// <summary>
            /// FuelOil (50) and LubeOil (51) are separate from FluidAnalysisFuelOil (4) and
            /// FluidAnalysisLubeOil (3). They share no value and carry no key, so neither a cast
            /// nor a key lookup relates them.
            /// </summary>
            FuelOil,
            LubeOil,
            Thermography,
            Vibration,
            Bunker,
            DielectricConstant,
            FOP,
            FOT,
            FreshWater,
            ParameterAnalysisHistory,
            Phosphate,
            PotableWater,
            SOP,
            TAN,
            /// <summary>
            /// TBN (64) and Tbn (65) differ only in letter case and are separate members.
            /// Enum.Parse without ignoreCase is case-sensitive, so the exact casing of an incoming
            /// name decides which value comes back.
            /// </summary>
            TBN,
            Tbn,
            Visocity,
            Water_Distillate,
            MainGeneratorEngineAnalysis,
        }

        /// <summary>
        /// Enumeration for CBM standard condition
        /// </summary>
        public enum CbmStandardCondition
        {

            /// <summary>
            /// Good through Unacceptable take values 0 to 3. They reuse keys GLAS00000001 to
            /// GLAS00000004, the same strings that the first four
            /// ConditionBasedMonitoringParameters members and other enums in this class carry, so a
            /// key must be read together with its enum type.
            /// </summary>
            [EnumValueData(Name = "Good", KeyValue = "GLAS00000001")]
            Good,

            [EnumValueData(Name = "Satisfactory", KeyValue = "GLAS00000002")]
            Satisfactory,

            [EnumValueData(Name = "Unsatisfactory", KeyValue = "GLAS00000003")]
            Unsatisfactory,

            [EnumValueData(Name = "Unacceptable", KeyValue = "GLAS00000004")]
            Unacceptable,

            /// <summary>
            /// AsFound through Unknown have no attribute and run from 4 to 13 in declaration order.
            /// Good, at 0, is the default value of this enum.
            /// </summary>
            AsFound,
            Service,
            Alarm,
            Shutdown,
            Normal,

            Serious,
            Caution,
            ConditionZero,
            Right,
            Unknown,
            /// <summary>
            /// _Satisfactory is an alias with the same value, 1, and the same attribute as
            /// Satisfactory. Because two names share one value, Enum.ToString or Enum.GetName on 1
            /// may return either name.
            /// </summary>
            [EnumValueData(Name = "Satisfactory", KeyValue = "GLAS00000002")]
            _Satisfactory = Satisfactory,
            /// <summary>
            /// Maximum is pinned at 15 rather than following Unknown at 13, so no member has value
            /// 14. Adding members after Unknown would give the first one 14 and the second one 15,
            /// the same value as Maximum.
            /// </summary>
            Maximum = 15,
        }

        /// <summary>
        /// This enum will used to define the type association of vessel with certificate
        /// </summary>
        public enum CertificateAssociationTypes
        {
            /// <summary>
            /// Sire is 0 and CDI is 1, keyed GLAS00000001 and GLAS00000002. The
            /// condition-monitoring enums above use those same key strings on unrelated members.
            /// </summary>
            [EnumValueData(Name = "SIRE", KeyValue = "GLAS00000001")]
            Sire,
            [EnumValueData(Name = "CDI", KeyValue = "GLAS00000002")]
            CDI
        }

        /// <summary>
        /// This enum will used to identify the type of certificate on the dashboard
        /// </summary>
        public enum CertificateDashboardType
        {


            /// <summary>
            /// Members come in groups of four: Mandatory, Non-Mandatory, Stop Sailing and Stop
            /// Trading. The groups cover overdue, then expiring, then within survey range. The Name
            /// repeats across groups while each KeyValue is distinct, so the key, not the Name,
            /// identifies a member.
            /// </summary>
            [EnumValueData(Name = "Mandatory", KeyValue = "OverdueMandatory")]
            MandatoryOverdue,

            [EnumValueData(Name = "Non-Mandatory", KeyValue = "OverdueNonMandatory")]
            NonMandatoryOverdue,

            [EnumValueData(Name = "Stop Sailing", KeyValue = "OverdueStopSailing")]
            StopSailingOverdue,

            [EnumValueData(Name = "Stop Trading", KeyValue = "OverdueStopTrading")]
            StopTradingOverdue,

            [EnumValueData(Name = "Mandatory", KeyValue = "ExpiringMandatory")]
            MandatoryExpiringIn30Days,

            [EnumValueData(Name = "Non-Mandatory", KeyValue = "ExpiringNonMandatory")]
            NonMandatoryExpiringIn30Days,

            [EnumValueData(Name = "Stop Sailing", KeyValue = "ExpiringStopSailing")]
            StopSailingExpiringIn30Days,

            [EnumValueData(Name = "Stop Trading", KeyValue = "ExpiringStopTrading")]
            StopTradingExpiringIn30Days,

            [EnumValueData(Name = "Mandatory", KeyValue = "WithinMandatory")]
            MandatoryWithinSurveyRange,

            [EnumValueData(Name = "Non-Mandatory", KeyValue = "WithinNonMandatory")]
            NonMandatoryWithinSurveyRange,

            [EnumValueData(Name = "Stop Sailing", KeyValue = "WithinStopSailing")]
            StopSailingWithinSurveyRange,

            [EnumValueData(Name = "Stop Trading", KeyValue = "WithinStopTrading")]
            StopTradingWithinSurveyRange,

            /// <summary>
            /// From here the members are single entries, several still reusing Names such as
            /// Mandatory, Non-Mandatory or Overdue. Some keys differ from the member name:
            /// DeactivatedCertificate is keyed DeactivatedCertificates. Key matching must therefore
            /// use the attribute strings as written.
            /// </summary>
            [EnumValueData(Name = "Attachment Missing", KeyValue = "AttachmentMissing")]
            AttachmentMissingCertificate,


            [EnumValueData(Name = "Mandatory", KeyValue = "DeactivatedCertificates")]
            DeactivatedCertificate,

            /// <summary>
            /// PendingtoImportCertificate is keyed PendingToImport, and its Name ends in a space
            /// after the abbreviation, so an exact comparison against the Name must include that
            /// space.
            /// </summary>
            [EnumValueData(Name = "Missing Mandatory Cert. ", KeyValue = "PendingToImport")]
            PendingtoImportCertificate,

            [EnumValueData(Name = "Incomplete", KeyValue = "Incomplete")]
            IncompleteCertificate,

            [EnumValueData(Name = "Overdue", KeyValue = "PmsCertificateOverdue")]
            PmsCertificateOverdue,

            [EnumValueData(Name = "Due - Next 3 M", KeyValue = "PmsCertificateDueInNext3Month")]
            PmsCertificateDueInNext3Month,

            /// <summary>
            /// LinkedPendingOrder is keyed PendingOrder, while LinkedOrdered is keyed
            /// LinkedOrdered, so the Linked prefix does not carry into every key.
            /// </summary>
            [EnumValueData(Name = "Pending Order", KeyValue = "PendingOrder")]
            LinkedPendingOrder,

            [EnumValueData(Name = "Ordered", KeyValue = "LinkedOrdered")]
            LinkedOrdered,

            [EnumValueData(Name = "Status Deleted", KeyValue = "StatusDeleted")]
            StatusDeleted,

            [EnumValueData(Name = "Mandatory", KeyValue = "DeletedCertificate")]
            DeletedCertificate,

            [EnumValueData(Name = "Total Active", KeyValue = "TotalActiveCertificate")]
            TotalActiveCertificate,

            [EnumValueData(Name = "Non-Mandatory", KeyValue = "NonMandatoryDeactivatedCertificate")]
            NonMandatoryDeactivatedCertificate,

            [EnumValueData(Name = "Non-Mandatory", KeyValue = "NonMandatoryDeletedCertificate")]
            NonMandatoryDeletedCertificate,

            /// <summary>
            /// The daughter vessel members are 25 and 26. Their Names, Overdue and Expiring In 30
            /// Days, overlap with other members, so only the key tells them apart.
            /// </summary>
            [EnumValueData(Name = "Overdue", KeyValue = "DaughterVesselOverdueCertificate")]
            DaughterVesselOverdueCertificate,
            [EnumValueData(Name = "Expiring In 30 Days", KeyValue = "DaughterVesselExpiringIn30DaysCertificate")]
            DaughterVesselExpiringIn30DaysCertificate,
            /// <summary>
            /// DueIn7Days through DueIn90Days run from 27 to 30 in ascending day order, each keyed
            /// with its own name.
            /// </summary>
            [EnumValueData(Name = "Due in 7 Days", KeyValue = "DueIn7Days")]
            DueIn7Days,
            [EnumValueData(Name = "Due in 30 Days", KeyValue = "DueIn30Days")]
            DueIn30Days,
            [EnumValueData(Name = "Due in 60 Days", KeyValue = "DueIn60Days")]
            DueIn60Days,
            [EnumValueData(Name = "Due in 90 Days", KeyValue = "DueIn90Days")]
            DueIn90Days,
            /// <summary>
            /// Overdue is the last member at 31, keyed Overdue. It is distinct from
            /// PmsCertificateOverdue and DaughterVesselOverdueCertificate, which share its Name.
            /// </summary>
            [EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
            Overdue
        }

        /// <summary>
        /// This enum will used to define the certificate restriction types
        /// </summary>
        public enum CertificateRestrictionTypes
        {
            /// <summary>
            /// Restriction members run from 0 to 3, with keys ending 01 to 04 in the same order.
            /// The Name strings include units for tonnage and length, but the members carry no
            /// limit values themselves.
            /// </summary>
            [EnumValueData(Name = "Date of Construction", KeyValue = "GLAS00000001")]
            DateofConstruction,
            [EnumValueData(Name = "Gross Tonnage (mt)", KeyValue = "GLAS00000002")]
            GrossTonnageMT,
            [EnumValueData(Name = "Length (m)", KeyValue = "GLAS00000003")]
            LengthM,
            [EnumValueData(Name = "Passengers", KeyValue = "GLAS00000004")]
            Passengers
        }

        /// <summary>
        /// Enumeration for component received type
        /// </summary>
        public enum ComponentReceivedType
        {
            /// <summary>
            /// The KeyValue is one more than the underlying value: SameEquipment is 0 with key "1",
            /// and Replacement is 1 with key "2". Converting between key and enum by parsing the
            /// key as an integer and casting it is off by one.
            /// </summary>
            [EnumValueData(Name = "Received Same Equipment", KeyValue = "1")]
            SameEquipment,

            [EnumValueData(Name = "Received a Replacement", KeyValue = "2")]
            Replacement

        }

        /// <summary>
        /// Enumeration for component counter readings history period
        /// </summary>
        public enum ComponentCounterHistoryPeriod
        {
            /// <summary>
            /// The same off-by-one pattern holds here: SixMonths is 0 with key "1", up to
            /// ThreeYears at 3 with key "4". Members ascend by period length, so comparing the
            /// integers orders periods from shortest to longest.
            /// </summary>
            [EnumValueData(Name = "Last 6 Months", KeyValue = "1")]
            SixMonths,
            [EnumValueData(Name = "Last 12 Months", KeyValue = "2")]
            TwelveMonths,
            [EnumValueData(Name = "Last 2 Years", KeyValue = "3")]
            TwoYears,
            [EnumValueData(Name = "Last 3 Years", KeyValue = "4")]
            ThreeYears

        }

        /// <summary>
        /// Enumeration for company COY Type
        /// </summary>
        public enum CompanyCoyType
        {
            /// <summary>
            /// Key order runs against member order: EntityCOY (0) has the key ending 45, and
            /// VesselCOY (1) has the key ending 44. The Name for VesselCOY reads COY Company, so
            /// neither the Name nor the key follows the member name.
            /// </summary>
            [EnumValueData(Name = "Entity Company", KeyValue = "GLAS00000045")]
            EntityCOY,
            [EnumValueData(Name = "COY Company", KeyValue = "GLAS00000044")]
            VesselCOY


        }

        /// <summary>
        /// Enum for contact reason
        /// </summary>
        public enum ContactReason
        {
            /// <summary>
            /// AvailableDate is the only member, at value 0. It also carries the only key in this
            /// class with the VSHP prefix.
            /// </summary>
            [EnumValueData(Name = "Available Date", KeyValue = "VSHP00000002")]
            AvailableDate
        }

        /// <summary>
        /// Enum for Control Of Work Dashboard Type
        /// </summary>
        public enum ControlOfWorkDashboardType
        {
            /// <summary>
            /// The first fourteen members, 0 to 13, carry keys equal to their member names.
            /// PendingAreAuthorityApproval keeps that spelling in both member and key, so matching
            /// must use it exactly as written.
            /// </summary>
            [EnumValueData(Name = "Low", KeyValue = "OpenJobsLowRisk")]
            OpenJobsLowRisk,
            [EnumValueData(Name = "Medium", KeyValue = "OpenJobsMediumRisk")]
            OpenJobsMediumRisk,
            [EnumValueData(Name = "High", KeyValue = "OpenJobsHighRisk")]
            OpenJobsHighRisk,
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "PendingApproval")]
            PendingApproval,
            [EnumValueData(Name = "Awaiting Area Authority Approval", KeyValue = "PendingAreAuthorityApproval")]
            PendingAreAuthorityApproval,
            [EnumValueData(Name = "Awaiting Office Approval", KeyValue = "PendingOfficeApproval")]
            PendingOfficeApproval,
            [EnumValueData(Name = "Awaiting Closure", KeyValue = "PendingClosure")]
            PendingClosure,
            [EnumValueData(Name = "JSA", KeyValue = "PendingJsaApproval")]
            PendingJsaApproval,
            [EnumValueData(Name = "EPermit", KeyValue = "PendingEpermitApproval")]
            PendingEpermitApproval,
            [EnumValueData(Name = "HSE Pending", KeyValue = "HSEPending")]
            HSEPending,
            [EnumValueData(Name = "Review Pending", KeyValue = "ReviewPending")]
            ReviewPending,
            [EnumValueData(Name = "Work Stopped", KeyValue = "WorkStopped")]
            WorkStopped,
            [EnumValueData(Name = "Rejected", KeyValue = "Rejected")]
            Rejected,
            [EnumValueData(Name = "Pending Toolbox Talk", KeyValue = "PendingToolboxTalk")]
            PendingToolboxTalk,

            /// <summary>
            /// WorkInProgress through Incomplete have no attribute and take values 14 to 17, so a
            /// lookup by key finds none of them.
            /// </summary>
            WorkInProgress,
            Pending,
            WorkStarted,
            Incomplete
        }

        /// <summary>
        /// Enum for Control of Work Permit Approval Status
        /// </summary>
        public enum COWPermitApprovalStatus
        {
            /// <summary>
            /// Member order and key order differ: Approved (0) and Rejected (1) have keys ending
            /// 479 and 480, while Pending (2) has the lowest key, ending 478. Sorting by key and
            /// sorting by value give different sequences.
            /// </summary>
            [EnumValueData(Name = "Approved", KeyValue = "SYST00000479")]
            Approved,
            [EnumValueData(Name = "Rejected", KeyValue = "SYST00000480")]
            Rejected,
            [EnumValueData(Name = "Pending", KeyValue = "SYST00000478")]
            Pending,

            /// <summary>
            /// MailUnsent is 3 and has no attribute, so it has no KeyValue at all.
            /// </summary>
            MailUnsent
        }

        /// <summary>
        /// Enum for Control of Work Area Authority Approval Status
        /// </summary>
        public enum COWAreaAuthorityApprovalStatus
        {
            /// <summary>
            /// Approve and Reject are keyed 489 and 490 here, while COWOfficeApprovalStatus uses
            /// 492 and 493 for members with the same names and values (0, 1). A cast between the
            /// two enums keeps the value but not the key.
            /// </summary>
            [EnumValueData(Name = "Approve", KeyValue = "SYST00000489")]
            Approve,
            [EnumValueData(Name = "Reject", KeyValue = "SYST00000490")]
            Reject

        }

        /// <summary>
        /// Enum for Control of Work Office Approval Status
        /// </summary>
        public enum COWOfficeApprovalStatus
        {
            [EnumValueData(Name = "Approve", KeyValue = "SYST00000492")]
            Approve,
            [EnumValueData(Name = "Reject", KeyValue = "SYST00000493")]
            Reject

        }

        /// <summary>
        /// Enum for Control of Work Risk Factor Status
        /// </summary>
        public enum COWRiskFactor
        {
            /// <summary>
            /// Low, Medium and High are 0 to 2 with ascending keys, so integer order follows the
            /// Low, Medium, High sequence. The three members after them, 3 to 5, have no key.
            /// </summary>
            [EnumValueData(Name = "Low", KeyValue = "SYST00000472")]
            Low,
            [EnumValueData(Name = "Medium", KeyValue = "SYST00000473")]
            Medium,
            [EnumValueData(Name = "High", KeyValue = "SYST00000474")]
            High,

            COWCriteria,
            RiskAssessmentPerformed,
            RiskAssessmentSelected
        }

        /// <summary>
        /// Enum for showing the origin of the corrective action
        /// only to be used in the CM module.
        /// </summary>
        public enum CorrectiveActionSource
        {
            /// <summary>
            /// Defect and InspectionFinding are keyed 547 and 566 here, but CausationSource uses
            /// 546 and 567 for members of the same names. Converting between the two enums by name
            /// keeps the integer but not the key.
            /// </summary>
            [EnumValueData(Name = "Defect", KeyValue = "GLAS00000547")]
            Defect,
            [EnumValueData(Name = "InspectionFinding", KeyValue = "GLAS00000566")]
            InspectionFinding,
            /// <summary>
            /// DefectReportWorkOrder, FindingMinor and INS take 2 to 4 and have no key.
            /// </summary>
            DefectReportWorkOrder,
            FindingMinor,
            INS,
        }

        /// <summary>
        /// Enum for showing the origin of the Corrective Action Status
        /// only to be used in the CM module.
        /// </summary>
        public enum CorrectiveActionStatus
        {
            /// <summary>
            /// Open, Closed and Reopened are 0 to 2. Value 3 has no member because ReopenMarine is
            /// pinned to 4.
            /// </summary>
            [EnumValueData(Name = "Open", KeyValue = "GLAS00000548")]
            Open,
            [EnumValueData(Name = "Closed", KeyValue = "GLAS00000549")]
            Closed,
            [EnumValueData(Name = "Reopened", KeyValue = "GLAS00000582")]
            Reopened,
            /// <summary>
            /// OPEN is an alias of Open, sharing value 0 and the same attribute. Enum.GetName on 0
            /// may return either name, so compare these members by value, not by name string.
            /// </summary>
            [EnumValueData(Name = "Open", KeyValue = "GLAS00000548")]
            OPEN = Open,
            /// <summary>
            /// ReopenMarine stays at 4 even if members above it change. A new implicit member added
            /// after Reopened would take 3.
            /// </summary>
            ReopenMarine = 4,


        }

        /// <summary>
        /// Keys are single letters shared by several members. "M" marks AnalResp,
        /// AnalysisByMyResponsibilityVessel, Resp and Responsibilities, and "O" marks AnalOff,
        /// AnalysisByMyOfficeVessel, Office and Offices. "F" marks AnalFav,
        /// AnalysisByMyFavoriteVessel, Fav and Favourites. Each member has its own integer, so one
        /// key maps to four values rather than one member.
        /// </summary>
        public enum AnalysisFltTypes
        {
            [EnumValueData(Name = "MyResp", KeyValue = "M")]
            AnalResp,
            [EnumValueData(Name = "Myoff", KeyValue = "O")]
            AnalOff,
            [EnumValueData(Name = "MyFavs", KeyValue = "F")]
            AnalFav,
            /// <summary>
            /// Fleet (3, key "U") and Client (4, key "C") are the only members whose keys no other
            /// member shares.
            /// </summary>
            [EnumValueData(Name = "Fleet", KeyValue = "U")]
            Fleet,
            [EnumValueData(Name = "Client", KeyValue = "C")]
            Client,
            /// <summary>
            /// The five VessFlt members take values 5 to 9 and have no key.
            /// </summary>
            VessFltInclFltTree,
            VessFltIndFltTree,
            VessFltCoreOnly,
            VessFltAllCos,
            VessFltExclFltTree,
            [EnumValueData(Name = "AnalysisByMyFavoriteVessel", KeyValue = "F")]
            AnalysisByMyFavoriteVessel,
            [EnumValueData(Name = "AnalysisByMyOfficeVessel", KeyValue = "O")]
            AnalysisByMyOfficeVessel,
            [EnumValueData(Name = "AnalysisByMyResponsibilityVessel", KeyValue = "M")]
            AnalysisByMyResponsibilityVessel,
            [EnumValueData(Name = "Fav", KeyValue = "F")]
            Fav,
            /// <summary>
            /// GeneralCargoDry, Inspections and MANAGED are 14 to 16 with no key. Office through
            /// Favourites follow at 17 to 21, each with one of the shared letter keys.
            /// </summary>
            GeneralCargoDry,
            Inspections,
            MANAGED,
            [EnumValueData(Name = "Office", KeyValue = "O")]
            Office,
            [EnumValueData(Name = "Resp", KeyValue = "M")]
            Resp,
            [EnumValueData(Name = "Responsibilities", KeyValue = "M")]
            Responsibilities,
            [EnumValueData(Name = "Offices", KeyValue = "O")]
            Offices,
            [EnumValueData(Name = "Favourites", KeyValue = "F")]
            Favourites,
        }

        /// <summary>
        ///  Contains the list of common certificate status values
        /// </summary>
        public enum CommonVesselCertificateStatus
        {
            /// <summary>
            /// Get All Certificates
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "All")]
            All,
            /// <summary>
            /// Get Only Active Certificates
            /// </summary>
            [EnumValueData(Name = "Active", KeyValue = "Active")]
            Active,
            /// <summary>
            ///  Get Only InActive Certificates
            /// </summary>
            [EnumValueData(Name = "Inactive", KeyValue = "Inactive")]
            Inactive,
            /// <summary>
            ///  Get Only Deleted Certificates
            /// </summary>
            [EnumValueData(Name = "Deleted", KeyValue = "Deleted")]
            Deleted
        }

        /// <summary>
        ///  Contains the list of common mandatory status values
        /// </summary>
        public enum CommonVesselCertificateMandatory
        {
            /// <summary>
            /// All Certificates
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "All")]
            All,
            /// <summary>
            /// Yes
            /// </summary>
            [EnumValueData(Name = "Yes", KeyValue = "Yes")]
            Yes,
            /// <summary>
            ///  No
            /// </summary>
            [EnumValueData(Name = "No", KeyValue = "No")]
            No,
        }

        /// <summary>
        /// This enum will represent various filters available on analysis flight type
        /// </summary>
        public enum AnalysisOffFilters
        {
            /// <summary>
            /// No member carries an attribute: AllOffices is 0, ByOffice 1 and ByRegion 2, so the
            /// default value is AllOffices.
            /// </summary>
            AllOffices,
            ByOffice,
            ByRegion
        }

        /// <summary>
        /// This enum will represent various filters available on Vessel flight type
        /// </summary>
        public enum AnalysisVesFilters
        {
            /// <summary>
            /// None of these members has a key, and several names differ only in case, such as
            /// myFavourites (2) and MyFavourites (8). With case-sensitive parsing, the incoming
            /// casing decides the value.
            /// </summary>
            AllVessels,
            myRespVessels,
            myFavourites,
            myOffices,
            /// <summary>
            /// The numbering continues from All at 4 through MyCompanyVessels at 17. All and
            /// AllFleet are separate values from AllVessels at 0.
            /// </summary>
            All,
            AllFleet,
            Favourites,
            MyFav,
            MyFavourites,
            MyOffice,
            MyOfficeVessels,
            MyResp,
            MyResponsibilities,
            MyVessels,
            Offices,
            OfflineVessels,
            Responsible,
            MyCompanyVessels,
        }

        /// <summary>
        /// Common enum providing types for calendar interval
        /// </summary>
        public enum CalendarIntervalTypes
        {
            /// <summary>
            /// Month, Week and Year take 0 to 2, with keys ending 01 to 03. Day and Days are
            /// distinct members at 3 and 4 without keys.
            /// </summary>
            [EnumValueData(Name = "Month", KeyValue = "SYST00000001")]
            Month,
            [EnumValueData(Name = "Week", KeyValue = "SYST00000002")]
            Week,
            [EnumValueData(Name = "Year", KeyValue = "SYST00000003")]
            Year,
            Day,
            Days,
        }

        /// <summary>
        /// Source of the primary cause in the METRICS module.
        /// </summary>
        public enum CausationSource
        {
            /// <summary>
            /// Defect and InspectionFinding carry the keys ending 546 and 567. EmberTickInspection,
            /// Findings and HazOccCause follow at 2 to 4 with no key.
            /// </summary>
            [EnumValueData(Name = "Defect", KeyValue = "GLAS00000546")]
            Defect,
            [EnumValueData(Name = "Inspection Finding", KeyValue = "GLAS00000567")]
            InspectionFinding,
            EmberTickInspection,
            Findings,
            HazOccCause,
        }

        /// <summary>
        /// Enum for assignee filter types
        /// </summary>
        public enum Assignee
        {
            /// <summary>
            /// MyContacts is keyed "My Contacts" with a space, unlike its member name. AssignedToMe
            /// is 2 and has no key.
            /// </summary>
            [EnumValueData(Name = "My Contacts", KeyValue = "My Contacts")]
            MyContacts,
            [EnumValueData(Name = "All", KeyValue = "All")]
            All,
            AssignedToMe,
        }

        /// <summary>
        /// Enum for arithmetic operation
        /// </summary>
        public enum ArithmeticOperation
        {
            /// <summary>
            /// Keys equal Names here, and Division is 0, so default(ArithmeticOperation) is
            /// Division.
            /// </summary>
            [EnumValueData(Name = "Division", KeyValue = "Division")]
            Division,
            [EnumValueData(Name = "Percentage", KeyValue = "Percentage")]
            Percentage,
        }

        /// <summary>
        /// Enum for communication type
        /// </summary>
        public enum CommunicationType
        {
            /// <summary>
            /// None is value 2, not 0, so default(CommunicationType) is Email. A field meant to
            /// start as None has to be assigned None explicitly.
            /// </summary>
            [EnumValueData(Name = "Email", KeyValue = "Email")]
            Email,
            [EnumValueData(Name = "Print", KeyValue = "Print")]
            Print,
            [EnumValueData(Name = "None", KeyValue = "None")]
            None,
        }

        /// <summary>
        /// Identify type of counter interval
        /// </summary>
        public enum CounterIntervalTypes
        {
            /// <summary>
            /// RunningHours is 0 with the Name Hours. These three keys end 04 to 06, following the
            /// 01 to 03 used by CalendarIntervalTypes.
            /// </summary>
            [EnumValueData(Name = "Hours", KeyValue = "SYST00000004")]
            RunningHours,
            [EnumValueData(Name = "Revolution", KeyValue = "SYST00000005")]
            Revolution,
            [EnumValueData(Name = "Event(s)", KeyValue = "SYST00000006")]
            Events,
            /// <summary>
            /// The last four members, 3 to 6, have no key, so none of them has a counterpart in
            /// JobIntervalType.
            /// </summary>
            AccumulatedRunningHoursForTriggers,
            RevolutionScheduler,
            EventPerMonth,
            TaskCompletedEvent,
        }

        /// <summary>
        /// A job's interval type, calendar or counter, in one list. The keys are the ones
        /// CalendarIntervalTypes and CounterIntervalTypes use for the same intervals.
        /// </summary>
        public enum JobIntervalType
        {
            /// <summary>
            /// Keys match the other two enums but integers do not: Hours is 2 here while
            /// CounterIntervalTypes.RunningHours is 0. RevolutionCount is 3 here against
            /// Revolution's 1. Conversion must therefore go through the KeyValue, not a cast, and
            /// CalendarIntervalTypes.Year has no match here.
            /// </summary>
            [EnumValueData(Name = "Month", KeyValue = "SYST00000001")]
            Months,
            [EnumValueData(Name = "Week", KeyValue = "SYST00000002")]
            Weeks,
            [EnumValueData(Name = "Hours", KeyValue = "SYST00000004")]
            Hours,
            [EnumValueData(Name = "Revolution", KeyValue = "SYST00000005")]
            RevolutionCount,
            [EnumValueData(Name = "Event(s)", KeyValue = "SYST00000006")]
            Event
        }

        /// <summary>
        /// Identify source of memo
        /// </summary>
        public enum CreateMemoSource
        {
            /// <summary>
            /// Default is value 0 but keyed MemoTab, so the member name and the key differ.
            /// EntityLedger and Entity are 2 and 3 with no key.
            /// </summary>
            [EnumValueData(Name = "Memo Tab", KeyValue = "MemoTab")]
            Default,
            [EnumValueData(Name = "Enter Quote Wizard", KeyValue = "EnterQuoteWizard")]
            EnterQuoteWizard,
            EntityLedger,
            Entity
        }

        /// <summary>
        /// Identify Location of change
        /// </summary>
        public enum ChangeLocationEnum
        {
            /// <summary>
            /// Onboard is 0 and Ashore is 1. OnBoard, below, is an alias sharing 0 and the same
            /// attribute.
            /// </summary>
            [EnumValueData(Name = "Onboard", KeyValue = "Onboard")]
            Onboard,
            [EnumValueData(Name = "Ashore", KeyValue = "Ashore")]
            Ashore,
            /// <summary>
            /// Because Onboard and OnBoard share 0, Enum.GetName on 0 may return either.
            /// Case-sensitive Enum.Parse accepts both spellings and yields 0.
            /// </summary>
            [EnumValueData(Name = "Onboard", KeyValue = "Onboard")]
            OnBoard = Onboard,
        }

        /// <summary>
        /// Enum for claim invoice status
        /// </summary>
        public enum ClaimInvoiceStatus
        {
            /// <summary>
            /// Keys are short codes, P, AP and D, while the values are 0 to 2.
            /// </summary>
            [EnumValueData(Name = "Pending", KeyValue = "P")]
            Pending,
            [EnumValueData(Name = "Available For Posting", KeyValue = "AP")]
            AvailableForPosting,
            [EnumValueData(Name = "Disputed", KeyValue = "D")]
            Disputed
        }


        /// <summary>
        /// Identify Type of COB
        /// </summary>
        public enum COBSupplyTypeEnum
        {
            /// <summary>
            /// Supply type keys end in 88, 89 and 92, and COBDocumentTypeEnum uses 90, 91 and 93,
            /// so the two enums share no key.
            /// </summary>
            [EnumValueData(Name = "Seafarer", KeyValue = "GLAS00000088")]
            Seafarer,
            [EnumValueData(Name = "FamilyMember", KeyValue = "GLAS00000089")]
            FamilyMember,
            [EnumValueData(Name = "RidingSquad", KeyValue = "GLAS00000092")]
            RidingSquad
        }
        /// <summary>
        /// Identify COB Document Type
        /// </summary>
        public enum COBDocumentTypeEnum
        {
            [EnumValueData(Name = "Passport", KeyValue = "GLAS00000090")]
            Passport,
            [EnumValueData(Name = "SeamansBook", KeyValue = "GLAS00000091")]
            SeamansBook,
            [EnumValueData(Name = "SeamanRegistrationId", KeyValue = "GLAS00000093")]
            SeamanRegistrationId,
            /// <summary>
            /// These two members are 3 and 4 and carry no attribute.
            /// </summary>
            DocTypeVGRP00000000,
            DocTypeVGRP00000001,
        }

        /// <summary>
        /// Identify Type of Bank Allotment
        /// </summary>
        public enum BankAllotmentType
        {
            /// <summary>
            /// Keys equal Names; Fixed is 0 and therefore the default value.
            /// </summary>
            [EnumValueData(Name = "Fixed", KeyValue = "Fixed")]
            Fixed,
            [EnumValueData(Name = "Extra", KeyValue = "Extra")]
            Extra
        }


        /// <summary>
        /// Values are set explicitly from 1 to 5, and each KeyValue is the same number as a string.
        /// There is no member for 0, so default(CrewAppraisalResultsRating) is an unnamed value.
        /// </summary>
        public enum CrewAppraisalResultsRating
        {
            [EnumValueData(Name = "HighlyEfficient", KeyValue = "1")]
            HighlyEfficient = 1,
            [EnumValueData(Name = "Efficient", KeyValue = "2")]
            Efficient = 2,
            [EnumValueData(Name = "ImprovementRequired", KeyValue = "3")]
            ImprovementRequired = 3,
            [EnumValueData(Name = "SignificantImprovementRequired", KeyValue = "4")]
            SignificantImprovementRequired = 4,
            [EnumValueData(Name = "NA", KeyValue = "5")]
            NA = 5
        }

        /// <summary>
        /// Values are explicit from 1 to 6, with Satisfactory placed at 3, so same-named members
        /// differ from CrewAppraisalResultsRating. ImprovementRequired is 3 there and 4 here, and
        /// NA is 5 there and 6 here. A 3 cast from that enum reads as Satisfactory here, so
        /// converting between them must go by name.
        /// </summary>
        public enum CrewAppraisalResultsRatingNew
        {
            [EnumValueData(Name = "HighlyEfficient", KeyValue = "1")]
            HighlyEfficient = 1,
            [EnumValueData(Name = "Efficient", KeyValue = "2")]
            Efficient = 2,
            [EnumValueData(Name = "Satisfactory", KeyValue = "3")]
            Satisfactory = 3,
            [EnumValueData(Name = "ImprovementRequired", KeyValue = "4")]
            ImprovementRequired = 4,
            [EnumValueData(Name = "SignificantImprovementRequired", KeyValue = "5")]
            SignificantImprovementRequired = 5,
            [EnumValueData(Name = "NA", KeyValue = "6")]
            NA = 6
        }

        /// <summary>
        /// Open is 0 and Locked is 1, with keys equal to their Names, so the default value is Open.
        /// </summary>
        public enum CrewAppraisalLockStatus
        {
            [EnumValueData(Name = "Open", KeyValue = "Open")]
            Open,
            [EnumValueData(Name = "Locked", KeyValue = "Locked")]
            Locked
        }
    }
}
