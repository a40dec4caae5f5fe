using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Enumeration 
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Alternative Number Type
        /// </summary>
        public enum AlternativeNumberType
        {
            /// NATO
            [EnumValueData(Name = "NATO", KeyValue = "SYST00000001")]
            NATO,
            /// SKU
            [EnumValueData(Name = "SKU", KeyValue = "SYST00000002")]
            SKU,
            /// User Define
            [EnumValueData(Name = "User Define", KeyValue = "SYST00000003")]
            UserDefine,
        }

        /// <summary>
        /// Identification for Awaiting Approval Status
        /// </summary>
        public enum AwaitingApprovalIdentification
        {
            /// <summary>
            /// Vessel Counter Not Updated
            /// </summary>
            [EnumValueData(Name = "Vessel Counter Not Updated", KeyValue = "VesselCounterNotUpdated")]
            VesselCounterNotUpdated,

            /// <summary>
            /// Vessel Reschedule
            /// </summary>
            [EnumValueData(Name = "Vessel Reschedule", KeyValue = "VesselPendingReschedule")]
            VesselPendingReschedule,

            /// <summary>
            /// Vessel Pending RWO Approval
            /// </summary>
            [EnumValueData(Name = "Vessel Pending RWO Approval", KeyValue = "VesselPendingRWOApproval")]
            VesselPendingRWOApproval,

            /// <summary>
            /// Vessel Pending Requested Job
            /// </summary>
            [EnumValueData(Name = "Vessel Pending Request Job", KeyValue = "VesselPendingRequestJob")]
            VesselPendingRequestJob,

            /// <summary>
            /// Vessel Pending Requested Component
            /// </summary>
            [EnumValueData(Name = "Vessel Pending Request Component", KeyValue = "VesselPendingRequestComponent")]
            VesselPendingRequestComponent,

            /// <summary>
            /// Vessel Acknowledge Reset To Work Order  
            /// </summary>
            [EnumValueData(Name = "Vessel Acknowledge Reset to WO", KeyValue = "VesselAcknowledgeResetWO")]
            VesselAcknowledgeResetWO,

            /// <summary>
            /// Office Awaiting Approval For Job
            /// </summary>
            [EnumValueData(Name = "Office Awaiting Approbal Job", KeyValue = "OfficeAwaitingApprobalJob")]
            OfficeAwaitingApprobalJob,

            /// <summary>
            /// Office Awaiting Approval For Reschedule
            /// </summary>
            [EnumValueData(Name = "Office Awaiting Approval Reschedule", KeyValue = "OfficeAwaitingApprovalReschedule")]
            OfficeAwaitingApprovalReschedule,

            /// <summary>
            /// Office Awaiting Approval For RWO
            /// </summary>
            [EnumValueData(Name = "Office Awaiting Approval RWO", KeyValue = "OfficeAwaitingApprovalRWO")]
            OfficeAwaitingApprovalRWO,

            /// <summary>
            /// Office Awaiting Approval For Component
            /// </summary>
            [EnumValueData(Name = "Office Awaiting Approval Component", KeyValue = "OfficeAwaitingApprovalComponent")]
            OfficeAwaitingApprovalComponent,

            /// <summary>
            /// Office Planned For Approval
            /// </summary>
            [EnumValueData(Name = "Office Planned For Detail", KeyValue = "OfficePlannedForDetail")]
            OfficePlannedForDetail
        }


        /// <summary>
        /// Event Calendar
        /// </summary>
        public enum Calendar
        {
            /// <summary>
            /// Month
            /// </summary>
            [EnumValueData(Name = "Month", KeyValue = "M")]
            Month,

            /// <summary>
            /// Week
            /// </summary>
            [EnumValueData(Name = "Week", KeyValue = "W")]
            Week
        }

        /// <summary>
        /// Certificate Required
        /// </summary>
        public enum CertificateRequired
        {
            /// <summary>
            /// All
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            /// <summary>
            /// Yes
            /// </summary>
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            /// <summary>
            /// No
            /// </summary>
            [EnumValueData(Name = "No", KeyValue = "0")]
            No
        }

        /// <summary>
        /// Component Condition Source Type
        /// </summary>
        public enum ComponentConditionSourceType
        {
            /// <summary>
            /// Source Defect Work Order History
            /// </summary>
            [EnumValueData(Name = "DefectWorkOrderHistory", KeyValue = "SYST00000452")]
            DefectWorkOrderHistory,

            /// <summary>
            /// Source Work Order History
            /// </summary>
            [EnumValueData(Name = "WorkOrderHistory", KeyValue = "SYST00000451")]
            WorkOrderHistory
        }

        /// <summary>
        /// Component Counter History Period. 
        /// </summary>
        public enum ComponentCounterHistoryPeriod
        {
            /// <summary>
            /// Denotes the last six months   
            /// </summary>
            [EnumValueData(Name = "Last 6 Months", KeyValue = "1")]
            SixMonths,

            /// <summary>
            /// Denotes the last twelve months
            /// </summary>
            [EnumValueData(Name = "Last 12 Months", KeyValue = "2")]
            TwelveMonths,

            /// <summary>
            /// Denotes the last two years
            /// </summary>
            [EnumValueData(Name = "Last 2 Years", KeyValue = "3")]
            TwoYears,

            /// <summary>
            /// Denotes the last three years
            /// </summary>
            [EnumValueData(Name = "Last 3 Years", KeyValue = "4")]
            ThreeYears
        }

        /// <summary>
        /// Criticality
        /// </summary>
        public enum Criticality
        {
            /// All
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            /// Yes
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            ///No
            [EnumValueData(Name = "No", KeyValue = "0")]
            No
        }

        /// <summary>
        /// Criticality Type
        /// </summary>
        public enum CriticalityType
        {
            /// All
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            /// Operational Critical
            [EnumValueData(Name = "Operational Critical", KeyValue = "1")]
            OperationalCritical,
            ///Technical Critical
            [EnumValueData(Name = "Technical Critical", KeyValue = "0")]
            TechnicalCritical
        }

        /// <summary>
        /// Dangerous In Goods
        /// </summary>
        public enum DangerousInGoods
        {
            /// All
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            /// Yes
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            ///No
            [EnumValueData(Name = "No", KeyValue = "0")]
            No
        }

        /// <summary>
        /// Defect Site Type
        /// </summary>
        public enum DefectSiteType
        {
            /// <summary>
            /// Layover Maintanence
            /// </summary>
            [EnumValueData(Name = "Layover", KeyValue = "GLAS00000009")]
            Layover,

            /// <summary>
            /// Drydock Maintenance
            /// </summary>
            [EnumValueData(Name = "Drydock", KeyValue = "GLAS00000010")]
            Drydock,

            /// <summary>
            /// At Port Maintenance
            /// </summary>
            [EnumValueData(Name = "At Port", KeyValue = "GLAS00000036")]
            AtPort,

            /// <summary>
            /// At Sea Maintenance
            /// </summary>
            [EnumValueData(Name = "At Sea", KeyValue = "GLAS00000037")]
            AtSea,
        }

        /// <summary>
        /// Defect Types
        /// </summary>
        public enum DefectTypes
        {
            /// <summary>
            /// ID Values
            /// </summary>
            [EnumValueData(Name = "Other", KeyValue = "GLAS00000031")]
            Other
        }

        /// <summary>
        /// Job Review Action
        /// </summary>
        public enum EditJobReviewAction
        {
            /// <summary>
            /// Approve only
            /// </summary>
            [EnumValueData(Name = "Approve Only For Selected Vessel", KeyValue = "0")]
            ApproveOnlyForSelectedVessel,

            /// <summary>
            /// Approve and shortlist for PMS library
            /// </summary>
            [EnumValueData(Name = "Approve And Shortlist For PMS Library", KeyValue = "1")]
            ApproveAndShortlistForPmsLibrary,

            /// <summary>
            /// Reject
            /// </summary>
            [EnumValueData(Name = "Reject", KeyValue = "2")]
            Reject
        }

        /// <summary>
        /// Global Part Search Type
        /// </summary>
        public enum GlobalPartSearchType
        {
            /// <summary>
            /// Each member's KeyValue is the code stored for it and its Name is the label shown, so
            /// renaming a member does not change the stored value but editing KeyValue does. The
            /// key here repeats the member name with no spaces.
            /// </summary>
            [EnumValueData(Name = "Client", KeyValue = "Client")]
            Client,
            /// <summary>
            /// The label has a space but the key has none, so code that matches on the key must use
            /// "TechnicalOffice" and not the label.
            /// </summary>
            [EnumValueData(Name = "Technical Office", KeyValue = "TechnicalOffice")]
            TechnicalOffice,
            /// <summary>
            /// Like TechnicalOffice, the label "All Vessels" and the key "AllVessels" differ, and
            /// only the key is the stored code.
            /// </summary>
            [EnumValueData(Name = "All Vessels", KeyValue = "AllVessels")]
            AllVessels,
        }

        /// <summary>
        /// Impact And Likelihood.
        /// </summary>
        public enum ImpactAndLikelihoodEnum
        {
            /// <summary>
            /// Name and KeyValue are the same text for every level, so changing the label also
            /// changes the stored code unless the two are split.
            /// </summary>
            [EnumValueData(Name = "Low", KeyValue = "Low")]
            Low,
            /// <summary>
            /// Moderate sits between Low and High in declaration order, so the implicit underlying
            /// values rise from 0 to 2 with the level. Code that sorts or compares by the enum
            /// value depends on this order.
            /// </summary>
            [EnumValueData(Name = "Moderate", KeyValue = "Moderate")]
            Moderate,
            /// <summary>
            /// High is last and so has the largest implicit value, 2. A new level added after it
            /// would outrank it in any comparison by underlying value.
            /// </summary>
            [EnumValueData(Name = "High", KeyValue = "High")]
            High
        }

        /// <summary>
        /// Include In Stock Report
        /// </summary>
        public enum IncludeInStockReport
        {
            /// All
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,
            /// Yes
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            ///No
            [EnumValueData(Name = "No", KeyValue = "0")]
            No
        }

        /// <summary>
        /// JobScheduleMaintenanceType
        /// </summary>
        public enum JobScheduleMaintenanceType
        {
            /// <summary>
            /// Planned
            /// </summary>
            [EnumValueData(Name = "Planned Maintenance", KeyValue = "GLAS00000007")]
            Planned,

            /// <summary>
            /// Unplanned
            /// </summary>
            [EnumValueData(Name = "Unplanned Maintenance", KeyValue = "GLAS00000008")]
            Unplanned
        }

        /// <summary>
        /// Job Type
        /// </summary>
        public enum JobType
        {
            /// <summary>
            /// This is the only key with the CLASCODE prefix. The keys that follow mix the GLAS and
            /// SYST prefixes, so a key cannot be rebuilt from a running number. Each one has to be
            /// copied exactly as written.
            /// </summary>
            [EnumValueData(Name = "Class Code Only", KeyValue = "CLASCODE0001")]
            ClassCodeOnly,
            /// <summary>
            /// The GLAS keys in this list skip 00000005, so the keys are not a dense range and no
            /// code should assume a missing number is free to reuse.
            /// </summary>
            [EnumValueData(Name = "Analysis", KeyValue = "GLAS00000001")]
            Analysis,
            /// <summary>
            /// Declaration order sets the implicit integer values. Inserting a member above an
            /// existing one shifts every value below it, which affects anything that stores or
            /// compares those integers rather than the KeyValue.
            /// </summary>
            [EnumValueData(Name = "Adjust", KeyValue = "GLAS00000002")]
            Adjust,
            /// <summary>
            /// Test has key GLAS00000003. Keys are only unique within this enum, not across enums.
            /// </summary>
            [EnumValueData(Name = "Test", KeyValue = "GLAS00000003")]
            Test,
            /// <summary>
            /// The next key after this one jumps from 00000004 to 00000006. That gap is part of the
            /// stored data and must be kept as it is.
            /// </summary>
            [EnumValueData(Name = "Service", KeyValue = "GLAS00000004")]
            Service,
            /// <summary>
            /// Renew keeps GLAS00000006 even though it comes right after Service's 00000004 in the
            /// list.
            /// </summary>
            [EnumValueData(Name = "Renew", KeyValue = "GLAS00000006")]
            Renew,
            /// <summary>
            /// Repair's key GLAS00000007 is also used by JobScheduleMaintenanceType.Planned and
            /// WorkOrderCondition.Poor. A key therefore identifies a value only together with its
            /// enum type.
            /// </summary>
            [EnumValueData(Name = "Repair", KeyValue = "GLAS00000007")]
            Repair,
            /// <summary>
            /// WinterWorks shares GLAS00000008 with Unplanned and VeryPoor in other enums. Lookups
            /// by key alone, without the enum type, would be ambiguous.
            /// </summary>
            [EnumValueData(Name = "Winter Works", KeyValue = "GLAS00000008")]
            WinterWorks,
            /// <summary>
            /// From here on the keys use the SYST prefix, and the numbering restarts at 00000009
            /// instead of following on from the GLAS keys.
            /// </summary>
            [EnumValueData(Name = "Check", KeyValue = "SYST00000009")]
            Check,
            /// <summary>
            /// This Drydock key differs from DefectSiteType.Drydock and WorkBasketType.Drydock.
            /// Members with the same name in different enums are not interchangeable by key.
            /// </summary>
            [EnumValueData(Name = "Drydock", KeyValue = "SYST00000010")]
            Drydock,
            /// <summary>
            /// Electrical is SYST00000011. Keys 00000012 to 00000014 do not appear in this list.
            /// </summary>
            [EnumValueData(Name = "Electrical", KeyValue = "SYST00000011")]
            Electrical,
            /// <summary>
            /// Inspection is SYST00000015. The next key jumps to 00000018.
            /// </summary>
            [EnumValueData(Name = "Inspection", KeyValue = "SYST00000015")]
            Inspection,
            /// <summary>
            /// Lubricate is SYST00000018. The numbering continues straight on to MeggerTest.
            /// </summary>
            [EnumValueData(Name = "Lubricate", KeyValue = "SYST00000018")]
            Lubricate,
            /// <summary>
            /// The label has a space but the member name does not, so text matching should use the
            /// Name or the KeyValue, not the identifier.
            /// </summary>
            [EnumValueData(Name = "Megger Test", KeyValue = "SYST00000019")]
            MeggerTest,
            /// <summary>
            /// Overhaul is SYST00000021. The keys go up in steps without filling every number.
            /// </summary>
            [EnumValueData(Name = "Overhaul", KeyValue = "SYST00000021")]
            Overhaul,
            /// <summary>
            /// Paint is SYST00000022. The next key skips ahead to 00000024.
            /// </summary>
            [EnumValueData(Name = "Paint", KeyValue = "SYST00000022")]
            Paint,
            /// <summary>
            /// This Survey key is separate from WorkBasketCategory.Survey, whose key is "SU".
            /// </summary>
            [EnumValueData(Name = "Survey", KeyValue = "SYST00000024")]
            Survey,
            /// <summary>
            /// Tightening jumps to SYST00000034. From here to the end of the list the keys run in
            /// sequence.
            /// </summary>
            [EnumValueData(Name = "Tightening", KeyValue = "SYST00000034")]
            Tightening,
            /// <summary>
            /// Oil Change is SYST00000035.
            /// </summary>
            [EnumValueData(Name = "Oil Change", KeyValue = "SYST00000035")]
            OilChange,
            /// <summary>
            /// The Name ends with a trailing space. A comparison against the label without trimming
            /// will fail to match "Washing/Cleaning".
            /// </summary>
            [EnumValueData(Name = "Washing/Cleaning ", KeyValue = "SYST00000036")]
            WashingCleaning,
            /// <summary>
            /// Measurements is SYST00000037.
            /// </summary>
            [EnumValueData(Name = "Measurements", KeyValue = "SYST00000037")]
            Measurements,
            /// <summary>
            /// This is the last member and has the highest implicit integer value. New job types
            /// can be added after it without shifting the existing values.
            /// </summary>
            [EnumValueData(Name = "Condition Monitoring Task", KeyValue = "SYST00000038")]
            ConditionMonitoringTask
        }

        /// <summary>
        /// Optional Column in Maintenance History
        /// </summary>
        public enum MaintenanceHistoryAdditionalColumns
        {
            /// Equipment Category
            [EnumValueData(Name = "Equipment Category", KeyValue = "Equipment Category")]
            EquipmentCategory,
        }

        /// <summary>
        /// Define the minimum order line selection types.
        /// </summary>
        public enum MinimumOrderLineSelctionTypes
        {
            /// <summary>
            /// The keys are "0" to "2", matching the implicit integer values in declaration order.
            /// Reordering the members would make the two disagree.
            /// </summary>
            [EnumValueData(Name = "Manual", KeyValue = "0")]
            Manual,
            /// <summary>
            /// The label contains a slash, so any code that splits labels on "/" would cut it in
            /// two.
            /// </summary>
            [EnumValueData(Name = "Stock/Teck Min", KeyValue = "1")]
            StockTeckMin,
            /// <summary>
            /// Like StockTeckMin, the label has a slash. The key "2" is the stored code.
            /// </summary>
            [EnumValueData(Name = "ROB/Opr Min", KeyValue = "2")]
            RobOprMin
        }

        /// <summary>
        /// Order Confirmation Types
        /// </summary>
        public enum OrderConfirmationTypes
        {
            /// <summary>
            /// Save as draft
            /// </summary>
            [EnumValueData(Name = "Requisition saved as draft can be edited later.", KeyValue = "Save As Draft")]
            SaveAsDraft,

            /// <summary>
            /// Authorisation
            /// </summary>
            [EnumValueData(Name = "Requisition authorised will be submitted to office.", KeyValue = "Authorise")]
            Authorise,

            /// <summary>
            /// Partial delivery
            /// </summary>
            [EnumValueData(Name = "If you are awaiting remaining parts and expecting them later,\nmark order as Partial Delivery (PD)", KeyValue = "Partial Delivery")]
            PartialDeleivery,

            /// <summary>
            /// Close Order
            /// </summary>
            [EnumValueData(Name = "If you are not expecting any further deliveries, mark\norder as closed (RV)", KeyValue = "Close Order")]
            CloseOrder
        }

        /// <summary>
        /// Order Lines Statistic Type
        /// </summary>
        public enum OrderLinesStatisticType
        {
            /// <summary>
            /// PD. 
            /// </summary>
            [EnumValueData(Name = "PD", KeyValue = "1")]
            PartiallyReceived,

            /// <summary>
            /// RV. 
            /// </summary>
            [EnumValueData(Name = "RV", KeyValue = "2")]
            Received,

            /// <summary>
            /// Not Received. 
            /// </summary>
            [EnumValueData(Name = "Not Rec'd", KeyValue = "3")]
            NotReceived
        }

        /// <summary>
        /// Order Tracker
        /// </summary>
        public enum OrderTracker
        {
            /// <summary>
            /// Created Step
            /// </summary>
            [EnumValueData(Name = "Created", KeyValue = "1")]
            Created,

            /// <summary>
            /// Requested Step
            /// </summary>
            [EnumValueData(Name = "Requested", KeyValue = "2")]
            Requested,

            /// <summary>
            /// Authorised Step
            /// </summary>
            [EnumValueData(Name = "Authorised", KeyValue = "3")]
            Authorised,

            /// <summary>
            /// Ordered Step
            /// </summary>
            [EnumValueData(Name = "Ordered", KeyValue = "4")]
            Ordered,

            /// <summary>
            /// Expected Delivery Step
            /// </summary>
            [EnumValueData(Name = "Expected Delivery", KeyValue = "5")]
            ExpectedDelivery,

            /// <summary>
            /// Partially Received Step
            /// </summary>
            [EnumValueData(Name = "Partially Received", KeyValue = "6")]
            PartiallyReceived,

            /// <summary>
            /// Closed Step
            /// </summary>
            [EnumValueData(Name = "Closed", KeyValue = "7")]
            Closed
        }

        /// <summary>
        /// Part type
        /// </summary>
        public enum PartType
        {
            /// <summary>
            /// Spare
            /// </summary>
            [EnumValueData(Name = "Spare", KeyValue = "SYST00000197")]
            Spare,

            /// <summary>
            /// Consumable
            /// </summary>
            [EnumValueData(Name = "Consumable", KeyValue = "SYST00000198")]
            Consumable,

            /// <summary>
            /// Tools and jigs
            /// </summary>
            [EnumValueData(Name = "Tools and jigs", KeyValue = "SYST00000199")]
            ToolsAndJigs,

            /// Service
            [EnumValueData(Name = "Service", KeyValue = "SYST00000200")]
            Service,

            /// Lube Oil
            [EnumValueData(Name = "Lube Oil", KeyValue = "SYST00000424")]
            LubeOil,
            CatalogueItem,
            NormalPart,
            Normal,
        }

        /// <summary>
        /// Defines the purchase order type
        /// </summary>
        public enum PurchaseOrderType
        {
            /// <summary>
            /// Spare Part
            /// </summary>
            [EnumValueData(Name = "Spare Part", KeyValue = "0")]
            SparePart,

            /// <summary>
            /// Consumable
            /// </summary>
            [EnumValueData(Name = "Consumable", KeyValue = "1")]
            Consumable,

            /// <summary>
            /// Services
            /// </summary>
            [EnumValueData(Name = "Services", KeyValue = "2")]
            Services,

            /// <summary>
            /// Component
            /// </summary>
            [EnumValueData(Name = "Component", KeyValue = "3")]
            Component
        }

        /// <summary>
        /// ROB Statistic Type
        /// </summary>
        public enum ROBStatisticType
        {
            /// <summary>
            /// Brand New. 
            /// </summary>
            [EnumValueData(Name = "New", KeyValue = "1")]
            New,

            /// <summary>
            /// Reconditioned. 
            /// </summary>
            [EnumValueData(Name = "Reconditioned", KeyValue = "2")]
            Reconditioned,

            /// <summary>
            /// Used Not Serviceable/No Value. 
            /// </summary>
            [EnumValueData(Name = "Used (No Value)", KeyValue = "3")]
            UsedOrNoValue,

            /// <summary>
            /// Ship Stock. 
            /// </summary>
            [EnumValueData(Name = "Vessel Stock", KeyValue = "4")]
            VesselStock
        }

        /// <summary>
        /// ScheduleJobIntervalType
        /// </summary>
        public enum ScheduleJobIntervalType
        {
            /// <summary>
            /// Counter Based
            /// </summary>
            [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
            CounterBased,

            /// <summary>
            /// Calendar Based
            /// </summary>
            [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
            CalendarBased,

            /// <summary>
            /// Calendar or Single Counter
            /// </summary>
            [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
            CalendarOrSingleCounter,

            /// <summary>
            /// Calender or Multiple Counters
            /// </summary>
            [EnumValueData(Name = "Calendar or Multiple Counters", KeyValue = "GLAS00000015")]
            CalendarOrMultipleCounters,

            /// <summary>
            /// Multiple Counters
            /// </summary>
            [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
            MultipleCounters,

            /// <summary>
            /// Continuous Monitoring
            /// </summary>
            [EnumValueData(Name = "Continuous Monitoring", KeyValue = "GLAS00000017")]
            ContinuousMonitoring,

            /// <summary>
            /// Running Hours Range
            /// </summary>
            [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
            RunningHoursRange,
            AlarmParameterSet,
            CLoad,
            [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
            Calender = CalendarBased,
            Condition = 10,
            MeterBased,
            Revolutions,
            RevolutionsRange,
            Rundays,
            RunningHours,
            RuntimeHours,
            ShutDownParameterSet,
        }

        /// <summary>
        /// Search Criteria
        /// </summary>
        public enum SearchCriteria
        {
            /// <summary>
            /// Exact Match
            /// </summary>
            [EnumValueData(Name = "Exact Match", KeyValue = "0")]
            ExactMatch,

            /// <summary>
            /// Stars with
            /// </summary>
            [EnumValueData(Name = "Starts With", KeyValue = "1")]
            StartsWith,

            /// <summary>
            /// Contains
            /// </summary>
            [EnumValueData(Name = "Contains", KeyValue = "2")]
            Contains,
        }

        /// <summary>
        /// Spare Type
        /// </summary>
        public enum SpareType
        {
            /// <summary>
            /// All. 
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,

            /// <summary>
            /// Spare Part. 
            /// </summary>
            [EnumValueData(Name = "Spare Part", KeyValue = "0")]
            SparePart,

            /// <summary>
            /// Consumable. 
            /// </summary>
            [EnumValueData(Name = "Consumable", KeyValue = "1")]
            Consumable,
        }

        /// <summary>
        /// Staff Type
        /// </summary>
        public enum StaffType
        {
            /// <summary>
            /// Ship Staff
            /// </summary>
            [EnumValueData(Name = "Ship Staff", KeyValue = "GLAS00000019")]
            ShipStaff,

            /// <summary>
            /// Shore Staff
            /// </summary>
            [EnumValueData(Name = "Shore Staff", KeyValue = "GLAS00000020")]
            ShoreStaff
        }

        /// <summary>
        /// These members have no EnumValueData, so they have no label or key. Helpers that read
        /// that attribute cannot get a Name or KeyValue from them.
        /// </summary>
        public enum TagColors
        {
            /// <summary>
            /// Grey is 0 and the default value of this enum, so an unset color field reads as Grey.
            /// </summary>
            Grey,
            /// <summary>
            /// Orange has the implicit value 1. Reordering the members changes which color any
            /// stored integer maps to.
            /// </summary>
            Orange,
            /// <summary>
            /// Green has the implicit value 2.
            /// </summary>
            Green,

            Yellow
        }
        
        /// <summary>
        /// Tracker Status
        /// </summary>
        public enum TrackerStatus
        {
            /// <summary>
            /// Not Started
            /// </summary>
            NotStarted,

            /// <summary>
            /// Progress
            /// </summary>
            InProgress,

            /// <summary>
            /// Completed
            /// </summary>
            Complete,

            /// <summary>
            /// Error Status
            /// </summary>
            Error,

            /// <summary>
            /// This member has no EnumValueData. Its implicit value, 4, sits between Error and
            /// Closed, so inserting a member earlier in the list shifts it.
            /// </summary>
            Rejected,

            /// <summary>
            /// Order Closed
            /// </summary>
            Closed,
            Completed,
            Pending,
        }

        /// <summary>
        /// Vessel Order Tabs
        /// </summary>
        public enum VesselOrderTabs
        {
            /// <summary>
            /// Order Lines
            /// </summary>
            OrderLines,

            /// <summary>
            /// Order Notes
            /// </summary>
            Notes,

            /// <summary>
            /// Order Memos
            /// </summary>
            Memos,

            /// <summary>
            /// Order AttachMents
            /// </summary>
            AttachMents,

            /// <summary>
            /// Cargo
            /// </summary>
            Cargo
        }

        /// <summary>
        /// Parameter for Vibration Analysis
        /// </summary>
        public enum VibrationAnalysisParameters
        {
            /// <summary>
            /// Drive End
            /// </summary>
            [EnumValueData(Name = "Drive End", KeyValue = "DE")]
            DriveEnd,

            /// <summary>
            /// Non Drive End
            /// </summary>
            [EnumValueData(Name = "Non drive End", KeyValue = "NDE")]
            NondriveEnd,

            /// <summary>
            /// Coupling
            /// </summary>
            [EnumValueData(Name = "Coupling", KeyValue = "COUP")]
            Coupling,

            /// <summary>
            /// Other
            /// </summary>
            [EnumValueData(Name = "Other(s) (Fan drive end)", KeyValue = "OTH")]
            Other
        }

        /// <summary>
        /// Work Basket Category
        /// </summary>
        public enum WorkBasketCategory
        {
            /// Machinery
            [EnumValueData(Name = "Machinery", KeyValue = "MC")]
            Machinery,
            /// Spaces
            [EnumValueData(Name = "Spaces", KeyValue = "SP")]
            Spaces,
            /// Survey
            [EnumValueData(Name = "Survey", KeyValue = "SU")]
            Survey,
            /// Service
            [EnumValueData(Name = "Service", KeyValue = "SR")]
            Service,
            /// Miscellaneous
            [EnumValueData(Name = "Miscellaneous", KeyValue = "MI")]
            Miscellaneous,
            /// Structure
            [EnumValueData(Name = "Structure", KeyValue = "ST")]
            Structure,
            /// Condition Monitoring
            [EnumValueData(Name = "Condition Monitoring", KeyValue = "CM")]
            ConditionMonitoring,
        }

        /// <summary>
        /// Work Basket Department
        /// </summary>
        public enum WorkBasketDepartment
        {
            /// <summary>
            /// Each key is a single letter, and "D" through "A" must stay distinct within this enum
            /// for key lookups to resolve.
            /// </summary>
            [EnumValueData(Name = "Deck", KeyValue = "D")]
            Deck,
            /// <summary>
            /// "E" is the stored code for Engine.
            /// </summary>
            [EnumValueData(Name = "Engine", KeyValue = "E")]
            Engine,
            /// <summary>
            /// "H" is the stored code for Hotel.
            /// </summary>
            [EnumValueData(Name = "Hotel", KeyValue = "H")]
            Hotel,
            /// <summary>
            /// The label text is stored together with the key "G". Changing the label does not
            /// change the stored code.
            /// </summary>
            [EnumValueData(Name = "Gallery", KeyValue = "G")]
            Gallery,
            /// <summary>
            /// "A" is the stored code here and is not tied to the member's position in the list.
            /// </summary>
            [EnumValueData(Name = "Additional", KeyValue = "A")]
            Additional,
        }

        /// <summary>
        /// Work Basket Group By
        /// </summary>
        public enum WorkBasketGroupBy
        {
            /// <summary>
            /// Name and KeyValue are the same, including the space, so the stored key for this
            /// member is "No Grouping" with the space.
            /// </summary>
            [EnumValueData(Name = "No Grouping", KeyValue = "No Grouping")]
            NoGrouping,
            /// <summary>
            /// Every grouping key equals its label. Editing a label would change the stored code
            /// unless the KeyValue is left as it is.
            /// </summary>
            [EnumValueData(Name = "Component", KeyValue = "Component")]
            Component,
            /// <summary>
            /// The key is the text "Responsibility", which appears to line up with the
            /// WorkBasketResponsibility list, but no code here links the two.
            /// </summary>
            [EnumValueData(Name = "Responsibility", KeyValue = "Responsibility")]
            Responsibility,
            /// <summary>
            /// The key is the text "Department".
            /// </summary>
            [EnumValueData(Name = "Department", KeyValue = "Department")]
            Department,
            /// <summary>
            /// The key is the text "Category".
            /// </summary>
            [EnumValueData(Name = "Category", KeyValue = "Category")]
            Category,
            /// <summary>
            /// The key is the text "Priority".
            /// </summary>
            [EnumValueData(Name = "Priority", KeyValue = "Priority")]
            Priority,
            /// <summary>
            /// The key is the text "Status".
            /// </summary>
            [EnumValueData(Name = "Status", KeyValue = "Status")]
            Status,
            /// <summary>
            /// The key is the text "Type" and is the last grouping option.
            /// </summary>
            [EnumValueData(Name = "Type", KeyValue = "Type")]
            Type,
        }

        /// <summary>
        /// Work Basket Class Code Priority
        /// </summary>
        public enum WorkBasketPriority
        {
            /// <summary>
            /// NonCritical is declared first, so its implicit value, 0, is lower than Critical's.
            /// </summary>
            [EnumValueData(Name = "Non Critical", KeyValue = "NC")]
            NonCritical,
            /// <summary>
            /// Critical has the key "C" and the implicit value 1.
            /// </summary>
            [EnumValueData(Name = "Critical", KeyValue = "C")]
            Critical,
        }
        

        /// <summary>
        /// Work Basket Reschedule
        /// </summary>
        public enum WorkBasketReschedule
        {
            /// Reschedule Work Order
            [EnumValueData(Name = "Reschedule WO", KeyValue = "SYST00000153")]
            Reschedule,
            /// Planned For 
            [EnumValueData(Name = "Planned For WO", KeyValue = "SYST00000154")]
            PlannedFor,
            /// Postpone Work Order
            [EnumValueData(Name = "Postpone WO", KeyValue = "SYST00000164")]
            Postpone,
            /// None
            [EnumValueData(Name = "Work Order", KeyValue = "None")]
            WorkOrder,
        }

        /// <summary>
        /// Responsibility
        /// </summary>
        public enum WorkBasketResponsibility
        {
            /// FirstEngineer
            [EnumValueData(Name = "1st Engineer", KeyValue = "1E")]
            FirstEngineer,
            /// SecondEngineer
            [EnumValueData(Name = "2nd Engineer", KeyValue = "2E")]
            SecondEngineer,
            /// ThirdEngineer
            [EnumValueData(Name = "3rd Engineer", KeyValue = "3E")]
            ThirdEngineer,
            /// FourthEngineer
            [EnumValueData(Name = "4th Engineer", KeyValue = "4E")]
            FourthEngineer,
            /// ChiefOfficer
            [EnumValueData(Name = "ChiefOfficer", KeyValue = "CO")]
            ChiefOfficer,
            /// SecondOfficer
            [EnumValueData(Name = "2nd Officer", KeyValue = "2O")]
            SecondOfficer,
            /// ThirdOfficer
            [EnumValueData(Name = "3rd Officer", KeyValue = "3O")]
            ThirdOfficer,
            /// ChiefEngineer
            [EnumValueData(Name = "ChiefEngineer", KeyValue = "CE")]
            ChiefEngineer,
            /// Master
            [EnumValueData(Name = "Master", KeyValue = "MST")]
            Master,
            /// Ratings
            [EnumValueData(Name = "Ratings", KeyValue = "RT")]
            Ratings,
        }

        /// <summary>
        /// Work Basket Status
        /// </summary>
        public enum WorkBasketStatus
        {
            /// Schedule Job
            [EnumValueData(Name = "Schedule Job", KeyValue = "SJ")]
            ScheduleJob,
            /// Work Order
            [EnumValueData(Name = "Work Order", KeyValue = "WO")]
            WorkOrder,
            /// Reported
            [EnumValueData(Name = "Reported", KeyValue = "RP")]
            Reported,
            /// Completed
            [EnumValueData(Name = "Completed", KeyValue = "CP")]
            Completed,
            /// Closed
            [EnumValueData(Name = "Closed", KeyValue = "CL")]
            Closed,
            /// Differed
            [EnumValueData(Name = "Differed", KeyValue = "DF")]
            Differed,
            /// Cancelled
            [EnumValueData(Name = "Cancelled", KeyValue = "CA")]
            Cancelled,
        }

        /// <summary>
        /// Work Basket Type
        /// </summary>
        public enum WorkBasketType
        {
            /// Adjust
            [EnumValueData(Name = "Adjust", KeyValue = "ADJ")]
            Adjust,
            /// Analysis
            [EnumValueData(Name = "Analysis", KeyValue = "ANY")]
            Analysis,
            /// CBM
            [EnumValueData(Name = "CBM", KeyValue = "CBM")]
            CBM,
            /// Check
            [EnumValueData(Name = "Check", KeyValue = "CHK")]
            Check,
            /// Classcode Only
            [EnumValueData(Name = "Classcode Only", KeyValue = "CLS")]
            ClasscodeOnly,
            /// Drydock
            [EnumValueData(Name = "Drydock", KeyValue = "DD")]
            Drydock,
            /// Electrical
            [EnumValueData(Name = "Electrical", KeyValue = "ELE")]
            Electrical,
            /// Inspection
            [EnumValueData(Name = "Inspection", KeyValue = "INS")]
            Inspection,
            /// Lubricate
            [EnumValueData(Name = "Lubricate", KeyValue = "LUB")]
            Lubricate,
            /// Measurments
            [EnumValueData(Name = "Measurments", KeyValue = "MEA")]
            Measurments,
            /// Meggertest
            [EnumValueData(Name = "Meggertest", KeyValue = "MGG")]
            Meggertest,
        }

        /// <summary>
        /// Work Order Condition
        /// </summary>
        public enum WorkOrderCondition
        {
            /// <summary>
            /// Excellent
            /// </summary>
            [EnumValueData(Name = "Excellent", KeyValue = "GLAS00000004")]
            Excellent,

            /// <summary>
            /// Good
            /// </summary>
            [EnumValueData(Name = "Good", KeyValue = "GLAS00000005")]
            Good,

            /// <summary>
            /// Fair
            /// </summary>
            [EnumValueData(Name = "Fair", KeyValue = "GLAS00000006")]
            Fair,

            /// <summary>
            /// Poor
            /// </summary>
            [EnumValueData(Name = "Poor", KeyValue = "GLAS00000007")]
            Poor,

            /// <summary>
            /// VeryPoor
            /// </summary>
            [EnumValueData(Name = "Very Poor", KeyValue = "GLAS00000008")]
            VeryPoor,

            /// <summary>
            /// Unacceptable
            /// </summary>
            [EnumValueData(Name = "Unacceptable", KeyValue = "GLAS00000009")]
            Unacceptable,

            /// <summary>
            /// Serviceable
            /// </summary>
            [EnumValueData(Name = "Servicable", KeyValue = "GLAS00000010")]
            Servicable,

            /// <summary>
            /// Other
            /// </summary>
            [EnumValueData(Name = "Other", KeyValue = "GLAS00000011")]
            Other,
        }

        /// <summary>
        /// Module names the security keys are looked up under
        /// </summary>
        public enum MenuItems
        {
            /// <summary>
            /// Planned Maintenance
            /// </summary>
            PlannedMaintenance,
        }
    }
}
