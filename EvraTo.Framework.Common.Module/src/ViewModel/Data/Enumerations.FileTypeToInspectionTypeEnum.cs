/*
 * Declares, in one part of the static partial Enumerations class, enums for file types, vessel
 * mapping, findings filters, fleet landing flags, fund requests, settings, hazards, incident
 * counts, hotel defects and inspection dashboards. Nothing here runs: the data is the member
 * values and the EnumValueData attribute that most members carry, pairing a display Name with a
 * KeyValue. Depending on the enum, KeyValue is a file extension, an image file name, a code
 * string, a single letter, the member name or the member's value as text. Members written without
 * the attribute have no Name or KeyValue. Members written without "=" take the previous value plus
 * one, so member order matters wherever values are implicit.
 */
using EvraTo.DataServices.Shared;
using DataAttributes = EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        #region Enumerations
        /// <summary>
        /// Maps each file type to its extension through KeyValue, with the leading dot kept, which
        /// is the same shape Path.GetExtension returns; Name repeats the member name, so Name and
        /// KeyValue never coincide here.
        /// </summary>
        public enum FileType
        {
            [DataAttributes.EnumValueData(Name = "TEXT", KeyValue = ".txt")]
            TEXT = 0,
            [DataAttributes.EnumValueData(Name = "EXCEL", KeyValue = ".xls")]
            EXCEL = 1,
            [DataAttributes.EnumValueData(Name = "EXCELX", KeyValue = ".xlsx")]
            EXCELX = 2,
            [DataAttributes.EnumValueData(Name = "WORD", KeyValue = ".doc")]
            WORD = 3,
            [DataAttributes.EnumValueData(Name = "WORDX", KeyValue = ".docx")]
            WORDX = 4,
            [DataAttributes.EnumValueData(Name = "CSV", KeyValue = ".csv")]
            CSV = 5,
            [DataAttributes.EnumValueData(Name = "JPG", KeyValue = ".jpg")]
            JPG = 6,
            [DataAttributes.EnumValueData(Name = "JPEG", KeyValue = ".jpeg")]
            JPEG = 7,
            [DataAttributes.EnumValueData(Name = "PDF", KeyValue = ".pdf")]
            PDF = 8,
            [DataAttributes.EnumValueData(Name = "PNG", KeyValue = ".png")]
            PNG = 9,
            [DataAttributes.EnumValueData(Name = "MP3", KeyValue = ".mp3")]
            MP3 = 10,
            [DataAttributes.EnumValueData(Name = "AAC", KeyValue = ".aac")]
            AAC = 11,
            [DataAttributes.EnumValueData(Name = "M4A", KeyValue = ".m4a")]
            M4A = 12,
            [DataAttributes.EnumValueData(Name = "WAV", KeyValue = ".wav")]
            WAV = 13,
            /// <summary>
            /// AIFF is keyed by the three-letter ".aif", so an extension of ".aiff" compared
            /// against KeyValue matches no member of this enum.
            /// </summary>
            [DataAttributes.EnumValueData(Name = "AIFF", KeyValue = ".aif")]
            AIFF = 14,
            [DataAttributes.EnumValueData(Name = "MP4", KeyValue = ".mp4")]
            MP4 = 15,
            [DataAttributes.EnumValueData(Name = "MOV", KeyValue = ".mov")]
            MOV = 16,
            /// <summary>
            /// WMA, XWAV and WEBM have explicit values 17 to 19 but no attribute, so a search of
            /// the members by KeyValue extension cannot return any of them.
            /// </summary>
            WMA = 17,
            XWAV = 18,
            WEBM = 19,
        }
		
		/// <summary>
		/// Each mapping mode is keyed by a code string rather than its value, so stored or compared
		/// keys must be the strings; InheritFolderMapping is 0 and is therefore also what an unset
		/// field of this type holds.
		/// </summary>
		public enum FileVesselMapping
		{
			[DataAttributes.EnumValueData(Name = "Inherit Folder Mapping", KeyValue = "GLAS00000590")]
			InheritFolderMapping = 0,
			[DataAttributes.EnumValueData(Name = "Map Specific Vessels", KeyValue = "GLAS00000591")]
			MapSpecificVessels = 1,
			[DataAttributes.EnumValueData(Name = "Not Applicable For Any Vessels", KeyValue = "GLAS00000592")]
			NotApplicableForAnyVessels = 2
		}

        /// <summary>
        /// KeyValue is the member's value as text, so the key "2" and Outstanding = 2 name the same
        /// filter. Cleared and Open keep keys of their own, as the filter lists built from every value
        /// show them as entries; a caller that means cleared or open findings names Closed or
        /// Outstanding.
        /// </summary>
        public enum FindingsFilter
        {
            [DataAttributes.EnumValueData(Name = "All Findings", KeyValue = "0")]
            AllFindings = 0,
            [DataAttributes.EnumValueData(Name = "Closed", KeyValue = "1")]
            Closed = 1,
            [DataAttributes.EnumValueData(Name = "Outstanding", KeyValue = "2")]
            Outstanding = 2,
            [DataAttributes.EnumValueData(Name = "Overdue", KeyValue = "3")]
            Overdue = 3,
            [DataAttributes.EnumValueData(Name = "Cleared", KeyValue = "4")]
            Cleared = 4,
            /// <summary>
            /// Open has no explicit value and gets 5 from following Cleared = 4, which is what its
            /// key "5" matches; adding a member without a value between Cleared and Open would make
            /// Open 6 while its key stayed "5".
            /// </summary>
            [DataAttributes.EnumValueData(Name = "Open", KeyValue = "5")]
            Open,
        }

        /// <summary>
        /// The values run 0 to 6 in sequence rather than as powers of two, and the enum has no
        /// Flags attribute, so members cannot be combined with bitwise OR: CriticalCustomerApproval
        /// | CriticalUnplanned is 1 | 2 = 3, which is RejectedNan. KeyValue is the value as text,
        /// "0" to "6".
        /// </summary>
        public enum FleetLandingCriticalAndRejectedBerthFlags
        {
            [DataAttributes.EnumValueData(Name = "Critical Nan", KeyValue = "0")]
            CriticalNan = 0,
            [DataAttributes.EnumValueData(Name = "Critical Customer Approval", KeyValue = "1")]
            CriticalCustomerApproval = 1,
            [DataAttributes.EnumValueData(Name = "Critical Unplanned", KeyValue = "2")]
            CriticalUnplanned = 2,
            [DataAttributes.EnumValueData(Name = "Rejected Nan", KeyValue = "3")]
            RejectedNan = 3,
            [DataAttributes.EnumValueData(Name = "Rejected Customer Approval", KeyValue = "4")]
            RejectedCustomerApproval = 4,
            [DataAttributes.EnumValueData(Name = "Critical Requirement", KeyValue = "5")]
            CriticalRequirement = 5,
            [DataAttributes.EnumValueData(Name = "Critical Escalated", KeyValue = "6")]
            CriticalEscalated = 6,
        }

        /// <summary>
        /// Here KeyValue is one more than the member value, not the value as text: NAN is 1 with
        /// key "2", and Dispute is 6 with key "7". Parsing a key as the number gives the next
        /// member, as key "2" parsed to 2 lands on CustomerApproval rather than NAN.
        /// </summary>
        public enum FleetLandingVesselDetailFlags
        {
            [DataAttributes.EnumValueData(Name = "Unplanned Berth", KeyValue = "1")]
            UnplannedBerth = 0,
            [DataAttributes.EnumValueData(Name = "NAN", KeyValue = "2")]
            NAN = 1,
            [DataAttributes.EnumValueData(Name = "Customer Approval", KeyValue = "3")]
            CustomerApproval = 2,
            [DataAttributes.EnumValueData(Name = "Escalation", KeyValue = "4")]
            Escalation = 3,
            [DataAttributes.EnumValueData(Name = "Recruitment", KeyValue = "5")]
            Recruitment = 4,
            [DataAttributes.EnumValueData(Name = "Pending Approval", KeyValue = "6")]
            PendingApproval = 5,
            [DataAttributes.EnumValueData(Name = "Dispute", KeyValue = "7")]
            Dispute = 6,
        }
		
        /// <summary>
        /// Holds one category, keyed by a code string; being 0, IceOperation is also this type's
        /// default value.
        /// </summary>
        public enum FuelCorrectionCategoryType
        {
            [DataAttributes.EnumValueData(Name = "Ice Operation", KeyValue = "GLAS00000323")]
            IceOperation = 0,
        }
		
		/// <summary>
		/// Summary lines pair a short Name with a code-string KeyValue; several member names end in
		/// "AsAt" while their Names do not, so display text cannot be derived from the member name.
		/// </summary>
		public enum FundRequestDetailSummary
        {
            [DataAttributes.EnumValueData(Name = "Unpaid Invoice", KeyValue = "GLAS00000049")]
            UnpaidInvoiceAsAt = 0,
            [DataAttributes.EnumValueData(Name = "Unpaid Agents", KeyValue = "GLAS00000050")]
            UnpaidAgentsAsAt = 1,
            [DataAttributes.EnumValueData(Name = "Bank Or Overdraft", KeyValue = "GLAS00000051")]
            BankOrOverdraft = 2,
            [DataAttributes.EnumValueData(Name = "Extraordinary Items", KeyValue = "GLAS00000052")]
            ExtraordinaryItems = 3,
            [DataAttributes.EnumValueData(Name = "Accruals", KeyValue = "GLAS00000054")]
            Accruals = 4,
            [DataAttributes.EnumValueData(Name = "AA Series Balance if Credit", KeyValue = "GLAS00000067")]
            AASeriesBalanceIfCredit = 5,
            [DataAttributes.EnumValueData(Name = "Owners Account", KeyValue = "GLAS00000111")]
            OwnersAccountAsAt = 6,
            [DataAttributes.EnumValueData(Name = "Intervessel Balance", KeyValue = "GLAS00000112")]
            IntervesselBalanceAsAt = 7,
        }
		
        /// <summary>
        /// No member has value 0, so default(FundRequestGroupType), which is what an unset field
        /// holds, names neither PayCenter nor PayPeriod; neither member carries an attribute.
        /// </summary>
        public enum FundRequestGroupType
        {
            PayCenter = 1,
            PayPeriod = 2
        }
		
		public enum FundRequestTypes
        {
            /// <summary>
            /// Standard's KeyValue is the word itself, while Budget and NOI are keyed by code
            /// strings, so the keys of this enum are not all of one form.
            /// </summary>
            [DataAttributes.EnumValueData(Name = "Standard", KeyValue = "Standard")]
            Standard = 0,
            [DataAttributes.EnumValueData(Name = "Budget", KeyValue = "GLAS00000064")] // Budget
            Budget = 1,
            [DataAttributes.EnumValueData(Name = "NOI", KeyValue = "GLAS00000104")] // NOI
            NOI = 2
        }

        /// <summary>
        /// Settings here are identified by the code string in KeyValue rather than by member value.
        /// </summary>
        public enum GlobalSettingSpecifics
        {
            [DataAttributes.EnumValueData(Name = "Update Inventory By Location Batch Size", KeyValue = "MRAA00000163")] // UpdateInventoryByLocationBatchSize
            UpdateInventoryByLocationBatchSize = 0,
            /// <summary>
            /// This member has value 1 but no attribute, so unlike
            /// UpdateInventoryByLocationBatchSize it has no KeyValue to find its setting by.
            /// </summary>
            STOCK_UPDATE_TO_SUPPLY_BATCH_SIZE = 1,
        }

		/// <summary>
		/// The only attributed area is keyed by a code string and has value 0.
		/// </summary>
		public enum HDMSystemArea
        {
            [DataAttributes.EnumValueData(Name = "CRUISE VESSEL ON BOARD", KeyValue = "SYST00001013")]
            CruiseVesselOnBoard = 0,
            /// <summary>
            /// SafetyEquipment takes value 1 implicitly and carries no attribute.
            /// </summary>
            SafetyEquipment,
        }

		/// <summary>
		/// Each Name starts with its rank, "1. " to "3. ", so sorting the Names as text gives Low,
		/// Medium, High, the same order as the values 0 to 2; keys are code strings.
		/// </summary>
		public enum HSEImpactAndLiklihoodType
        {
            [DataAttributes.EnumValueData(Name = "1. Low", KeyValue = "HSETYPE00001")]
            Low = 0,
            [DataAttributes.EnumValueData(Name = "2. Medium", KeyValue = "HSETYPE00002")]
            Medium = 1,
            [DataAttributes.EnumValueData(Name = "3. High", KeyValue = "HSETYPE00003")]
            High = 2,
        }

        /// <summary>
        /// A single source keyed by a code string; at 0 it is also the type's default.
        /// </summary>
        public enum HSESource
        {
            [DataAttributes.EnumValueData(Name = "Work Planning", KeyValue = "GLAS00000268")]
            WorkPlanning = 0
        }

		/// <summary>
		/// KeyValue is the image file name and Name is the caption; the file name follows neither
		/// the member name nor the caption in every case, as Motion uses "MotionHazard.png" and
		/// SlippingOrFalling is captioned "Slip, Trips or Falls".
		/// </summary>
		public enum HazardImages
        {
            [DataAttributes.EnumValueData(Name = "Motion", KeyValue = "MotionHazard.png")]
            Motion = 0,
            [DataAttributes.EnumValueData(Name = "Slip, Trips or Falls", KeyValue = "SlippingOrFalling.png")]
            SlippingOrFalling = 1,
            [DataAttributes.EnumValueData(Name = "Simultaneous Operations", KeyValue = "SimultaneousOperations.png")]
            SimultaneousOperations = 2,
            [DataAttributes.EnumValueData(Name = "Electricity", KeyValue = "ElectricHazard.png")]
            ElectricHazard = 3,
            [DataAttributes.EnumValueData(Name = "Tight or Confined Spaces", KeyValue = "ConfirmedSpace.png")]
            ConfirmedSpace = 4,
            [DataAttributes.EnumValueData(Name = "Fire or Explosion", KeyValue = "FireHazard.png")]
            FireHazard = 5,
            [DataAttributes.EnumValueData(Name = "Weather", KeyValue = "WeatherHazard.png")]
            WeatherHazard = 6,
            [DataAttributes.EnumValueData(Name = "Environmental", KeyValue = "Environmental.png")]
            Environmental = 7,
            [DataAttributes.EnumValueData(Name = "Inadequate Lighting", KeyValue = "InadequateLighting.png")]
            InadequateLighting = 8,
            [DataAttributes.EnumValueData(Name = "Chemicals", KeyValue = "ChemicalHazard.png")]
            ChemicalHazard = 9,
            [DataAttributes.EnumValueData(Name = "Manual Handling", KeyValue = "ManualHandling.png")]
            ManualHandling = 10,
            [DataAttributes.EnumValueData(Name = "Noisy Environment", KeyValue = "NoiseHazard.png")]
            NoiseHazard = 11,
            [DataAttributes.EnumValueData(Name = "Stored Energy (Pressure, Gravity)", KeyValue = "PressureHazard.png")]
            PressureHazard = 12,
            [DataAttributes.EnumValueData(Name = "Dropped Objects", KeyValue = "FallingObjects.png")]
            FallingObjects = 13,
            [DataAttributes.EnumValueData(Name = "Anything else that could go wrong", KeyValue = "WhatIF.png")]
            WhatIF = 14,
            [DataAttributes.EnumValueData(Name = "Stability / Hull Integrity", KeyValue = "Hull.png")]
            Hull = 15,
            [DataAttributes.EnumValueData(Name = "Lifting Operations", KeyValue = "LiftingOperations.png")]
            LiftingOperations = 16,
            [DataAttributes.EnumValueData(Name = "Personnel who are new to the vessel or each other", KeyValue = "Personnel.png")]
            Personnel = 17,
        }

        /// <summary>
        /// For members 0 to 22, KeyValue mostly repeats the member name, so such a key maps back to
        /// its member by name; Names are display text and differ from keys in several cases.
        /// </summary>
        public enum HazoccType
        {
            [DataAttributes.EnumValueData(Name = "Near Miss", KeyValue = "NearMiss")]
            NearMiss = 0,
            [DataAttributes.EnumValueData(Name = "Safety Acts", KeyValue = "SafetyActs")]
            SafetyActs = 1,
            [DataAttributes.EnumValueData(Name = "UnSafety Acts", KeyValue = "UnSafetyActs")]
            UnSafetyActs = 2,
            [DataAttributes.EnumValueData(Name = "UnSafety Conditions", KeyValue = "UnSafetyConditions")]
            UnSafetyConditions = 3,
            [DataAttributes.EnumValueData(Name = "MExpHs", KeyValue = "MExpHs")]
            MExpHs = 4,
            [DataAttributes.EnumValueData(Name = "OpenAccidents", KeyValue = "OpenAccidents")]
            OpenAccidents = 5,
            [DataAttributes.EnumValueData(Name = "OpenIncidents", KeyValue = "OpenIncidents")]
            OpenIncidents = 6,
            [DataAttributes.EnumValueData(Name = "Open Items", KeyValue = "OpenItems")]
            OpenItems = 7,
            [DataAttributes.EnumValueData(Name = "LTI", KeyValue = "LTI")]
            LTI = 8,
            [DataAttributes.EnumValueData(Name = "TRC", KeyValue = "TRC")]
            TRC = 9,
            /// <summary>
            /// CrewMedicalFatality is the one key with spaces, "Crew Medical Fatality", so treating
            /// that key as a member name, as with Enum.Parse, does not reach this member.
            /// </summary>
            [DataAttributes.EnumValueData(Name = "Crew Medical Fatality", KeyValue = "Crew Medical Fatality")]
            CrewMedicalFatality = 10,
            [DataAttributes.EnumValueData(Name = "ThirdPartyAccidents", KeyValue = "ThirdPartyAccidents")]
            ThirdPartyAccidents = 11,
            [DataAttributes.EnumValueData(Name = "PassengerAccidents", KeyValue = "PassengerAccidents")]
            PassengerAccidents = 12,
            [DataAttributes.EnumValueData(Name = "Illness", KeyValue = "Illness")]
            Illness = 13,
            [DataAttributes.EnumValueData(Name = "Open Actions", KeyValue = "OpenActions")]
            OpenActions = 14,
            [DataAttributes.EnumValueData(Name = "Office Reviews", KeyValue = "OfficeReviews")]
            OfficeReviews = 15,
            /// <summary>
            /// The Names "Actions" and "Reports" are short, and "Office Reviews" is the Name of
            /// OfficeReviews as well as the daughter craft entries, so Name alone does not identify
            /// a member; the keys of members 0 to 22 are all distinct.
            /// </summary>
            [DataAttributes.EnumValueData(Name = "Actions", KeyValue = "DaughterCraftOpenActions")]
            DaughterCraftOpenActions = 16,
            [DataAttributes.EnumValueData(Name = "Reports", KeyValue = "DaughterCraftOpenReports")]
            DaughterCraftOpenReports = 17,
            [DataAttributes.EnumValueData(Name = "Office Reviews", KeyValue = "DaughterCraftOpenOfficeReviews")]
            DaughterCraftOpenOfficeReviews = 18,
            [DataAttributes.EnumValueData(Name = "Environmental Incidents", KeyValue = "EnvironmentalIncidents")]
            EnvironmentalIncidents = 19,
            [DataAttributes.EnumValueData(Name = "Equipment Failure", KeyValue = "EquipmentFailure")]
            EquipmentFailure = 20,
            [DataAttributes.EnumValueData(Name = "Other", KeyValue = "Other")]
            Other = 21,
            [DataAttributes.EnumValueData(Name = "Offhire", KeyValue = "Offhire")]
            Offhire = 22,
            /// <summary>
            /// From Accident onward, members carry explicit values but no attribute, so they have
            /// no Name or KeyValue.
            /// </summary>
            Accident = 23,
            Incident = 24,
            InjuryAccident = 25,
            FatalityAccident = 26,
            LostTimeInjuryCases = 27,
            MedicalOrFatalityCase = 28,
            ReportedPassengerCases = 29,
            ReportedThirdPartyCases = 30,
            Safe_Act_and_Condition = 31,
            Unsafe_Actand_Condition = 32,
            Showmore = 33,
            DaughterCraftOpenSoon = 34,
            /// <summary>
            /// This member is an alias set to DaughterCraftOpenOfficeReviews, so both names hold 18
            /// and carry the same Name and KeyValue; with two names for 18, ToString on that value
            /// may return either one, and comparisons cannot tell them apart.
            /// </summary>
            [DataAttributes.EnumValueData(Name = "Office Reviews", KeyValue = "DaughterCraftOpenOfficeReviews")]
            DaughterCraftOpenOfficeReview = DaughterCraftOpenOfficeReviews,
            DaughterCraftObservationCount = 36,
            OpenThirdPartyInjuryCount = 37,
            OpenPassengerInjuryCount = 38,
            OpenIllnessInjuryCount = 39,
            ShowLostTimeInjuryDays = 40,
            PendingActionCount = 41,
            InvestigationsPending = 42,
            InvestigationReviewPending = 43
        }

        /// <summary>
        /// One member keyed by a code string, with Name "Other"; value 0 makes it the default.
        /// </summary>
        public enum HotelDefectOtherType
        {
            [DataAttributes.EnumValueData(Name = "Other", KeyValue = "GLAS00000031")]
            OtherType = 0
        }

        /// <summary>
        /// Keys are plain words repeating the member names rather than code strings, so a key maps
        /// back to its member by name.
        /// </summary>
        public enum HotelDefectType
        {
            [DataAttributes.EnumValueData(Name = "Due", KeyValue = "Due")]
            Due = 0,
            [DataAttributes.EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
            Overdue = 1,
            [DataAttributes.EnumValueData(Name = "Department Type", KeyValue = "DepartmentType")]
            DepartmentType = 2,
            [DataAttributes.EnumValueData(Name = "Critical", KeyValue = "Critical")]
            Critical = 3,
            [DataAttributes.EnumValueData(Name = "Temporary", KeyValue = "Temporary")]
            Temporary = 4,
            [DataAttributes.EnumValueData(Name = "Office Approval", KeyValue = "OfficeApproval")]
            OfficeApproval = 5,
            [DataAttributes.EnumValueData(Name = "Vessel Approval", KeyValue = "VesselApproval")]
            VesselApproval = 6,
            [DataAttributes.EnumValueData(Name = "Reschedule", KeyValue = "Reschedule")]
            Reschedule = 7,
            /// <summary>
            /// NewPendingReview through TemporaryFix, values 8 to 11, have no attribute and so no
            /// Name or KeyValue.
            /// </summary>
            NewPendingReview = 8,
            OpenVerification = 9,
            PendingVerification = 10,
            TemporaryFix = 11
        }

        /// <summary>
        /// Priorities are keyed by code strings, with Routine at 0 as the default.
        /// </summary>
        public enum HotelDefectWorkOrderPriority
        {
            [DataAttributes.EnumValueData(Name = "Routine", KeyValue = "GLAS00000006")]
            Routine = 0,
            [DataAttributes.EnumValueData(Name = "Rcommend Done", KeyValue = "GLAS00000007")]
            RecommendDone = 1,
            [DataAttributes.EnumValueData(Name = "Not Essential", KeyValue = "GLAS00000008")]
            NotEssential = 2,
            /// <summary>
            /// NORMAL has value 3 but no attribute, so it has no Name or KeyValue to match against.
            /// </summary>
            NORMAL = 3
        }

        /// <summary>
        /// Crew types are keyed by code strings; values run 0 to 2.
        /// </summary>
        public enum ImplememntationCrewType
        {
            [DataAttributes.EnumValueData(Name = "Ship Staff", KeyValue = "GLAS00000208")]
            ShipStaff = 0,
            [DataAttributes.EnumValueData(Name = "Office", KeyValue = "GLAS00000209")]
            Office = 1,
            [DataAttributes.EnumValueData(Name = "Third Party", KeyValue = "GLAS00000210")]
            ThirdParty = 2
        }

        /// <summary>
        /// For members 0 to 21, Name and KeyValue both repeat the member name, so either text maps
        /// back to its member by name.
        /// </summary>
        public enum InspectionDashboardType
        {
            [DataAttributes.EnumValueData(Name = "InspectionPSCType", KeyValue = "InspectionPSCType")]
            InspectionPSCType = 0,
            [DataAttributes.EnumValueData(Name = "InspectionOMVType", KeyValue = "InspectionOMVType")]
            InspectionOMVType = 1,
            [DataAttributes.EnumValueData(Name = "DetentionType", KeyValue = "DetentionType")]
            DetentionType = 2,
            [DataAttributes.EnumValueData(Name = "InspectionDueType", KeyValue = "InspectionDueType")]
            InspectionDueType = 3,
            [DataAttributes.EnumValueData(Name = "InspectionOverdueType", KeyValue = "InspectionOverdueType")]
            InspectionOverdueType = 4,
            [DataAttributes.EnumValueData(Name = "InspectionNeverDoneType", KeyValue = "InspectionNeverDoneType")]
            InspectionNeverDoneType = 5,
            [DataAttributes.EnumValueData(Name = "InspectionFindingOutstandingType", KeyValue = "InspectionFindingOutstandingType")]
            InspectionFindingOutstandingType = 6,
            [DataAttributes.EnumValueData(Name = "InspectionFindingOverdueType", KeyValue = "InspectionFindingOverdueType")]
            InspectionFindingOverdueType = 7,
            [DataAttributes.EnumValueData(Name = "PendingClosureByOfficeType", KeyValue = "PendingClosureByOfficeType")]
            PendingClosureByOfficeType = 8,

            [DataAttributes.EnumValueData(Name = "AuditInspectionFindingOutstandingType", KeyValue = "AuditInspectionFindingOutstandingType")]
            AuditInspectionFindingOutstandingType = 9,
            [DataAttributes.EnumValueData(Name = "AuditInspectionFindingOverdueType", KeyValue = "AuditInspectionFindingOverdueType")]
            AuditInspectionFindingOverdueType = 10,
            [DataAttributes.EnumValueData(Name = "AuditPendingClosureByOfficeType", KeyValue = "AuditPendingClosureByOfficeType")]
            AuditPendingClosureByOfficeType = 11,
            [DataAttributes.EnumValueData(Name = "OpenInspectionPSCType", KeyValue = "OpenInspectionPSCType")]
            OpenInspectionPSCType = 12,
            [DataAttributes.EnumValueData(Name = "OpenInspectionOMVType", KeyValue = "OpenInspectionOMVType")]
            OpenInspectionOMVType = 13,
            [DataAttributes.EnumValueData(Name = "InspectionVIRType", KeyValue = "InspectionVIRType")]
            InspectionVIRType = 14,
            [DataAttributes.EnumValueData(Name = "OpenInspectionVIRType", KeyValue = "OpenInspectionVIRType")]
            OpenInspectionVIRType = 15,
            [DataAttributes.EnumValueData(Name = "LastVIRInspection", KeyValue = "LastVIRInspection")]
            LastVIRInspection = 16,

            [DataAttributes.EnumValueData(Name = "DaughterInspectionFindingOutstandingType", KeyValue = "DaughterInspectionFindingOutstandingType")]
            DaughterInspectionFindingOutstandingType = 17,
            [DataAttributes.EnumValueData(Name = "DaughterInspectionFindingOverdueType", KeyValue = "DaughterInspectionFindingOverdueType")]
            DaughterInspectionFindingOverdueType = 18,

            [DataAttributes.EnumValueData(Name = "CocInspectionDueType", KeyValue = "CocInspectionDueType")]
            CocInspectionDueType = 19,
            [DataAttributes.EnumValueData(Name = "CocInspectionOverdueType", KeyValue = "CocInspectionOverdueType")]
            CocInspectionOverdueType = 20,
            [DataAttributes.EnumValueData(Name = "FindingsOpenActionType", KeyValue = "FindingsOpenActionType")]
            FindingsOpenActionType = 21,
            /// <summary>
            /// From AssignedDue on, members have no explicit value and no attribute and are listed
            /// in ordinal alphabetical order: AssignedDue is 22 and each later one adds one, ending
            /// at Ungraded = 65. Adding a name in its alphabetical place shifts every later value
            /// by one, so any stored number for these members would then refer to a different
            /// member.
            /// </summary>
            AssignedDue,
            AssignedOverdue,
            Ballasting,
            BunkerLogBallasting,
            BunkerLogPlanned,
            COCDueDetail,
            COCOverdueDetail,
            CargoOpsPlanned,
            CargoTransferBallasting,
            CargoTransferPlanned,
            DaughterCraftInspectionOutstandingWithInspectionConducted,
            DaughterCraftInspectionOutstandingWithInspectionNotConducted,
            DetenedInspection,
            DueCOCInspections,
            DueDetail,
            ExpiredCOC,
            Historical,
            HistoricalDetentionMou,
            HistoricalInspection,
            HistoricalOMV,
            HistoricalPSC,
            InspectionDueFinding,
            NeverDoneDetail,
            NotCompiledYetClosed,
            NotCompiledYetOpen,
            NotUploaded,
            OpenActions,
            OpenCOC,
            OpenCOCInspections,
            OpenDaughterCraftInspectionsFinding,
            OverdueDetail,
            PendingClosureAll,
            PendingClosureAudit,
            PendingClosureCloseAudit,
            PendingClosureCloseNonAudit,
            PendingClosureOverdueAudit,
            PendingClosureOverdueNonAudit,
            PendingUploadClosed,
            PendingUploadOpen,
            PlannedInspection,
            StatMou,
            StatOMV,
            StatVIR,
            Ungraded,
        }

        /// <summary>
        /// Names spell out the day window and keys repeat the member names; values 0 to 3 rise with
        /// the window, 7, 30, 60 and 90 days.
        /// </summary>
        public enum InspectionManagerDashboardType
		{
            [DataAttributes.EnumValueData(Name = "Due in 7 Days", KeyValue = "DueIn7Days")]
            DueIn7Days = 0,
            [DataAttributes.EnumValueData(Name = "Due in 30 Days", KeyValue = "DueIn30Days")]
            DueIn30Days = 1,
            [DataAttributes.EnumValueData(Name = "Due in 60 Days", KeyValue = "DueIn60Days")]
            DueIn60Days = 2,
            [DataAttributes.EnumValueData(Name = "Due in 90 Days", KeyValue = "DueIn90Days")]
            DueIn90Days = 3
        }

        /// <summary>
        /// All is 0 and so the default; keys repeat the member names, and Names add spaces.
        /// </summary>
        public enum InspectionPhotographStatus
		{
            [DataAttributes.EnumValueData(Name = "All", KeyValue = "All")]
            All = 0,
            [DataAttributes.EnumValueData(Name = "Included Photos", KeyValue = "IncludedPhotos")]
            IncludedPhotos = 1,
            [DataAttributes.EnumValueData(Name = "Excluded Photos", KeyValue = "ExcludedPhotos")]
            ExcludedPhotos = 2
		}

        /// <summary>
        /// Attributed members are keyed by code strings, with NotApplicable at 0 as the default.
        /// </summary>
        public enum InspectionRequiredDateType
        {
            [DataAttributes.EnumValueData(Name = "Not Applicable", KeyValue = "GLAS00000082")]
            NotApplicable = 0,
            [DataAttributes.EnumValueData(Name = "Require Next Due Date", KeyValue = "GLAS00000083")]
            RequireNextDueDate = 1,
            [DataAttributes.EnumValueData(Name = "Require Expiry Date", KeyValue = "GLAS00000084")]
            RequireExpiryDate = 2,
            /// <summary>
            /// InspectionExpiry and None take 3 and 4 implicitly and carry no attribute; None is
            /// therefore not 0, as 0 is NotApplicable.
            /// </summary>
            InspectionExpiry,
            None,
        }

        /// <summary>
        /// Each kind is keyed by one letter, "I", "E" or "A", so a one-character code finds its
        /// member by comparing against KeyValue.
        /// </summary>
        public enum InspectionStatusPriority
		{
            [DataAttributes.EnumValueData(Name = "Internal Inspection", KeyValue = "I")]
            InternalInspection = 0,
            [DataAttributes.EnumValueData(Name = "External Inspection", KeyValue = "E")]
            ExternalInspection = 1,
            [DataAttributes.EnumValueData(Name = "Audit", KeyValue = "A")]
            Audit = 2
        }

        /// <summary>
        /// Templates are keyed by one letter, "V" or "O", compared against KeyValue.
        /// </summary>
        public enum InspectionTemplate
        {
            [DataAttributes.EnumValueData(Name = "Vessel", KeyValue = "V")]
            Vessel = 0,
            [DataAttributes.EnumValueData(Name = "Office", KeyValue = "O")]
            Office = 1
        }

        /// <summary>
        /// Name and KeyValue repeat the member names, and All is 0 and so the default. Open is 1
        /// and Closed is 2 here, while in FindingsFilter Closed is 1 and Open is 5, so a value from
        /// one of the two enums does not carry over to the other.
        /// </summary>
        public enum InspectionTypeEnum
        {
            [DataAttributes.EnumValueData(Name = "All", KeyValue = "All")]
            All = 0,
            [DataAttributes.EnumValueData(Name = "Open", KeyValue = "Open")]
            Open = 1,
            [DataAttributes.EnumValueData(Name = "Closed", KeyValue = "Closed")]
            Closed = 2
        }
        #endregion
    }
}
