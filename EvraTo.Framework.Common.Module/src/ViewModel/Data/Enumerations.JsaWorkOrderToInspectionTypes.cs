/*
 * Groups lookup enumerations as nested members of the static partial class Enumerations, so
 * callers reach them as Enumerations.X. Most members carry an EnumValueData attribute with a Name
 * of readable words and a KeyValue string. The KeyValue is never computed from the member's
 * number, and its form differs from enum to enum: member-like words, short digit strings, or
 * prefixed codes. Several enums declare alias members that reuse an existing value, and some mix
 * explicit and implicit values, so a member's number can depend on where it sits. Members without
 * the attribute have no Name or KeyValue of their own.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Only two distinct values exist here. PendingWO and PendingWorkOrder are both 0, and
        /// LinkedWO and LinkedWorkOrder are both 1.
        /// </summary>
        public enum JSAWorkOrderDetails
        {
            [EnumValueData(Name = "Pending WO", KeyValue = "001")]
            PendingWO = 0,
            [EnumValueData(Name = "Linked WO", KeyValue = "002")]
            LinkedWO = 1,
            /// <summary>
            /// The alias fields share the value but not the attribute, because attributes belong to
            /// each field. Reflecting on the LinkedWorkOrder field finds no EnumValueData. When a
            /// value has two names, Enum.ToString returns one of them, and which one is not
            /// guaranteed, so matching on the text name should accept both.
            /// </summary>
            LinkedWorkOrder = LinkedWO,
            PendingWorkOrder = PendingWO,
        }

        /// <summary>
        /// Values run 0 to 5 in order. OfficeApproval then jumps to 7, so no member has the value
        /// 6. PermitInfo has no initializer and takes 7 + 1 = 8.
        /// </summary>
        public enum JsaAttributeLookupCode
        {
            [EnumValueData(Name = "SafetyPrecaution", KeyValue = "SafetyPrecaution")]
            SafetyPrecaution = 0,
            [EnumValueData(Name = "PermitType", KeyValue = "PermitType")]
            PermitType = 1,
            [EnumValueData(Name = "Status", KeyValue = "Status")]
            Status = 2,
            [EnumValueData(Name = "TorvalixStatus", KeyValue = "TorvalixStatus")]
            TorvalixStatus = 3,
            [EnumValueData(Name = "CommunicationProtocol", KeyValue = "CommunicationProtocol")]
            CommunicationProtocol = 4,
            [EnumValueData(Name = "CrewMeetingGuidelines", KeyValue = "CrewMeetingGuidelines")]
            CrewMeetingGuidelines = 5,
            /// <summary>
            /// CommunicationProtocols is an alias for 4 and repeats CommunicationProtocol's
            /// attribute, so reflecting on either field yields the same Name and KeyValue.
            /// </summary>
            [EnumValueData(Name = "CommunicationProtocol", KeyValue = "CommunicationProtocol")]
            CommunicationProtocols = CommunicationProtocol,
            /// <summary>
            /// OfficeApproval and PermitInfo carry no EnumValueData, so a lookup of Name or
            /// KeyValue on them finds nothing.
            /// </summary>
            OfficeApproval = 7,
            PermitInfo,
            /// <summary>
            /// SafetyPrecautions aliases 0 and copies SafetyPrecaution's attribute. Because it is
            /// declared last, it leaves PermitInfo at 8. A new member added below it without an
            /// initializer would take 0 + 1 = 1, which is PermitType's value.
            /// </summary>
            [EnumValueData(Name = "SafetyPrecaution", KeyValue = "SafetyPrecaution")]
            SafetyPrecautions = SafetyPrecaution,
        }

        /// <summary>
        /// KeyValue is the numeric value plus one, as text. Standard is 0 with key "1", and
        /// WhatIfScenario is 2 with key "3". Converting between number and key needs that offset;
        /// the number's own text does not match the key.
        /// </summary>
        public enum MasterPlannerSolveType
        {
            [EnumValueData(Name = "Standard", KeyValue = "1")]
            Standard = 0,
            [EnumValueData(Name = "Critical Berth", KeyValue = "2")]
            CriticalBerth = 1,
            [EnumValueData(Name = "What If Scenario", KeyValue = "3")]
            WhatIfScenario = 2
        }
        /// <summary>
        /// The key offset is the same as in MasterPlannerSolveType: ManningFactor is 3 with key
        /// "4". The values are 0 to 3 in sequence with no Flags attribute, so OR-ing them gives no
        /// distinct combinations. For example, CriticalBerths | Slots is 3, which is also
        /// ManningFactor.
        /// </summary>
        public enum MasterPlannerPlanningCellFlags
        {
            [EnumValueData(Name = "Berth To Solve", KeyValue = "1")]
            BerthToSolve = 0,
            [EnumValueData(Name = "Critical Berths", KeyValue = "2")]
            CriticalBerths = 1,
            [EnumValueData(Name = "Slots", KeyValue = "3")]
            Slots = 2,
            [EnumValueData(Name = "Manning Factor", KeyValue = "4")]
            ManningFactor = 3
        }

        /// <summary>
        /// The keys are opaque prefixed codes. The numbers 0 and 1 bear no relation to them.
        /// </summary>
        public enum MarketPlaceOrderConfirmation
        {
            [EnumValueData(Name = "Draft", KeyValue = "SYST00000325")]
            Draft = 0,
            [EnumValueData(Name = "Tender Awaiting Review", KeyValue = "SYST00000326")]
            TenderAwaitingReview = 1
        }

        /// <summary>
        /// Only the first twelve members, values 0 to 11, have attributes. Their keys rise with the
        /// value but jump after GLAS00000335, so a key cannot be computed from the member.
        /// </summary>
        public enum MarketPlaceTextEnum
        {
            [EnumValueData(Name = "MarketPlaceEnabledTag", KeyValue = "GLAS00000327")]
            MarketPlaceEnabledTag = 0,
            [EnumValueData(Name = "MarketPlaceActivatedTag", KeyValue = "GLAS00000328")]
            MarketPlaceActivatedTag = 1,
            [EnumValueData(Name = "ConfirmPartDetailOverwriteNote", KeyValue = "GLAS00000329")]
            ConfirmPartDetailOverwriteNote = 2,
            [EnumValueData(Name = "MarketPlaceCatalogNote", KeyValue = "GLAS00000330")]
            MarketPlaceCatalogNote = 3,
            [EnumValueData(Name = "BrowseInventoryImportantNote", KeyValue = "GLAS00000331")]
            BrowseInventoryImportantNote = 4,
            [EnumValueData(Name = "OrderedThroughMarketPlaceTag", KeyValue = "GLAS00000332")]
            OrderedThroughMarketPlaceTag = 5,
            [EnumValueData(Name = "MarketPlaceUOMDifferentAlertMessage", KeyValue = "GLAS00000333")]
            MarketPlaceUOMDifferentAlertMessage = 6,
            [EnumValueData(Name = "MarketPlaceItemMappedText", KeyValue = "GLAS00000334")]
            MarketPlaceItemMappedText = 7,
            [EnumValueData(Name = "RequisitionSummaryStepMarketPlaceItemAddedText", KeyValue = "GLAS00000335")]
            RequisitionSummaryStepMarketPlaceItemAddedText = 8,
            [EnumValueData(Name = "MarketPlaceCatalogNotAvailableOnSelectedPortText", KeyValue = "GLAS00000442")]
            MarketPlaceCatalogNotAvailableOnSelectedPortText = 9,
            [EnumValueData(Name = "MarketPlacePortSelectionMandatoryMessage", KeyValue = "GLAS00000523")]
            MarketPlacePortSelectionMandatoryMessage = 10,
            [EnumValueData(Name = "MarketPlaceSupplierAvailableOnSelectedPortText", KeyValue = "GLAS00000574")]
            MarketPlaceSupplierAvailableOnSelectedPortText = 11,
            /// <summary>
            /// From here on, members have no initializer and no attribute, so each takes the
            /// previous value plus one. This first one is 12, the next is 13, and so on up to
            /// MarketPlaceTag at 35.
            /// </summary>
            BelvitoCatalogTag,
            MarketPlaceActivatedText,
            MarketPlaceItemMapped,
            Requisition_New_Request,
            Purchase_Request_New_Request,
            Browse_Inventory_To_Requistion_Note,
            Requisition_Browse_Inventory_No_Port_Note,
            ActivateMarketPlace,
            MarketPlaceOffersNotAvailable,
            MarketPlaceAvailableForAllPortsNote,
            MarketPlaceEnabled,
            MarketPlaceActivated,
            MarketPlaceMapItem,
            MarketItemsMapped,
            BrowseCatalogueNote,
            NewPortCatalogueNote,
            ExPortCatalogueNote,
            BrowseInventoryNote,
            MarketPlaceAndShipsureMeasurementUnitDifferent,
            CHECK_MARKETPLACE_ORDER_ID,
            MarketplaceItemMappedToOrderLine,
            Tag,
            Note,
            MarketPlaceTag,
            /// <summary>
            /// Inventory, MarketPlaceActivatedDescription and PD_Submit_Order are set explicitly to
            /// 12, 13 and 14. These are the values the three members after
            /// MarketPlaceSupplierAvailableOnSelectedPortText received implicitly. Equal values
            /// compare equal, Enum.IsDefined accepts either name, and a switch cannot list both
            /// names of one value as separate cases.
            /// </summary>
            Inventory = 12,
            MarketPlaceActivatedDescription = 13,
            PD_Submit_Order = 14,
        }

        /// <summary>
        /// The keys are the member names, and each Name is the same words with spaces.
        /// </summary>
        public enum MaintenanceAttributeLookupType
        {
            [EnumValueData(Name = "Alternative Number Type", KeyValue = "AlternativeNumberType")]
            AlternativeNumberType = 0,
            [EnumValueData(Name = "Inventory Location Condition", KeyValue = "InventoryLocationCondition")]
            InventoryLocationCondition = 1,
            /// <summary>
            /// This member shares its name with the MarketPlaceOrderConfirmation enum above. Inside
            /// this enum the bare name means the member; elsewhere in Enumerations it means the
            /// enum type, so a reference to the member needs the MaintenanceAttributeLookupType
            /// qualifier.
            /// </summary>
            [EnumValueData(Name = "Market Place Order Confirmation", KeyValue = "MarketPlaceOrderConfirmation")]
            MarketPlaceOrderConfirmation = 2,
        }

        /// <summary>
        /// Pending, Approved and Rejected map to three consecutive keys, in the same order as their
        /// values 0, 1 and 2.
        /// </summary>
        public enum MOCApprovalRequiredStatus
        {
            [EnumValueData(Name = "Pending", KeyValue = "GLAS00000205")]
            Pending = 0,
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000206")]
            Approved = 1,
            [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000207")]
            Rejected = 2,
        }

        /// <summary>
        /// Name and KeyValue both repeat the member name. ClosedInLast3Months fixes its period in
        /// the text, unlike the {0} placeholder used in MOCLandingType.
        /// </summary>
        public enum ManagementOfChangeFiltersType
        {
            [EnumValueData(Name = "TempOpen", KeyValue = "TempOpen")]
            TempOpen = 0,
            [EnumValueData(Name = "PermOpen", KeyValue = "PermOpen")]
            PermOpen = 1,
            [EnumValueData(Name = "OfficeAwaitingApproval", KeyValue = "OfficeAwaitingApproval")]
            OfficeAwaitingApproval = 2,
            [EnumValueData(Name = "ClosedInLast3Months", KeyValue = "ClosedInLast3Months")]
            ClosedInLast3Months = 3,
            [EnumValueData(Name = "ApprovedByOffice", KeyValue = "ApprovedByOffice")]
            ApprovedByOffice = 4,
        }

        /// <summary>
        /// These three members reuse the KeyValue strings of MOCLandingType members but with
        /// different numbers: 0, 1 and 2 here against 8, 9 and 2 there. Converting between the two
        /// enums must go through the key or the name, not a numeric cast.
        /// </summary>
        public enum ManagementOfChangeCount
        {
            [EnumValueData(Name = "ExpiredPermits", KeyValue = "ExpiredPermits")]
            ExpiredPermits = 0,
            [EnumValueData(Name = "OpenEscalations", KeyValue = "OpenEscalations")]
            OpenEscalations = 1,
            [EnumValueData(Name = "ApprovalPending", KeyValue = "ApprovalPending")]
            ApprovalPending = 2,
        }

        /// <summary>
        /// The keys run opposite to the values. Office is 0 with key GLAS00000182, and Vessel is 1
        /// with GLAS00000181, so ordering by key and ordering by value give different results.
        /// </summary>
        public enum MOCLibraryApplicableFor
        {
            [EnumValueData(Name = "Office", KeyValue = "GLAS00000182")]
            Office = 0,
            [EnumValueData(Name = "Vessel", KeyValue = "GLAS00000181")]
            Vessel = 1,
        }

        public enum MOCLandingType
        {
            /// <summary>
            /// Every other key matches its member name, but Planned's key is ChangePlanned. Code
            /// that turns the member's ToString text into a key gets "Planned" and finds no match.
            /// </summary>
            [EnumValueData(Name = "Change Planned", KeyValue = "ChangePlanned")]
            Planned = 0,

            [EnumValueData(Name = "Request For Change", KeyValue = "RequestForChange")]
            RequestForChange = 1,

            [EnumValueData(Name = "Approval Pending", KeyValue = "ApprovalPending")]
            ApprovalPending = 2,

            [EnumValueData(Name = "Implementation - Ready", KeyValue = "ImplementationReady")]
            ImplementationReady = 3,

            [EnumValueData(Name = "Implementation In Progress", KeyValue = "ImplementationInProgress")]
            ImplementationInProgress = 4,

            [EnumValueData(Name = "Implementation Completed", KeyValue = "ImplementationCompleted")]
            ImplementationCompleted = 5,

            /// <summary>
            /// This Name is a composite format string. Shown raw, it contains a literal {0}. Passed
            /// through string.Format with a month count, it reads properly: string.Format(Name, 3)
            /// gives "Closed In Last 3 Months - Temporary". PermanentClosed below works the same
            /// way.
            /// </summary>
            [EnumValueData(Name = "Closed In Last {0} Months - Temporary", KeyValue = "TemporaryClosed")]
            TemporaryClosed = 6,

            [EnumValueData(Name = "Closed In Last {0} Months - Permanent", KeyValue = "PermanentClosed")]
            PermanentClosed = 7,

            /// <summary>
            /// The keys of ExpiredPermits, OpenEscalations and ApprovalPending are the same strings
            /// used in ManagementOfChangeCount, while the numbers differ.
            /// </summary>
            [EnumValueData(Name = "Expired Permits", KeyValue = "ExpiredPermits")]
            ExpiredPermits = 8,

            [EnumValueData(Name = "Open Escalations", KeyValue = "OpenEscalations")]
            OpenEscalations = 9,

            [EnumValueData(Name = "Approved Escalations", KeyValue = "ApprovedEscalations")]
            ApprovedEscalations = 10,

            [EnumValueData(Name = "Final Approval Pending", KeyValue = "FinalApprovalPending")]
            FinalApprovalPending = 11,

            [EnumValueData(Name = "Stakeholder Pending", KeyValue = "StakeholderPending")]
            StakeholderPending = 12,

            [EnumValueData(Name = "Stakeholder Reviewed", KeyValue = "StakeholderReviewed")]
            StakeholderReviewed = 13,
        }

        /// <summary>
        /// Draft and Completed use consecutive keys in the same order as their values 0 and 1.
        /// </summary>
        public enum MOCLibraryStatus
        {
            [EnumValueData(Name = "Draft", KeyValue = "GLAS00000184")]
            Draft = 0,
            [EnumValueData(Name = "Completed", KeyValue = "GLAS00000185")]
            Completed = 1,
        }

        /// <summary>
        /// The keys GLAS00000007 and GLAS00000008 also appear on JobType.Repair and
        /// JobType.WinterWorks. A key alone therefore does not identify the enum it came from, and
        /// the target enum type must be known before resolving it.
        /// </summary>
        public enum JobScheduleMaintenanceType
        {
            [EnumValueData(Name = "Planned Maintenance", KeyValue = "GLAS00000007")]
            Planned = 0,

            [EnumValueData(Name = "Unplanned Maintenance", KeyValue = "GLAS00000008")]
            Unplanned = 1,
        }

        /// <summary>
        /// The company-type attributes a landing form looks up to limit its company lookups.
        /// </summary>
        public enum RequiredCompanyTypeEnum
        {
            /// <summary>
            /// These members have no initializers or attributes, so they take 0 to 5 in order.
            /// Inserting or reordering a member changes the number of every member after it.
            /// </summary>
            Agent,
            CalibrationLabs,
            ForwardingAgent,
            ForwardingToCompanyTypes,
            LandedWith,
            LandedWithCompanyTypes
        }

        /// <summary>
        /// Values run 0 to 21 in declaration order. The keys use three different prefixes and are
        /// not consecutive: Renew is 5 with key GLAS00000006, and Check is 8 with key SYST00000009.
        /// A key can only be read from the attribute.
        /// </summary>
        public enum JobType
        {
            [EnumValueData(Name = "Class Code Only", KeyValue = "CLASCODE0001")]
            ClassCodeOnly = 0,
            [EnumValueData(Name = "Analysis", KeyValue = "GLAS00000001")]
            Analysis = 1,
            [EnumValueData(Name = "Adjust", KeyValue = "GLAS00000002")]
            Adjust = 2,
            [EnumValueData(Name = "Test", KeyValue = "GLAS00000003")]
            Test = 3,
            [EnumValueData(Name = "Service", KeyValue = "GLAS00000004")]
            Service = 4,
            [EnumValueData(Name = "Renew", KeyValue = "GLAS00000006")]
            Renew = 5,
            [EnumValueData(Name = "Repair", KeyValue = "GLAS00000007")]
            Repair = 6,
            [EnumValueData(Name = "Winter Works", KeyValue = "GLAS00000008")]
            WinterWorks = 7,
            [EnumValueData(Name = "Check", KeyValue = "SYST00000009")]
            Check = 8,
            [EnumValueData(Name = "Drydock", KeyValue = "SYST00000010")]
            Drydock = 9,
            [EnumValueData(Name = "Electrical", KeyValue = "SYST00000011")]
            Electrical = 10,
            [EnumValueData(Name = "Inspection", KeyValue = "SYST00000015")]
            Inspection = 11,
            [EnumValueData(Name = "Lubricate", KeyValue = "SYST00000018")]
            Lubricate = 12,
            [EnumValueData(Name = "Megger Test", KeyValue = "SYST00000019")]
            MeggerTest = 13,
            [EnumValueData(Name = "Overhaul", KeyValue = "SYST00000021")]
            Overhaul = 14,
            [EnumValueData(Name = "Paint", KeyValue = "SYST00000022")]
            Paint = 15,
            [EnumValueData(Name = "Survey", KeyValue = "SYST00000024")]
            Survey = 16,
            [EnumValueData(Name = "Tightening", KeyValue = "SYST00000034")]
            Tightening = 17,
            [EnumValueData(Name = "Oil Change", KeyValue = "SYST00000035")]
            OilChange = 18,
            [EnumValueData(Name = "Washing/Cleaning ", KeyValue = "SYST00000036")]
            WashingCleaning = 19,
            [EnumValueData(Name = "Measurements", KeyValue = "SYST00000037")]
            Measurements = 20,
            [EnumValueData(Name = "Condition Monitoring Task", KeyValue = "SYST00000038")]
            ConditionMonitoringTask = 21,
        }
        /// <summary>
        /// The values 0 and 1 are explicit and independent of the keys.
        /// </summary>
        public enum LandingFormCompanyType
        {
            [EnumValueData(Name = "Freight Company", KeyValue = "SYST00000581")]
            FreightCompany = 0,
            [EnumValueData(Name = "Supplier Company", KeyValue = "SYST00000582")]
            SupplierCompany = 1,
        }
        /// <summary>
        /// No explicit values are given, so the members take 0 to 3 by position, unlike the
        /// neighbouring enums that spell out their values. Inserting a member above ReturnOfGoods
        /// shifts its number from 3 to 4.
        /// </summary>
        public enum LandingFormType
        {
            [EnumValueData(Name = "Landing to Warehouse", KeyValue = "SYST00000572")]
            LandingToWarehouse,
            [EnumValueData(Name = "Landing for Calibration/Repair", KeyValue = "SYST00000573")]
            LandingForCalibration,
            [EnumValueData(Name = "Landing Samples", KeyValue = "SYST00000576")]
            LandingForSamplesOrOthers,
            [EnumValueData(Name = "Return Of Goods", KeyValue = "SYST00000580")]
            ReturnOfGoods,
        }
        /// <summary>
        /// The keys repeat the member names exactly. The values 0 to 2 are explicit, so reordering
        /// these lines does not change them.
        /// </summary>
        public enum LandingFormCount
        {
            [EnumValueData(Name = "PortAssigned", KeyValue = "PortAssigned")]
            PortAssigned = 0,
            [EnumValueData(Name = "PortUnAssigned", KeyValue = "PortUnAssigned")]
            PortUnAssigned = 1,
            [EnumValueData(Name = "ExpectedReturn", KeyValue = "ExpectedReturn")]
            ExpectedReturn = 2,
        }
        /// <summary>
        /// Each Name splits the member name into words, and KeyValue keeps the member name
        /// unchanged. For example, LandingBasket is 2 with key "LandingBasket".
        /// </summary>
        public enum LandingFormDashboard
        {
            [EnumValueData(Name = "Landing Form With Port", KeyValue = "LandingFormWithPort")]
            LandingFormWithPort = 0,
            [EnumValueData(Name = "Landing Form WithOut Port", KeyValue = "LandingFormWithOutPort")]
            LandingFormWithOutPort = 1,
            [EnumValueData(Name = "Landing Basket", KeyValue = "LandingBasket")]
            LandingBasket = 2,
            [EnumValueData(Name = "Expected Items To Be Returned", KeyValue = "ExpectedItemsToBeReturned")]
            ExpectedItemsToBeReturned = 3,
        }
        /// <summary>
        /// As in the MasterPlanner enums, the key is one more than the value: Minor is 0 with key
        /// "1", and Disaster is 5 with key "6". The numbers rise in the same order as the Names'
        /// severity.
        /// </summary>
        public enum LikelihoodData
        {
            [EnumValueData(Name = "Minor", KeyValue = "1")]
            Minor = 0,
            [EnumValueData(Name = "Moderate", KeyValue = "2")]
            Moderate = 1,
            [EnumValueData(Name = "Severe", KeyValue = "3")]
            Severe = 2,
            [EnumValueData(Name = "Major", KeyValue = "4")]
            Major = 3,
            [EnumValueData(Name = "Critical", KeyValue = "5")]
            Critical = 4,
            [EnumValueData(Name = "Disaster", KeyValue = "6")]
            Disaster = 5,
        }
        /// <summary>
        /// No member has an initializer, so every value comes from position: DryDockReport is 0 and
        /// Vetting, the last, is 67. The keys are unrelated to those numbers. DryDockReport's key
        /// is "08", and PortStateControl, at position 21, has key "10". Adding, removing or
        /// reordering any line changes the value of every member after it.
        /// </summary>
        public enum InspectionTypes
        {
            /// <summary>
            /// The keys are strings, not numbers. Some are zero-padded like "08", one mixes a digit
            /// and a letter ("9A"), and MOTOOfficeAudit uses its own name. Parsing a key as an
            /// integer either fails or drops the leading zero.
            /// </summary>
            [EnumValueData(Name = "DryDock Report", KeyValue = "08")]
            DryDockReport,
            [EnumValueData(Name = "Public Health Inspection External", KeyValue = "35")]
            PublicHealthInspectionExternal,

            [EnumValueData(Name = "External ISM Audit", KeyValue = "16")]
            ExternalISMAudit,
            [EnumValueData(Name = "External ISO 14001 Audit", KeyValue = "39")]
            ExternalISO14001Audit,
            [EnumValueData(Name = "External ISO 9001 Audit", KeyValue = "38")]
            ExternalISO9001Audit,
            [EnumValueData(Name = "External ISPS Audit", KeyValue = "20")]
            ExternalISPSAudit,
            [EnumValueData(Name = "External OHSAS 18001 Audit", KeyValue = "64")]
            ExternalOHSAS18001Audit,


            [EnumValueData(Name = "Flag State", KeyValue = "11")]
            FlagState,

            [EnumValueData(Name = "Internal ISM Audit", KeyValue = "13")]
            InternalISMAudit,
            [EnumValueData(Name = "Internal ISO 14001 Audit", KeyValue = "40")]
            InternalISO14001Audit,
            [EnumValueData(Name = "Internal ISO 50001 Audit", KeyValue = "63")]
            InternalISO50001Audit,
            [EnumValueData(Name = "Internal ISO 9001 Audit", KeyValue = "55")]
            InternalISO9001Audit,
            [EnumValueData(Name = "Internal ISPS Audit", KeyValue = "19")]
            InternalISPSAudit,
            [EnumValueData(Name = "Internal OHSAS 18001 Audit", KeyValue = "64")]
            InternalOHSAS18001Audit,
            [EnumValueData(Name = "Marine Supt Safety Inspection", KeyValue = "14")]
            MarineSuptSafetyInspection,
            [EnumValueData(Name = "MLC Self Assessment (ADM33)", KeyValue = "61")]
            MLCSelfAssessmentADM33,
            [EnumValueData(Name = "MOCO Crewing Office Audit", KeyValue = "59")]
            MOCOCrewingOfficeAudit,
            [EnumValueData(Name = "MOTO Office Audit", KeyValue = "MOTOOfficeAudit")]
            MOTOOfficeAudit,

            [EnumValueData(Name = "Navigation Self Assessment Audit (NAV15)", KeyValue = "46")]
            NavigationSelfAssessmentAuditNAV15,
            [EnumValueData(Name = "Office/Ship Emergency Drill Record", KeyValue = "37")]
            OfficeOrShipEmergencyDrillRecord,
            [EnumValueData(Name = "Onboard Training Visit", KeyValue = "45")]
            OnboardTrainingVisit,
            [EnumValueData(Name = "Port State Control", KeyValue = "10")]
            PortStateControl,
            [EnumValueData(Name = "Public Health Inspection Internal", KeyValue = "36")]
            PublicHealthInspectionInternal,
            [EnumValueData(Name = "Safety Self Assessment", KeyValue = "12")]
            SafetySelfAssessment,
            [EnumValueData(Name = "USCG ICVE/CVE", KeyValue = "30")]
            USCGICVEOrCVE,
            [EnumValueData(Name = "Vessel Inspection Report", KeyValue = "43")]
            VesselInspectionReport,
            [EnumValueData(Name = "VGP Annual Inspection", KeyValue = "50")]
            VGPAnnualInspection,
            [EnumValueData(Name = "VGP Dry-Dock Inspection", KeyValue = "53")]
            VGPDryDockInspection,
            [EnumValueData(Name = "VGP Quarterly Inspection", KeyValue = "52")]
            VGPQuarterlyInspection,

            [EnumValueData(Name = "Office Staff Visit", KeyValue = "48")]
            OfficeStaffVisit,
            [EnumValueData(Name = "Senior Managers/CEO Visits", KeyValue = "67")]
            SeniorManagersOrCEOVisits,
            [EnumValueData(Name = "Oil Major Vetting", KeyValue = "17")]
            OilMajorVetting,
            [EnumValueData(Name = "Oil Major Screening", KeyValue = "9A")]
            OilMajorScreening,
            [EnumValueData(Name = "Envir. Compliance report A+B", KeyValue = "86")]
            EnvironmentComplianceReportAB,
            [EnumValueData(Name = "Environmental Self Assessment", KeyValue = "32")]
            EnvironmentalSelfAssessment,
            [EnumValueData(Name = "Conditions of Class", KeyValue = "18")]
            ConditionsOfClass,
            /// <summary>
            /// ShipboardISMAudit has the same key "13" as InternalISMAudit, and
            /// MarineSuptAnnualInspection below shares "14" with MarineSuptSafetyInspection. A
            /// reverse lookup from one of these keys finds two members.
            /// </summary>
            [EnumValueData(Name = "Shipboard ISM Audit", KeyValue = "13")]
            ShipboardISMAudit,
            [EnumValueData(Name = "Cyber Security Audit", KeyValue = "84")]
            CyberSecurityAudit,
            [EnumValueData(Name = "Pre-vetting Inspection", KeyValue = "47")]
            PreVettingInspection,
            [EnumValueData(Name = "Marine Supt. Annual Inspection", KeyValue = "14")]
            MarineSuptAnnualInspection,
            [EnumValueData(Name = "Vsl Inspection Report (At Sea)", KeyValue = "79")]
            VslInspectionReport,
            /// <summary>
            /// From here to the end, 27 members carry no attribute and hold values 41 to 67 by
            /// position. They have no Name or KeyValue to look up.
            /// </summary>
            Oil_Major_Vetting_Observation_Report,
            PSC_Inspection_Report,
            Inter_Consolidation,
            PSC,
            Flag,
            ClassSurvey,
            OilCompany,
            SIRE,
            FlagDocAudit,
            SafetySoc,
            CDIEnvironment,
            CDIOnboardTraining,
            CDITankerVetting,
            COCAction,
            ExternalAudit,
            InternalAudit,
            InsuranceInspection,
            OCIMFMarineVetting,
            OCIMFOilMajorsAudit,
            OMVInspection,
            OVIQ,
            Offhireinspection,
            PortStateInspection,
            SSA,
            VIR,
            VesselPSCInspection,
            Vetting,
        }
    }
}
