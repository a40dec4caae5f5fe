/*
 * Declares lookup enumerations nested in the static partial Enumerations class. Most members carry
 * an EnumValueData attribute that pairs a display Name with a KeyValue string. The integer value
 * of a member and its KeyValue are independent of each other: some enums use the member name as
 * the key, some use the integer written as text, and some use a separate code. Any mapping between
 * a stored key and a member therefore has to read the attribute rather than derive one from the
 * other. Members without an explicit value take the previous value plus one, so declaration order
 * matters wherever values are implicit. PositionDirectionTypes adds two more attributes that carry
 * angles alongside its key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Values are implicit and run 0 to 4 in declaration order, so inserting a member above
        /// another renumbers everything below it. The KeyValue codes do not follow those integers.
        /// </summary>
        public enum POSAuditLogEventType
        {
            [EnumValueData(Name = "Event Acknowledged by Vessel", KeyValue = "GLAS00000011")]
            EventAcknowledgedByVessel,
            [EnumValueData(Name = "Event Acknowledged by Office", KeyValue = "GLAS00000012")]
            EventAcknowledgedByOffice,
            /// <summary>
            /// Unlike its neighbours, this Name has no spaces and matches the member identifier, so
            /// any label taken from the attribute shows it as one word.
            /// </summary>
            [EnumValueData(Name = "CommentsUpdated", KeyValue = "GLAS00000014")]
            CommentsUpdated,
            [EnumValueData(Name = "Vessel comments updated", KeyValue = "GLAS00000016")]
            VesselCommentsUpdated,
            [EnumValueData(Name = "Office comments updated", KeyValue = "GLAS00000017")]
            OfficeCommentsUpdated,
        }

        /// <summary>
        /// Explicit values 0 to 4 pin each part type to a fixed integer, so reordering these lines
        /// does not change what a stored number means.
        /// </summary>
        public enum PartTypeLookup
        {
            [EnumValueData(Name = "Spare", KeyValue = "SYST00000197")]
            Spare = 0,
            [EnumValueData(Name = "Consumable", KeyValue = "SYST00000198")]
            Consumable = 1,
            [EnumValueData(Name = "Tools and jigs", KeyValue = "SYST00000199")]
            ToolsAndJigs = 2,
            [EnumValueData(Name = "Service", KeyValue = "SYST00000200")]
            Service = 3,
            [EnumValueData(Name = "Lube Oil", KeyValue = "SYST00000424")]
            LubeOil = 4,
        }

        /// <summary>
        /// Explicit values 0 to 5 fix each status's integer regardless of line order. The KeyValue
        /// strings are separate codes and cannot be computed from the integer.
        /// </summary>
        public enum PeriodStatusEnum
        {
            [EnumValueData(Name = "Draft", KeyValue = "GLAS00000044")]
            Draft = 0,
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "GLAS00000045")]
            AwaitingApproval = 1,
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000046")]
            Approved = 2,
            [EnumValueData(Name = "Submitted to Client", KeyValue = "GLAS00000047")]
            SubmittedToClient = 3,
            [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000048")]
            Rejected = 4,
            [EnumValueData(Name = "Closed", KeyValue = "GLAS00000075")]
            Closed = 5,
        }

        /// <summary>
        /// Every attributed member here uses its own identifier as KeyValue, so a key can be
        /// matched directly against the member name; only Name carries spaced or different wording.
        /// All values are implicit, counting from TechnicalPartsBelowMinimum = 0 to
        /// NotOrderedSpares = 44 and OrdersWithPurchase = 51. A member inserted anywhere shifts
        /// every later number, including those of the unattributed members at the end.
        /// </summary>
        public enum PlannedMaintenanceType
        {
            [EnumValueData(Name = "Technical Parts Below Minimum", KeyValue = "TechnicalPartsBelowMinimum")]
            TechnicalPartsBelowMinimum,
            [EnumValueData(Name = "Operational Parts Below Minimum", KeyValue = "OperationalPartsBelowMinimum")]
            OperationalPartsBelowMinimum,
            /// <summary>
            /// Name "Due" also appears on DaughterDue, and "Overdue" also appears on
            /// DaughterOverdue, so display names in this enum are not unique; KeyValue is the field
            /// that tells these members apart.
            /// </summary>
            [EnumValueData(Name = "Due", KeyValue = "Due")]
            Due,
            [EnumValueData(Name = "OverduePeriod", KeyValue = "OverduePeriod")]
            OverduePeriod,
            [EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
            Overdue,
            [EnumValueData(Name = "Office Approval", KeyValue = "OfficeApproval")]
            OfficeApproval,
            [EnumValueData(Name = "Vessel Approval", KeyValue = "VesselApproval")]
            VesselApproval,
            [EnumValueData(Name = "Pending Calendar Job Reschedule", KeyValue = "CalendarJobReschedule")]
            CalendarJobReschedule,
            [EnumValueData(Name = "Pending Counter Job Reschedule", KeyValue = "CounterJobReschedule")]
            CounterJobReschedule,
            [EnumValueData(Name = "Job Type", KeyValue = "JobType")]
            JobType,
            [EnumValueData(Name = "Being Processed", KeyValue = "BeingProcessed")]
            BeingProcessed,
            [EnumValueData(Name = "Ordered", KeyValue = "Ordered")]
            Ordered,
            [EnumValueData(Name = "Delivery On The Way", KeyValue = "DeliveryOnTheWay")]
            DeliveryOnTheWay,
            [EnumValueData(Name = "CriticalDue", KeyValue = "CriticalDue")]
            CriticalDue,
            [EnumValueData(Name = "NonCriticalDue", KeyValue = "NonCriticalDue")]
            NonCriticalDue,
            [EnumValueData(Name = "CriticalOverdue", KeyValue = "CriticalOverdue")]
            CriticalOverdue,
            [EnumValueData(Name = "NonCriticalOverdue", KeyValue = "NonCriticalOverdue")]
            NonCriticalOverdue,
            [EnumValueData(Name = "CriticalOverduePeriod", KeyValue = "CriticalOverduePeriod")]
            CriticalOverduePeriod,
            [EnumValueData(Name = "NonCriticalOverduePeriod", KeyValue = "NonCriticalOverduePeriod")]
            NonCriticalOverduePeriod,
            [EnumValueData(Name = "ShipsWOPlanned", KeyValue = "ShipsWOPlanned")]
            ShipsWOPlanned,
            [EnumValueData(Name = "Total Reliability Indicator", KeyValue = "TotalReliabilityIndicator")]
            TotalReliabilityIndicator,
            [EnumValueData(Name = "Below Percent", KeyValue = "BelowPercent")]
            BelowPercent,
            [EnumValueData(Name = "From Percent", KeyValue = "FromPercent")]
            FromPercent,
            [EnumValueData(Name = "Pending Report Performance", KeyValue = "ReportPerformance")]
            ReportPerformance,
            [EnumValueData(Name = "Request Additional Info", KeyValue = "RequestAdditionalInfo")]
            RequestAdditionalInfo,
            /// <summary>
            /// DaughterDue = 25 and DaughterOverdue = 26 reuse the plain labels of Due (2) and
            /// Overdue (4), so a lookup by Name can land on either member of each pair.
            /// </summary>
            [EnumValueData(Name = "Due", KeyValue = "DaughterDue")]
            DaughterDue,
            [EnumValueData(Name = "Overdue", KeyValue = "DaughterOverdue")]
            DaughterOverdue,
            [EnumValueData(Name = "Overdue Period", KeyValue = "DaughterPriorOverdue")]
            DaughterPriorOverdue,
            [EnumValueData(Name = "Daughter WO Due", KeyValue = "DaughterWODue")]
            DaughterWODue,
            [EnumValueData(Name = "Daughter WO Overdue", KeyValue = "DaughterWOOverdue")]
            DaughterWOOverdue,
            [EnumValueData(Name = "Daughter WO Overdue Prior", KeyValue = "DaughterWOOverduePrior")]
            DaughterWOOverduePrior,
            [EnumValueData(Name = "Daughter Defect Overdue", KeyValue = "DaughterDefectOverdue")]
            DaughterDefectOverdue,
            [EnumValueData(Name = "Daughter Defect Open", KeyValue = "DaughterDefectOpen")]
            DaughterDefectOpen,
            [EnumValueData(Name = "Daughter Inspection Outstanding", KeyValue = "DaughterInspectionOutstanding")]
            DaughterInspectionOutstanding,
            [EnumValueData(Name = "Daughter Inspection Overdue", KeyValue = "DaughterInspectionOverdue")]
            DaughterInspectionOverdue,
            [EnumValueData(Name = "Daughter Certificate Mandatory", KeyValue = "DaughterCertificateMandatory")]
            DaughterCertificateMandatory,
            [EnumValueData(Name = "Daughter Certificate Non Mandatory", KeyValue = "DaughterCertificateNonMandatory")]
            DaughterCertificateNonMandatory,
            [EnumValueData(Name = "Daughter Certificate Stop Sailing", KeyValue = "DaughterCertificateStopSailing")]
            DaughterCertificateStopSailing,
            [EnumValueData(Name = "Critical Work Order Current Month Overdue", KeyValue = "CriticalWorkOrderCurrentMonthOverdue")]
            CriticalWorkOrderCurrentMonthOverdue,
            [EnumValueData(Name = "Critical Work Order Prior Month Overdue", KeyValue = "CriticalWorkOrderPriorMonthOverdue")]
            CriticalWorkOrderPriorMonthOverdue,
            [EnumValueData(Name = "Critical Work Order Due", KeyValue = "CriticalWorkOrderDue")]
            CriticalWorkOrderDue,
            [EnumValueData(Name = "Non Critical Work Order Current Month Overdue", KeyValue = "NonCriticalWorkOrderCurrentMonthOverdue")]
            NonCriticalWorkOrderCurrentMonthOverdue,
            [EnumValueData(Name = "Non Critical Work Order Prior Month Overdue", KeyValue = "NonCriticalWorkOrderPriorMonthOverdue")]
            NonCriticalWorkOrderPriorMonthOverdue,
            [EnumValueData(Name = "Non Critical Work Order Due", KeyValue = "NonCriticalWorkOrderDue")]
            NonCriticalWorkOrderDue,
            [EnumValueData(Name = "Not Ordered Spares", KeyValue = "NotOrderedSpares")]
            NotOrderedSpares,

            /// <summary>
            /// The last seven members carry no EnumValueData, so they have neither a Name nor a
            /// KeyValue from the attribute. They still take implicit values 45 to 51, following
            /// NotOrderedSpares = 44.
            /// </summary>
            VesselMaintenance,
            RSOverdue,
            CalendarJobsDue,
            OpenOrder,
            OutstandingAction,
            CloseInvoiceOutstanding,
            OrdersWithPurchase,
        }

        /// <summary>
        /// In the four PoolConfigurationTab enums the KeyValue is the member's integer written as
        /// text; for example, All = 2 has key "2". A changed number needs its key changed to match,
        /// or key and integer lookups will disagree.
        /// </summary>
        public enum PoolConfigurationTabApprovalType
        {
            [EnumValueData(Name = "None", KeyValue = "0")]
            None = 0,
            [EnumValueData(Name = "Only New & Promotion", KeyValue = "1")]
            OnlyNewAndPromotion = 1,
            [EnumValueData(Name = "All", KeyValue = "2")]
            All = 2,
        }

        /// <summary>
        /// Two explicit values, 0 and 1, each mirrored as "0" and "1" in KeyValue.
        /// </summary>
        public enum PoolConfigurationTabApprovedBy
        {
            [EnumValueData(Name = "Superintendent", KeyValue = "0")]
            Superintendent = 0,
            [EnumValueData(Name = "Client", KeyValue = "1")]
            Client = 1,
        }

        /// <summary>
        /// Coverage levels run 0 to 3, with each KeyValue repeating the integer as text.
        /// </summary>
        public enum PoolConfigurationTabCoverageType
        {
            [EnumValueData(Name = "Vessel", KeyValue = "0")]
            Vessel = 0,
            [EnumValueData(Name = "Department", KeyValue = "1")]
            Department = 1,
            [EnumValueData(Name = "Category", KeyValue = "2")]
            Category = 2,
            [EnumValueData(Name = "Rank", KeyValue = "3")]
            Rank = 3,
        }

        /// <summary>
        /// Name holds shortened display text with punctuation, while KeyValue stays the numeric
        /// text. For example, RestrictedAndEscalated = 2 carries key "2" and Name "Restricted &amp;
        /// Esc.".
        /// </summary>
        public enum PoolConfigurationTabRuleType
        {
            [EnumValueData(Name = "Open", KeyValue = "0")]
            Open = 0,
            [EnumValueData(Name = "Restricted", KeyValue = "1")]
            Restricted = 1,
            [EnumValueData(Name = "Restricted & Esc.", KeyValue = "2")]
            RestrictedAndEscalated = 2,
            [EnumValueData(Name = "Open-Esc", KeyValue = "3")]
            OpenEsc = 3,
        }

        /// <summary>
        /// Values are implicit, 0 to 3 in declaration order. KeyValue repeats the display text
        /// rather than the identifier.
        /// </summary>
        public enum PortKanbanState
        {
            [EnumValueData(Name = "Recommended", KeyValue = "Recommended")]
            Recommended,
            [EnumValueData(Name = "Planned", KeyValue = "Planned")]
            Planned,
            /// <summary>
            /// The key "In Progress" contains a space, so it is not equal to the member name
            /// InProgress. Comparing keys to identifiers fails for this member alone in the enum.
            /// </summary>
            [EnumValueData(Name = "In Progress", KeyValue = "In Progress")]
            InProgress,
            [EnumValueData(Name = "Completed", KeyValue = "Completed")]
            Completed,
        }

        /// <summary>
        /// KeyValue holds short letter codes that differ from the member names, so the attribute,
        /// not the identifier, links a location type to its key. The integers 0 to 4 are explicit.
        /// </summary>
        public enum PortLocationType
        {
            [EnumValueData(Name = "Floating Production Storage and Offloading", KeyValue = "LOC")]
            FPSO = 0,
            [EnumValueData(Name = "Way Points", KeyValue = "OPL")]
            WayPoints = 1,
            [EnumValueData(Name = "Offshore Installation", KeyValue = "PLC")]
            OffshoreInstallation = 2,
            /// <summary>
            /// The display Name "Port" is shorter than the identifier MarinePort, so text shown to
            /// users does not match the member name.
            /// </summary>
            [EnumValueData(Name = "Port", KeyValue = "PRT")]
            MarinePort = 3,
            [EnumValueData(Name = "Wind Farm", KeyValue = "WF")]
            WindFarm = 4,
        }

        /// <summary>
        /// Several members are aliases declared by assigning another member, so they share its
        /// integer: PortActivity = 0, Certificate = 1, CrewLineUp = 3 and CrewChanges = 6. Because
        /// values repeat, Enum.GetName or ToString on such a value may return either name. A switch
        /// over this enum also cannot list both an original and its alias as separate cases. Values
        /// 9, 10, 12 and 13 belong to no member.
        /// </summary>
        public enum PortPlanningModules
        {
            [EnumValueData(Name = "PortActivities", KeyValue = "PortActivities")]
            PortActivities = 0,
            [EnumValueData(Name = "Certificates", KeyValue = "Certificates")]
            Certificates = 1,
            [EnumValueData(Name = "Orders", KeyValue = "Orders")]
            Orders = 2,
            [EnumValueData(Name = "CrewLineup", KeyValue = "CrewLineup")]
            CrewLineup = 3,
            [EnumValueData(Name = "EnvironmentalWaste", KeyValue = "EnvironmentalWaste")]
            EnvironmentalWaste = 4,
            [EnumValueData(Name = "InspectionPortActivities", KeyValue = "InspectionPortActivities")]
            InspectionPortActivities = 5,
            [EnumValueData(Name = "CrewChange", KeyValue = "CrewChange")]
            CrewChange = 6,
            [EnumValueData(Name = "LandingForm", KeyValue = "LandingForm")]
            LandingForm = 7,
            [EnumValueData(Name = "DefectManager", KeyValue = "DefectManager")]
            DefectManager = 8,
            /// <summary>
            /// Each alias repeats the attribute of the member it copies, so reading Name and
            /// KeyValue through either identifier gives the same result.
            /// </summary>
            [EnumValueData(Name = "PortActivities", KeyValue = "PortActivities")]
            PortActivity = PortActivities,
            [EnumValueData(Name = "Certificates", KeyValue = "Certificates")]
            Certificate = Certificates,
            /// <summary>
            /// Contracts jumps to 11, leaving 9 and 10 unassigned. It has no EnumValueData, so it
            /// has no attribute Name or KeyValue.
            /// </summary>
            Contracts = 11,
            [EnumValueData(Name = "CrewChange", KeyValue = "CrewChange")]
            CrewChanges = CrewChange,
            [EnumValueData(Name = "CrewLineup", KeyValue = "CrewLineup")]
            CrewLineUp = CrewLineup,
            /// <summary>
            /// Defects = 14 restarts the count, so ExpectedDeliveries, Inspection, Inspections and
            /// Lineup take 15, 16, 17 and 18. None of these five members carries EnumValueData, and
            /// 12 and 13 stay unused.
            /// </summary>
            Defects = 14,
            ExpectedDeliveries,
            Inspection,
            Inspections,
            Lineup,
        }

        /// <summary>
        /// Values 0 to 48 are explicit. Every attributed member uses its identifier for both Name
        /// and KeyValue, so key, label and member name all match for those entries.
        /// </summary>
        public enum PosAttributeLookupCode
        {
            [EnumValueData(Name = "FuelType", KeyValue = "FuelType")]
            FuelType = 0,
            [EnumValueData(Name = "FreshWaterType", KeyValue = "FreshWaterType")]
            FreshWaterType = 1,
            [EnumValueData(Name = "LubOilType", KeyValue = "LubOilType")]
            LubOilType = 2,
            [EnumValueData(Name = "WasteType", KeyValue = "WasteType")]
            WasteType = 3,
            [EnumValueData(Name = "WasteROBBreakDown", KeyValue = "WasteROBBreakDown")]
            WasteROBBreakDown = 4,
            [EnumValueData(Name = "FreshWaterROBBreakDown", KeyValue = "FreshWaterROBBreakDown")]
            FreshWaterROBBreakDown = 5,
            [EnumValueData(Name = "LubOilROBBreakDown", KeyValue = "LubOilROBBreakDown")]
            LubOilROBBreakDown = 6,
            [EnumValueData(Name = "TankCapacity", KeyValue = "TankCapacity")]
            TankCapacity = 7,
            [EnumValueData(Name = "PreviousROB", KeyValue = "PreviousROB")]
            PreviousROB = 8,
            [EnumValueData(Name = "BallastWaterType", KeyValue = "BallastWaterType")]
            BallastWaterType = 9,
            [EnumValueData(Name = "BallastBreakDown", KeyValue = "BallastBreakDown")]
            BallastBreakDown = 10,
            [EnumValueData(Name = "PreviousEventsData", KeyValue = "PreviousEventsData")]
            PreviousEventsData = 11,
            [EnumValueData(Name = "BreakInPassageType", KeyValue = "BreakInPassageType")]
            BreakInPassageType = 12,
            [EnumValueData(Name = "ConsumptionCategory", KeyValue = "ConsumptionCategory")]
            ConsumptionCategory = 13,
            [EnumValueData(Name = "NoonSynopsisType", KeyValue = "NoonSynopsisType")]
            NoonSynopsisType = 14,
            [EnumValueData(Name = "SignificantCurrent", KeyValue = "SignificantCurrent")]
            SignificantCurrent = 15,
            [EnumValueData(Name = "OffHireApplicable", KeyValue = "OffHireApplicable")]
            OffHireApplicable = 16,
            [EnumValueData(Name = "PortActivityCategory", KeyValue = "PortActivityCategory")]
            PortActivityCategory = 17,
            [EnumValueData(Name = "PortPlanningStatus", KeyValue = "PortPlanningStatus")]
            PortPlanningStatus = 18,
            [EnumValueData(Name = "UTCMapping", KeyValue = "UTCMapping")]
            UTCMapping = 19,
            [EnumValueData(Name = "RouteChangeReason", KeyValue = "RouteChangeReason")]
            RouteChangeReason = 20,
            [EnumValueData(Name = "Specifics", KeyValue = "Specifics")]
            Specifics = 21,
            [EnumValueData(Name = "ReasonForDifference", KeyValue = "ReasonForDifference")]
            ReasonForDifference = 22,
            [EnumValueData(Name = "CharterOrderType", KeyValue = "CharterOrderType")]
            CharterOrderType = 23,
            [EnumValueData(Name = "MasterOrderReason", KeyValue = "MasterOrderReason")]
            MasterOrderReason = 24,
            [EnumValueData(Name = "CargoLoadType", KeyValue = "CargoLoadType")]
            CargoLoadType = 25,
            [EnumValueData(Name = "TCType", KeyValue = "TCType")]
            TCType = 26,
            [EnumValueData(Name = "FuelCorrectionType", KeyValue = "FuelCorrectionType")]
            FuelCorrectionType = 27,
            [EnumValueData(Name = "FuelCorrectionTypeAttribute", KeyValue = "FuelCorrectionTypeAttribute")]
            FuelCorrectionTypeAttribute = 28,
            [EnumValueData(Name = "FuelCorrectionUnit", KeyValue = "FuelCorrectionUnit")]
            FuelCorrectionUnit = 29,
            [EnumValueData(Name = "STSActivityType", KeyValue = "STSActivityType")]
            STSActivityType = 30,
            [EnumValueData(Name = "FuelCorrectionCategory", KeyValue = "FuelCorrectionCategory")]
            FuelCorrectionCategory = 31,
            [EnumValueData(Name = "FuelCorrectionCategoryType", KeyValue = "FuelCorrectionCategoryType")]
            FuelCorrectionCategoryType = 32,
            [EnumValueData(Name = "FuelCorrectionCategorySubType", KeyValue = "FuelCorrectionCategorySubType")]
            FuelCorrectionCategorySubType = 33,
            [EnumValueData(Name = "ImportCIIStatusType", KeyValue = "ImportCIIStatusType")]
            ImportCIIStatusType = 34,
            [EnumValueData(Name = "CIICargoDischargeSetupCategory", KeyValue = "CIICargoDischargeSetupCategory")]
            CIICargoDischargeSetupCategory = 35,
            [EnumValueData(Name = "CIICargoDischargeSetupType", KeyValue = "CIICargoDischargeSetupType")]
            CIICargoDischargeSetupType = 36,
            [EnumValueData(Name = "ContainerConsumptionType", KeyValue = "ContainerConsumptionType")]
            ContainerConsumptionType = 37,
            [EnumValueData(Name = "OfficeVerificationResponse", KeyValue = "OfficeVerificationResponse")]
            OfficeVerificationResponse = 38,
            [EnumValueData(Name = "POSActivityStatus", KeyValue = "POSActivityStatus")]
            POSActivityStatus = 39,
            [EnumValueData(Name = "ResponsibilitySource", KeyValue = "ResponsibilitySource")]
            ResponsibilitySource = 40,
            [EnumValueData(Name = "DaughterLaunchReturnType", KeyValue = "DaughterLaunchReturnType")]
            DaughterLaunchReturnType = 41,
            [EnumValueData(Name = "CrewType", KeyValue = "CrewType")]
            CrewType = 42,
            /// <summary>
            /// From IMO onward the members carry no EnumValueData and keep explicit numbers 43 to
            /// 48.
            /// </summary>
            IMO = 43,
            OffHireType = 44,
            GLASOFFH = 45,
            PPAStatus = 46,
            PPAActivityType = 47,
            PortPlanningActivity = 48,
            /// <summary>
            /// OffhireType takes 49 as the successor of PortPlanningActivity = 48. It differs from
            /// OffHireType (44) only in letter case, so a case-insensitive parse by name cannot
            /// tell the two apart, while a case-sensitive parse or the integer can.
            /// </summary>
            OffhireType,
        }

        /// <summary>
        /// Eight directions plus NoInfo, each carrying three attributes. WindDirectionDeg steps
        /// clockwise by 45 from Ahead 0 through Starbow 45, Starboard 90, Starquarter 135, Stern
        /// 180, PortQuarter 225 and Port 270 to PortBow 315. WaveAngle equals that degree minus
        /// 360: Starboard 90 gives -270 and Port 270 gives -90. Ahead is the exception and uses 0
        /// rather than -360. KeyValue is the integer plus one as text, and Name starts with the
        /// same two-digit number, so Stern = 0 has key "1" and Name "01 Stern".
        /// </summary>
        public enum PositionDirectionTypes
        {
            /// <summary>
            /// IsDiagonalWave is true only for PortQuarter, Starquarter, PortBow and Starbow, the
            /// directions at odd multiples of 45 degrees. IsEastWestWave is true only for Port and
            /// Starboard, and the diagonal entries leave it unassigned. WindAngle does not follow
            /// WindDirectionDeg; Stern, Starquarter and Port all use 0.
            /// </summary>
            [WindDirectionGraphParameters(WindAngle = 0d, WaveAngle = -180d, IsDiagonalWave = false, IsEastWestWave = false)]
            [WindDirection(WindDirectionDeg = 180d)]
            [EnumValueData(Name = "01 Stern", KeyValue = "1")]
            Stern,

            [WindDirectionGraphParameters(WindAngle = 90d, WaveAngle = -135d, IsDiagonalWave = true)]
            [WindDirection(WindDirectionDeg = 225d)]
            [EnumValueData(Name = "02 PortQuarter", KeyValue = "2")]
            PortQuarter,

            [WindDirectionGraphParameters(WindAngle = 0d, WaveAngle = -225d, IsDiagonalWave = true)]
            [WindDirection(WindDirectionDeg = 135d)]
            [EnumValueData(Name = "03 Starquarter", KeyValue = "3")]
            Starquarter,

            [WindDirectionGraphParameters(WindAngle = 0d, WaveAngle = -90d, IsDiagonalWave = false, IsEastWestWave = true)]
            [WindDirection(WindDirectionDeg = 270d)]
            [EnumValueData(Name = "04 Port", KeyValue = "4")]
            Port,

            [WindDirectionGraphParameters(WindAngle = 180d, WaveAngle = -270d, IsDiagonalWave = false, IsEastWestWave = true)]
            [WindDirection(WindDirectionDeg = 90d)]
            [EnumValueData(Name = "05 Starboard", KeyValue = "5")]
            Starboard,

            [WindDirectionGraphParameters(WindAngle = 180d, WaveAngle = -45d, IsDiagonalWave = true)]
            [WindDirection(WindDirectionDeg = 315d)]
            [EnumValueData(Name = "06 PortBow", KeyValue = "6")]
            PortBow,

            [WindDirectionGraphParameters(WindAngle = 270d, WaveAngle = -315d, IsDiagonalWave = true)]
            [WindDirection(WindDirectionDeg = 45d)]
            [EnumValueData(Name = "07 Starbow", KeyValue = "7")]
            Starbow,

            /// <summary>
            /// Ahead's WaveAngle of 0 breaks the minus-360 pattern of the other directions. Its
            /// WindAngle of 180 is shared with Starboard and PortBow.
            /// </summary>
            [WindDirectionGraphParameters(WindAngle = 180d, WaveAngle = 0d, IsDiagonalWave = false, IsEastWestWave = false)]
            [WindDirection(WindDirectionDeg = 0d)]
            [EnumValueData(Name = "08 Ahead", KeyValue = "8")]
            Ahead,

            /// <summary>
            /// WindAngle is null only here, so code reading that property has to handle a missing
            /// angle. WindDirectionDeg is 0, the same as Ahead, so the degree alone cannot separate
            /// NoInfo from Ahead; the member itself or its key "9" must be checked.
            /// </summary>
            [WindDirectionGraphParameters(WindAngle = null)]
            [WindDirection(WindDirectionDeg = 0d)]
            [EnumValueData(Name = "09 No Info", KeyValue = "9")]
            NoInfo

        }

        /// <summary>
        /// The member identifiers are short letter codes, and the readable label exists only in the
        /// attribute Name. Values 0 to 7 are explicit.
        /// </summary>
        public enum PpmJobStatus
        {
            [EnumValueData(Name = "Work Order", KeyValue = "GLAS00000002")]
            WO = 0,
            [EnumValueData(Name = "Reported Work Order", KeyValue = "GLAS00000003")]
            RP = 1,
            [EnumValueData(Name = "Complete Work Order", KeyValue = "GLAS00000004")]
            CP = 2,
            [EnumValueData(Name = "Closed", KeyValue = "GLAS00000005")]
            CLS = 3,
            [EnumValueData(Name = "Ships Work Order", KeyValue = "GLAS00000008")]
            SWO = 4,
            [EnumValueData(Name = "Re-Opened Work Order", KeyValue = "GLAS00000015")]
            RO = 5,
            /// <summary>
            /// RS and DWO use the same KeyValue strings as VesselCommentsUpdated and
            /// OfficeCommentsUpdated in POSAuditLogEventType. A KeyValue therefore identifies a
            /// member only together with its enum type.
            /// </summary>
            [EnumValueData(Name = "Reschedule - Requested", KeyValue = "GLAS00000016")]
            RS = 6,
            [EnumValueData(Name = "Defect Work Order", KeyValue = "GLAS00000017")]
            DWO = 7,
        }

        /// <summary>
        /// Email = 0 and Fax = 1 are explicit, and KeyValue equals the identifier, so either the
        /// integer or the key string maps back to exactly one member.
        /// </summary>
        public enum PreferredCommEnum
        {
            [EnumValueData(Name = "Email", KeyValue = "Email")]
            Email = 0,
            [EnumValueData(Name = "Fax", KeyValue = "Fax")]
            Fax = 1,
        }
    }
}
