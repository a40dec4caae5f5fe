/*
 * Assigns each document category a fixed integer and, for every member numbered 0 through 202 plus
 * two aliases, attaches two attributes. EnumValueData carries a Name and a KeyValue string, and
 * CloudDocument carries a file-name Prefix and a CloudFolder member, so code that reads them by
 * reflection can turn a category into a key string and a storage folder. Members without
 * attributes give such a lookup nothing to return. Every number except one is written out, so a
 * member's value does not depend on where it sits in the list. From 203 on, bare members follow in
 * case-sensitive name order, and a short unordered tail comes after them.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    //Maintainted order, because no change, also check DocumentService.GetDocumentCategories startup logic
    public enum DocumentCategory
    {
        // Never change the value
        [EnumValueData(Name = "MedicalDrugAlcoholTest", KeyValue = "CRWMedicalDrugAlcoholTest"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        MedicalDrugAlcoholTest = 0,

        // Never change the value
        [EnumValueData(Name = "VesselInspection", KeyValue = "VESVISIT"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselInspection = 1,

        /// <summary>
        /// KeyValue here differs from both Name and the member name, so code that keys on KeyValue
        /// sees a string unrelated in spelling to VesselHazardousOccurrences. HazOcc at 63 and
        /// OfficeHazOcc at 150 are separate values with their own keys.
        /// </summary>
        [EnumValueData(Name = "VesselHazardousOccurrences", KeyValue = "INCMAN_REPORTS"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselHazardousOccurrences = 2,
        /// <summary>
        /// The member is AccCompany, Name is AccountingCompany and KeyValue is AccCompany. A lookup
        /// by Name and a lookup by KeyValue or member name use different strings for the same value
        /// 3.
        /// </summary>
        [EnumValueData(Name = "AccountingCompany", KeyValue = "AccCompany"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        AccCompany = 3,
        /// <summary>
        /// Name here is the text TechnicalDocument, yet the member actually named TechnicalDocument
        /// further down is value 509 and has no attributes. A search of attribute Names for
        /// TechnicalDocument lands on 4, while Enum.Parse on the same text gives 509, so keep the
        /// two apart when changing either.
        /// </summary>
        [EnumValueData(Name = "TechnicalDocument", KeyValue = "TechDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        TechDocument = 4,

        // Never change the value
        [EnumValueData(Name = "CrewNextOfKinAttachment", KeyValue = "CRWNextOfKin"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWNextOfKin = 5,

        // Never change the value
        [EnumValueData(Name = "CrewDocument", KeyValue = "CRWDocs"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewDocument = 6,

        // Never change the value
        [EnumValueData(Name = "MobChecklistHeader", KeyValue = "CRWMobilisationCheckListHeader"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        MobChecklistHeader = 7,
        /// <summary>
        /// KeyValue puts archive_ in front of CRWDocs, the key of CrewDocument at 6. The archived
        /// and live variants therefore differ only by that prefix in their key strings, and both
        /// use the Crew folder.
        /// </summary>
        [EnumValueData(Name = "CrewDocumentArchived", KeyValue = "archive_CRWDocs"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewDocumentArchived = 8,

        // Never change the value
        [EnumValueData(Name = "CrewServiceDetail", KeyValue = "CRWSrvDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewServiceDetail = 9,

        // Never change the value
        [EnumValueData(Name = "CrewPreviousExperience", KeyValue = "CRWPreviousExperience"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewPreviousExperience = 10,

        /// <summary>
        /// The folder is set per member and is not derived from the key. CRWTempDocs at 92, for
        /// example, uses VEntity although its key begins with CRW, so read the folder from the
        /// attribute rather than inferring it from a name pattern.
        /// </summary>
        [EnumValueData(Name = "RemittanceAdvice", KeyValue = "RemittanceAdvice"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        RemittanceAdvice = 11,

        // Never change the value
        [EnumValueData(Name = "CRWDocScanned", KeyValue = "CRWDocScanned"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWDocScanned = 12,

        /// <summary>
        /// Job at 51, PPMJob here, ADHOCJob at 205 and AdhocJob at 211 are four separate values.
        /// Only the first two carry a key and a folder.
        /// </summary>
        [EnumValueData(Name = "PPMJob", KeyValue = "PPMJob"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PPMJob = 13,
        /// <summary>
        /// Name is CrewLineups while KeyValue and the member name are both CRWLineups. Whether a
        /// caller's string matches therefore depends on which of the two attribute properties it is
        /// compared with.
        /// </summary>
        [EnumValueData(Name = "CrewLineups", KeyValue = "CRWLineups"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWLineups = 14,
        /// <summary>
        /// VesInventory at 15, VESINVHEADER at 93 and VesselInventoryDocument at 530 are distinct
        /// values. Only the first two resolve to a key and folder through the attributes.
        /// </summary>
        [EnumValueData(Name = "VesInventory", KeyValue = "VesInventory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesInventory = 15,
        /// <summary>
        /// The member is GeneralLedgerTransaction while Name and KeyValue are both GlTransaction.
        /// ToString on value 16 yields the member name, not the attribute string, so the two cannot
        /// be swapped in comparisons.
        /// </summary>
        [EnumValueData(Name = "GlTransaction", KeyValue = "GlTransaction"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        GeneralLedgerTransaction = 16,

        /// <summary>
        /// KeyValue adds a trailing s that Name lacks, CRWPersonalNotes against CrewPersonalNote.
        /// An exact comparison of one string against the other fails.
        /// </summary>
        [EnumValueData(Name = "CrewPersonalNote", KeyValue = "CRWPersonalNotes"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewPersonalNote = 17,
        /// <summary>
        /// Name and KeyValue carry a Document suffix that the member name PPMWorkOrderHistory
        /// lacks. WorkOrderHistory at 53 and GmsWorkOrderHistory at 327 are separate values.
        /// </summary>
        [EnumValueData(Name = "PPMWorkOrderHistoryDocument", KeyValue = "PPMWorkOrderHistoryDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PPMWorkOrderHistory = 18,

        // Never change the value
        [EnumValueData(Name = "RA_VesselAss", KeyValue = "RA_VesselAss"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        RA_VesselAss = 19,
        /// <summary>
        /// As at 18, the attribute strings end in Document while the member name PPMScheduleTask
        /// does not. ScheduleTaskComponentDetail at 52 is a different value with its own key.
        /// </summary>
        [EnumValueData(Name = "PPMScheduleTaskDocument", KeyValue = "PPMScheduleTaskDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PPMScheduleTask = 20,
        /// <summary>
        /// Company at 21, CompanyVettingDocuments at 22 and CompanyCompliance at 96 each have their
        /// own key. The bare COMPANYDOCUMENTS at 224 and CompanyMainainer at 247 carry none.
        /// </summary>
        [EnumValueData(Name = "Company", KeyValue = "Company"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Company = 21,
        [EnumValueData(Name = "CompanyVettingDocuments", KeyValue = "CompanyVettingDocuments"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CompanyVettingDocuments = 22,
        [EnumValueData(Name = "ViXDocuments", KeyValue = "ViXDocuments"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ViXDocuments = 23,

        // Never change the value
        [EnumValueData(Name = "VESENVMAN_Document", KeyValue = "VESENVMAN_Document"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesEnvManDocument = 24,
        /// <summary>
        /// The member SeaPassage is stored under the strings PosSeaPassage.
        /// SeaPassageFuelChangeOver at 155 and PortCallFuelChangeOver at 156 take their own keys,
        /// and the bare FuelChangeover at 317 has none.
        /// </summary>
        [EnumValueData(Name = "PosSeaPassage", KeyValue = "PosSeaPassage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        SeaPassage = 25,

        // Never change the value
        [EnumValueData(Name = "CRWPICS", KeyValue = "CRWPICS"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewPics = 26,
        /// <summary>
        /// JSA_JobDetail uses the VEntity folder. OfficeSafetyAssessment at 115 carries the Name
        /// and KeyValue JSA_JobDetailExtension but uses the Crew folder, so these two similar keys
        /// resolve to different folders.
        /// </summary>
        [EnumValueData(Name = "JSA_JobDetail", KeyValue = "JSA_JobDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        JSA_JobDetail = 27,
        /// <summary>
        /// DefectWorkOrderDocument here, DefectWorkOrder at 57, DefectReportWorkOrder at 60 and
        /// HotelDefectReportWorkOrder at 75 each have a separately written key. None of these keys
        /// is built from another.
        /// </summary>
        [EnumValueData(Name = "DefectWorkOrderDocument", KeyValue = "DefectWorkOrderDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectWorkOrderDocument = 28,
        /// <summary>
        /// The attribute strings are the upper-case VESPARTICULAR while the member is
        /// VesParticular. A case-sensitive comparison between ToString output and the key does not
        /// match.
        /// </summary>
        [EnumValueData(Name = "VESPARTICULAR", KeyValue = "VESPARTICULAR"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesParticular = 29,
        [EnumValueData(Name = "BUDGET_SupportingDocs", KeyValue = "BUDGET_SupportingDocs"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        BUDGET_SupportingDocs = 30,
        /// <summary>
        /// VESMOCDocument is keyed as VESMOC_Document, with an underscore the member name lacks.
        /// VesselMOC at 532 and MOC at 389 are bare values without a key.
        /// </summary>
        [EnumValueData(Name = "VESMOC_Document", KeyValue = "VESMOC_Document"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VESMOCDocument = 31,
        [EnumValueData(Name = "CRWMisconduct", KeyValue = "CRWMisconduct"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewMisconduct = 32,
        /// <summary>
        /// CrewContractTemplates here has a key and the Crew folder. The singular
        /// CrewContractTemplate at 262 and ContractTemplate at 255 are bare values, so a change to
        /// one does not reach the others.
        /// </summary>
        [EnumValueData(Name = "CRWContractTemplates", KeyValue = "CRWContractTemplates"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewContractTemplates = 33,
        [EnumValueData(Name = "VesselDocument", KeyValue = "VesselDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselDocument = 34,

        // Never change the value
        [EnumValueData(Name = "VL_InsuranceClaims", KeyValue = "VL_InsuranceClaims"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VL_InsuranceClaims = 35,
        /// <summary>
        /// This is the only member with a non-empty Prefix, PS_, and the only one placed in the
        /// CrewFinanceDocuments folder; every other attributed member has an empty Prefix.
        /// APSPaySlip at 207 and Payslip at 455 carry neither attribute.
        /// </summary>
        [EnumValueData(Name = "CrewPaySlips", KeyValue = "CrewPaySlips"), CloudDocument(Prefix = "PS_", CloudFolder = Enumerations.Storage.CloudFolder.CrewFinanceDocuments)]
        CrewPaySlips = 36,
        /// <summary>
        /// The member FinanceInvoice has the Name and KeyValue INVDocument and uses the VEntity
        /// folder, not the FinanceInvoice folder. The folder that shares its name is used only by
        /// FinanceInvoiceOld on the next entry.
        /// </summary>
        [EnumValueData(Name = "INVDocument", KeyValue = "INVDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FinanceInvoice = 37,
        [EnumValueData(Name = "FinanceInvoiceOld", KeyValue = "FinanceInvoiceOld"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.FinanceInvoice)]
        FinanceInvoiceOld = 38,

        /// <summary>
        /// JSADocument is keyed JSA_Document. The bare JSA at 367, Jsa at 377 and
        /// Document_JsaAttachment at 283 are separate values.
        /// </summary>
        [EnumValueData(Name = "JSA_Document", KeyValue = "JSA_Document"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        JSADocument = 39,

        // Never change the value
        [EnumValueData(Name = "CRWContractDetails", KeyValue = "CRWContractDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewContractDetails = 40,
        [EnumValueData(Name = "Charter", KeyValue = "Charter"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Charter = 41,
        [EnumValueData(Name = "PortEvent", KeyValue = "PortEvent"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PortEvent = 42,
        /// <summary>
        /// Bunker at 43 and POSBunker at 191 each have their own key, and both use the VEntity
        /// folder.
        /// </summary>
        [EnumValueData(Name = "Bunker", KeyValue = "Bunker"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Bunker = 43,
        [EnumValueData(Name = "PositionListActivity", KeyValue = "PositionListActivity"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PositionListActivity = 44,
        [EnumValueData(Name = "VesselGeneralArrangement", KeyValue = "VesselGeneralArrangement"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselGeneralArrangement = 45,
        [EnumValueData(Name = "VesselCertificate", KeyValue = "VesselCertificate"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselCertificate = 46,
        /// <summary>
        /// Garbage at 47, EnvironmentGarbageRecordBook at 122, GarbageLogbook at 322 and
        /// GarbageRecordBook at 323 are four values. Only the first two resolve to a key and
        /// folder.
        /// </summary>
        [EnumValueData(Name = "Garbage", KeyValue = "Garbage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Garbage = 47,
        /// <summary>
        /// Sewage at 48, EnvironmentSewageRecordBook at 123 and SewageDischarge at 488 are separate
        /// values. Only the first two carry attributes.
        /// </summary>
        [EnumValueData(Name = "Sewage", KeyValue = "Sewage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Sewage = 48,
        [EnumValueData(Name = "Ozone", KeyValue = "Ozone"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Ozone = 49,
        [EnumValueData(Name = "Oil", KeyValue = "Oil"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Oil = 50,

        // Never change the value
        [EnumValueData(Name = "Job", KeyValue = "Job"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Job = 51,
        [EnumValueData(Name = "ScheduleTaskComponentDetail", KeyValue = "ScheduleTaskComponentDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ScheduleTaskComponentDetail = 52,
        [EnumValueData(Name = "WorkOrderHistory", KeyValue = "WorkOrderHistory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WorkOrderHistory = 53,
        /// <summary>
        /// Component at 54, CBMComponent at 221 and PMSComponent at 436 are distinct values. Only
        /// this one has a key.
        /// </summary>
        [EnumValueData(Name = "Component", KeyValue = "Component"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Component = 54,
        [EnumValueData(Name = "ComponentMaintainer", KeyValue = "ComponentMaintainer"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ComponentMaintainer = 55,
        /// <summary>
        /// Spare at 56 and SpareSerialNo at 114 carry keys. SpareSerialNoCrating at 498 and
        /// SpareUniqueIdentifier at 499 do not.
        /// </summary>
        [EnumValueData(Name = "Spare", KeyValue = "Spare"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Spare = 56,

        // Never change the value
        [EnumValueData(Name = "DefectWorkOrder", KeyValue = "DefectWorkOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectWorkOrder = 57,
        [EnumValueData(Name = "ManagementOfChange", KeyValue = "ManagementOfChange"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ManagementOfChange = 58,
        [EnumValueData(Name = "JobSafetyAnalysis", KeyValue = "JobSafetyAnalysis"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        JobSafetyAnalysis = 59,
        [EnumValueData(Name = "DefectReportWorkOrder", KeyValue = "DefectReportWorkOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectReportWorkOrder = 60,
        [EnumValueData(Name = "ScheduleTaskMeasurementStandards", KeyValue = "ScheduleTaskMeasurementStandards"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ScheduleTaskMeasurementStandards = 61,
        [EnumValueData(Name = "WorkOrderHistoryComponentDetail", KeyValue = "WorkOrderHistoryComponentDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WorkOrderHistoryComponentDetail = 62,
        /// <summary>
        /// HazOcc at 63, OfficeHazOcc at 150 and HazoccAction at 200 carry keys. HAZOCS_ACTIONS at
        /// 333 does not.
        /// </summary>
        [EnumValueData(Name = "HazOcc", KeyValue = "HazOcc"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HazOcc = 63,
        [EnumValueData(Name = "Insurance", KeyValue = "Insurance"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Insurance = 64,

        // Never change the value
        [EnumValueData(Name = "CRWPersonalDetails", KeyValue = "CRWPersonalDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewPersonalDetails = 65,
        [EnumValueData(Name = "OnboardCrewing", KeyValue = "OnboardCrewing"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OnboardCrewing = 66,
        [EnumValueData(Name = "VesselTechnicalDocument", KeyValue = "VesselTechnicalDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselTechnicalDocument = 67,

        [EnumValueData(Name = "HotelDefectManager", KeyValue = "HotelDefectManager"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HotelDefectManager = 68,
        [EnumValueData(Name = "WeeklyMinutes", KeyValue = "WeeklyMinutes"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WeeklyMinutes = 69,
        [EnumValueData(Name = "DrillsAndCampaignsMaintainer", KeyValue = "DrillsAndCampaignsMaintainer"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DrillsAndCampaignsMaintainer = 70,
        [EnumValueData(Name = "VesselDrills", KeyValue = "VesselDrills"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselDrills = 71,
        [EnumValueData(Name = "ReportDrillsAndCampaigns", KeyValue = "ReportDrillsAndCampaigns"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ReportDrillsAndCampaigns = 72,
        [EnumValueData(Name = "CatalogueItem", KeyValue = "CatalogueItem"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CatalogueItem = 73,
        [EnumValueData(Name = "HotelDefectJob", KeyValue = "HotelDefectJob"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HotelDefectJob = 74,
        [EnumValueData(Name = "HotelDefectReportWorkOrder", KeyValue = "HotelDefectReportWorkOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HotelDefectReportWorkOrder = 75,
        /// <summary>
        /// CRWDocsOthers keeps its own name as Name and KeyValue. CrewDocument at 6, by contrast,
        /// has a member name that differs from its key CRWDocs.
        /// </summary>
        [EnumValueData(Name = "CRWDocsOthers", KeyValue = "CRWDocsOthers"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWDocsOthers = 76,
        [EnumValueData(Name = "CRWRequirement", KeyValue = "CRWRequirement"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWRequirement = 77,

        // Never change the value
        [EnumValueData(Name = "CRWMedicalHistory", KeyValue = "CRWMedicalHistory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWMedicalHistory = 78,
        [EnumValueData(Name = "CRWAppraisal", KeyValue = "CRWAppraisal"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWAppraisal = 79,
        [EnumValueData(Name = "PerformanceAppraisal", KeyValue = "PerformanceAppraisal"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PerformanceAppraisal = 80,
        /// <summary>
        /// PRLPeriod, PRLPeriodTranHeader, the two APS_ members below and PRLPeriodHeader at 108
        /// use the CrewPayroll folder. PRLPeriodPortage at 89, PRLBankFile at 90 and
        /// PRLExportTemplateTracking at 105 use Crew, so the folder has to be read per member.
        /// </summary>
        [EnumValueData(Name = "PRLPeriod", KeyValue = "PRLPeriod"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewPayroll)]
        PRLPeriod = 81,
        [EnumValueData(Name = "PRLPeriodTranHeader", KeyValue = "PRLPeriodTranHeader"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewPayroll)]
        PRLPeriodTranHeader = 82,
        [EnumValueData(Name = "APS_Crew_Allotment", KeyValue = "APS_Crew_Allotment"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewPayroll)]
        APS_Crew_Allotment = 83,
        [EnumValueData(Name = "APS_Vessel_Period", KeyValue = "APS_Vessel_Period"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewPayroll)]
        APS_Vessel_Period = 84,

        [EnumValueData(Name = "CatalogSection", KeyValue = "CatalogSection"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CatalogSection = 85,
        /// <summary>
        /// The CrewOptimiser folder is used only by this member and CRWOptimiserResponse on the
        /// next entry.
        /// </summary>
        [EnumValueData(Name = "CRWOptimiserRequest", KeyValue = "CRWOptimiserRequest"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewOptimiser)]
        CRWOptimiserRequest = 86,
        [EnumValueData(Name = "CRWOptimiserResponse", KeyValue = "CRWOptimiserResponse"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewOptimiser)]
        CRWOptimiserResponse = 87,
        [EnumValueData(Name = "DocManCloudFile", KeyValue = "DocManCloudFile"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DocManCloudFile = 88,
        [EnumValueData(Name = "PRLPeriodPortage", KeyValue = "PRLPeriodPortage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        PRLPeriodPortage = 89,
        [EnumValueData(Name = "PRLBankFile", KeyValue = "PRLBankFile"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        PRLBankFile = 90,
        /// <summary>
        /// RescheduleWorkOrder at 91 and WorkOrderRescheduling at 553 are separate values. Only the
        /// first has a key.
        /// </summary>
        [EnumValueData(Name = "RescheduleWorkOrder", KeyValue = "RescheduleWorkOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        RescheduleWorkOrder = 91,

        // Never change the value
        [EnumValueData(Name = "CRWTempDocs", KeyValue = "CRWTempDocs"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CRWTempDocs = 92,
        /// <summary>
        /// VESINVHEADER at 93 and INVHEADER at 109 are different values with different keys,
        /// although one key string is contained in the other.
        /// </summary>
        [EnumValueData(Name = "VESINVHEADER", KeyValue = "VESINVHEADER"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VESINVHEADER = 93,
        [EnumValueData(Name = "CRWWaiver", KeyValue = "CRWWaiver"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWWaiver = 94,

        [EnumValueData(Name = "MOCGuidelines", KeyValue = "MOCGuidelines"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        MOCGuidelines = 95,
        [EnumValueData(Name = "CompanyCompliance", KeyValue = "CompanyCompliance"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CompanyCompliance = 96,
        [EnumValueData(Name = "PortPlanningActivity", KeyValue = "PortPlanningActivity"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PortPlanningActivity = 97,
        /// <summary>
        /// Name, KeyValue and the member name are spelled identically. Renaming the member alone
        /// leaves the key strings unchanged, and the key must still be matched character for
        /// character.
        /// </summary>
        [EnumValueData(Name = "VesselInspectioSectionImage", KeyValue = "VesselInspectioSectionImage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselInspectioSectionImage = 98,

        // Never change the value
        [EnumValueData(Name = "Vessel", KeyValue = "Vessel"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Vessel = 99,
        /// <summary>
        /// PortAlert at 100 has a key. AlertMaintainer at 212 and the two Maintainer_PortAlert_
        /// members at 396 and 397 are bare values.
        /// </summary>
        [EnumValueData(Name = "PortAlert", KeyValue = "PortAlert"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PortAlert = 100,

        /// <summary>
        /// Inspection is 101, and the member Inspections further down is declared equal to it with
        /// the same attributes. Both names denote one value, and ToString on 101 may return either
        /// name.
        /// </summary>
        [EnumValueData(Name = "Inspection", KeyValue = "Inspection"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Inspection = 101,
        [EnumValueData(Name = "CRWDebriefing", KeyValue = "CRWDebriefing"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWDebriefing = 102,
        /// <summary>
        /// CRWAllotments2 at 103 uses the Crew folder, while APS_Crew_Allotment at 83 uses
        /// CrewPayroll.
        /// </summary>
        [EnumValueData(Name = "CRWAllotments2", KeyValue = "CRWAllotments2"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWAllotments2 = 103,

        // Never change the value
        [EnumValueData(Name = "Crwsalarytransferletterdetail", KeyValue = "Crwsalarytransferletterdetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        Crwsalarytransferletterdetail = 104,
        [EnumValueData(Name = "PRLExportTemplateTracking", KeyValue = "PRLExportTemplateTracking"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        PRLExportTemplateTracking = 105,
        [EnumValueData(Name = "MOCTaskBreakDown", KeyValue = "MOCTaskBreakDown"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        MOCTaskBreakDown = 106,
        /// <summary>
        /// MOCTaskPermit here at 107 and the bare MocTaskPermit at 413 differ only in letter case.
        /// A case-sensitive Enum.Parse keeps them apart, but a case-insensitive parse cannot tell
        /// which is meant.
        /// </summary>
        [EnumValueData(Name = "MOCTaskPermit", KeyValue = "MOCTaskPermit"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        MOCTaskPermit = 107,

        // Never change the value
        [EnumValueData(Name = "PRLPeriodHeader", KeyValue = "PRLPeriodHeader"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.CrewPayroll)]
        PRLPeriodHeader = 108,
        [EnumValueData(Name = "INVHEADER", KeyValue = "INVHEADER"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        INVHEADER = 109,
        /// <summary>
        /// The member is CrewInterviewDetails while both attribute strings are
        /// CRW_InterviewDetails, so the key cannot be produced from ToString output.
        /// </summary>
        [EnumValueData(Name = "CRW_InterviewDetails", KeyValue = "CRW_InterviewDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CrewInterviewDetails = 110,
        [EnumValueData(Name = "ENTTechDocument", KeyValue = "ENTTechDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ENTTechDocument = 111,

        // Never change the value
        [EnumValueData(Name = "OrderLine", KeyValue = "OrderLine"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OrderLine = 112,
        [EnumValueData(Name = "VesselSupplierQuote", KeyValue = "VesselSupplierQuote"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselSupplierQuote = 113,

        [EnumValueData(Name = "SpareSerialNo", KeyValue = "SpareSerialNo"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        SpareSerialNo = 114,

        // Never change the value
        [EnumValueData(Name = "JSA_JobDetailExtension", KeyValue = "JSA_JobDetailExtension"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        OfficeSafetyAssessment = 115,
        [EnumValueData(Name = "ENTINVComparator", KeyValue = "ENTINVComparator"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ENTINVComparator = 116,

        /// <summary>
        /// InventoryLandingForm at 117 has a key. VesselInventoryLandingForm at 556, LandingForm at
        /// 380 and ODSGasLandingForm at 420 are bare values.
        /// </summary>
        [EnumValueData(Name = "InventoryLandingForm", KeyValue = "InventoryLandingForm"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InventoryLandingForm = 117,
        [EnumValueData(Name = "InspectionMaintainer", KeyValue = "InspectionMaintainer"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InspectionMaintainer = 118,
        [EnumValueData(Name = "InventoryLandingFormItem", KeyValue = "InventoryLandingFormItem"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InventoryLandingFormItem = 119,

        // Never change the value
        [EnumValueData(Name = "EnvironmentORBPartA", KeyValue = "EnvironmentORBPartA"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentORBPartA = 120,
        [EnumValueData(Name = "EnvironmentORBPartB", KeyValue = "EnvironmentORBPartB"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentORBPartB = 121,
        [EnumValueData(Name = "EnvironmentGarbageRecordBook", KeyValue = "EnvironmentGarbageRecordBook"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentGarbageRecordBook = 122,
        [EnumValueData(Name = "EnvironmentSewageRecordBook", KeyValue = "EnvironmentSewageRecordBook"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentSewageRecordBook = 123,
        [EnumValueData(Name = "EnvironmentODSRecordBookAnnexureII", KeyValue = "EnvironmentODSRecordBookAnnexureII"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentODSRecordBookAnnexureII = 124,
        [EnumValueData(Name = "EnvironmentODSRecordBookAnnexureIII", KeyValue = "EnvironmentODSRecordBookAnnexureIII"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EnvironmentODSRecordBookAnnexureIII = 125,

        // Never change the value
        [EnumValueData(Name = "EntityInvoiceDepreciationHistory", KeyValue = "EntityInvoiceDepreciationHistory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityInvoiceDepreciationHistory = 126,
        [EnumValueData(Name = "EntityInvoiceAccrualHistory", KeyValue = "EntityInvoiceAccrualHistory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityInvoiceAccrualHistory = 127,
        [EnumValueData(Name = "EntityStock", KeyValue = "EntityStock"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityStock = 128,
        [EnumValueData(Name = "EntityStockImage", KeyValue = "EntityStockImage"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityStockImage = 129,
        [EnumValueData(Name = "EntityOrderLine", KeyValue = "EntityOrderLine"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityOrderLine = 130,
        [EnumValueData(Name = "EntityRollAndClearHistory", KeyValue = "EntityRollAndClearHistory"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityRollAndClearHistory = 131,
        [EnumValueData(Name = "InterCompanySettlementRequest", KeyValue = "InterCompanySettlementRequest"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InterCompanySettlementRequest = 132,
        /// <summary>
        /// EntityCatalogueItem at 133, CatalogueItem at 73 and VesselCatalogueItems at 525 are
        /// distinct values. So are EntityCatalogueSection at 134, CatalogSection at 85 and
        /// CatalogueSection at 232, of which only the first two carry keys.
        /// </summary>
        [EnumValueData(Name = "EntityCatalogueItem", KeyValue = "EntityCatalogueItem"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityCatalogueItem = 133,
        [EnumValueData(Name = "EntityCatalogueSection", KeyValue = "EntityCatalogueSection"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityCatalogueSection = 134,
        /// <summary>
        /// KeyValue CRWCentralisedRequest is singular and prefixed, while Name and the member are
        /// CentralisedRequests. Name and KeyValue cannot be used in place of each other here.
        /// </summary>
        [EnumValueData(Name = "CentralisedRequests", KeyValue = "CRWCentralisedRequest"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CentralisedRequests = 135,
        [EnumValueData(Name = "EngineLogbookDailyReport", KeyValue = "EngineLogbookDailyReport"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EngineLogbookDailyReport = 136,
        [EnumValueData(Name = "VesselContractSupplier", KeyValue = "VesselContractSupplier"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselContractSupplier = 137,
        [EnumValueData(Name = "EntPurchUnmatchedInvoice", KeyValue = "EntPurchUnmatchedInvoice"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntPurchUnmatchedInvoice = 138,
        /// <summary>
        /// Name PromotionManagement and KeyValue CRWPromotionHeader share no common stem, so a
        /// lookup by one string never finds the other.
        /// </summary>
        [EnumValueData(Name = "PromotionManagement", KeyValue = "CRWPromotionHeader"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        PromotionManagement = 139,
        [EnumValueData(Name = "ReportPerformance", KeyValue = "ReportPerformance"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ReportPerformance = 140,
        /// <summary>
        /// KeyValue adds a CRW prefix to the Name RecruitmentTracking. The folder is Crew, as with
        /// the other keys that begin with CRW around it.
        /// </summary>
        [EnumValueData(Name = "RecruitmentTracking", KeyValue = "CRWRecruitmentTracking"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        RecruitmentTracking = 141,

        // Never change the value
        [EnumValueData(Name = "DefectCOCDetail", KeyValue = "DefectCOCDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectCOCDetail = 142,
        [EnumValueData(Name = "CargoBOLDocument", KeyValue = "CargoBOLDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CargoBOLDocument = 143,
        /// <summary>
        /// Name is PRLContracts and KeyValue is PrlContracts. They differ only in case, so a
        /// case-sensitive comparison of the two strings fails.
        /// </summary>
        [EnumValueData(Name = "PRLContracts", KeyValue = "PrlContracts"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        PRLContracts = 144,

        // Never change the value
        [EnumValueData(Name = "CRWNTBRReason", KeyValue = "CRWNTBRReason"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWNTBRReason = 145,
        [EnumValueData(Name = "FundReqDetail", KeyValue = "FundReqDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundReqDetail = 146,
        [EnumValueData(Name = "FundReqAgentUnapaid", KeyValue = "FundReqAgentUnapaid"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundReqAgentUnapaid = 147,
        [EnumValueData(Name = "FundReqNonAgentUnapaid", KeyValue = "FundReqNonAgentUnapaid"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundReqNonAgentUnapaid = 148,
        [EnumValueData(Name = "VesselManagementStart", KeyValue = "VesselManagementStart"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselManagementStart = 149,

        /// <summary>
        /// VesselManagementStart at 149 and VesselManagementEnd at 152 are separate values with
        /// their own keys, and WorkPlanning at 151 sits between them.
        /// </summary>
        [EnumValueData(Name = "OfficeHazOcc", KeyValue = "OfficeHazOcc"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OfficeHazOcc = 150,
        [EnumValueData(Name = "WorkPlanning", KeyValue = "WorkPlanning"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WorkPlanning = 151,
        [EnumValueData(Name = "VesselManagementEnd", KeyValue = "VesselManagementEnd"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselManagementEnd = 152,

        // Never change the value
        [EnumValueData(Name = "WarehouseRecOrdLineDoc", KeyValue = "WarehouseRecOrdLineDoc"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WarehouseRecOrdLineDoc = 153,
        /// <summary>
        /// InspectionFinding at 154 has a key. Finding at 312, CloudFindingDocument at 242 and
        /// FindingsCorrectiveAction at 313 are bare values.
        /// </summary>
        [EnumValueData(Name = "InspectionFinding", KeyValue = "InspectionFinding"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InspectionFinding = 154,

        [EnumValueData(Name = "SeaPassageFuelChangeOver", KeyValue = "SeaPassageFuelChangeOver"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        SeaPassageFuelChangeOver = 155,
        [EnumValueData(Name = "PortCallFuelChangeOver", KeyValue = "PortCallFuelChangeOver"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PortCallFuelChangeOver = 156,
        /// <summary>
        /// MOCLTaskBreakDown and MOCLTaskPermit are separate values from MOCTaskBreakDown at 106
        /// and MOCTaskPermit at 107. All four have keys.
        /// </summary>
        [EnumValueData(Name = "MOCLTaskBreakDown", KeyValue = "MOCLTaskBreakDown"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        MOCLTaskBreakDown = 157,
        [EnumValueData(Name = "MOCLTaskPermit", KeyValue = "MOCLTaskPermit"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        MOCLTaskPermit = 158,

        // Never change the value
        [EnumValueData(Name = "VATReportBatchRequest", KeyValue = "VATReportBatchRequest"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VATReportBatchRequest = 159,
        [EnumValueData(Name = "FundNOIItem", KeyValue = "FundNOIItem"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundNOIItem = 160,
        [EnumValueData(Name = "CRWBenefits", KeyValue = "CRWBenefits"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWBenefits = 161,
        [EnumValueData(Name = "DryDock", KeyValue = "DryDock"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DryDock = 162,
        [EnumValueData(Name = "POSPortSTSVesselDetails", KeyValue = "POSPortSTSVesselDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        POSPortSTSVesselDetails = 163,

        /// <summary>
        /// PosEventFuelCorrectionData here and POSEventFuelCorrectionAttribute at 171 begin with
        /// differently cased prefixes. Their keys must be matched exactly as written.
        /// </summary>
        [EnumValueData(Name = "PosEventFuelCorrectionData", KeyValue = "PosEventFuelCorrectionData"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        PosEventFuelCorrectionData = 164,
        /// <summary>
        /// OfficeManagementOfChange at 165 and ManagementOfChange at 58 are separate keyed values.
        /// ManagementOfChangePermit at 403 and MarineManagementOfChangeFiles at 409 are bare.
        /// </summary>
        [EnumValueData(Name = "OfficeManagementOfChange", KeyValue = "OfficeManagementOfChange"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OfficeManagementOfChange = 165,
        [EnumValueData(Name = "OfficeMOCTaskBreakDown", KeyValue = "OfficeMOCTaskBreakDown"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OfficeMOCTaskBreakDown = 166,
        [EnumValueData(Name = "OfficeMOCTaskPermit", KeyValue = "OfficeMOCTaskPermit"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        OfficeMOCTaskPermit = 167,
        [EnumValueData(Name = "FnHobBillingInput", KeyValue = "FnHobBillingInput"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FnHobBillingInput = 168,

        [EnumValueData(Name = "FNWithholdingTaxCertDet", KeyValue = "FNWithholdingTaxCertDet"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FNWithholdingTaxCertDet = 169,
        /// <summary>
        /// InsuranceClaimDamageReport at 170, VL_InsuranceClaims at 35 and Insurance at 64 carry
        /// keys. InsuranceClaimDocuments at 361 and InsuranceEnquiry at 362 do not.
        /// </summary>
        [EnumValueData(Name = "InsuranceClaimDamageReport", KeyValue = "InsuranceClaimDamageReport"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InsuranceClaimDamageReport = 170,

        [EnumValueData(Name = "POSEventFuelCorrectionAttribute", KeyValue = "POSEventFuelCorrectionAttribute"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        POSEventFuelCorrectionAttribute = 171,

        // Never change the value
        [EnumValueData(Name = "CashAdvanceSummary", KeyValue = "CashAdvanceSummary"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        CashAdvanceSummary = 172,
        [EnumValueData(Name = "ADM10", KeyValue = "ADM10"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ADM10 = 173,
        /// <summary>
        /// Name is CadetProgramDetails while KeyValue adds a CRW prefix. Lookups by Name and by
        /// KeyValue need different strings.
        /// </summary>
        [EnumValueData(Name = "CadetProgramDetails", KeyValue = "CRWCadetProgramDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CadetProgramDetails = 174,
        /// <summary>
        /// GeneratorTrail and the three engine-performance members after it use the Crew folder.
        /// The bare MainEnginePerformance at 395 and VesselMonthlyPerformance at 533 carry no
        /// folder.
        /// </summary>
        [EnumValueData(Name = "GeneratorTrail", KeyValue = "GeneratorTrail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        GeneratorTrail = 175,
        [EnumValueData(Name = "GeneratorMonthlyPerformance", KeyValue = "GeneratorMonthlyPerformance"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        GeneratorMonthlyPerformance = 176,
        [EnumValueData(Name = "MainEngineTrail", KeyValue = "MainEngineTrail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        MainEngineTrail = 177,
        [EnumValueData(Name = "MainEngineMonthlyPerformance", KeyValue = "MainEngineMonthlyPerformance"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        MainEngineMonthlyPerformance = 178,

        [EnumValueData(Name = "FundReqOwners", KeyValue = "FundReqOwners"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundReqOwners = 179,

        // Never change the value
        [EnumValueData(Name = "FundReqIntervessel", KeyValue = "FundReqIntervessel"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        FundReqIntervessel = 180,
        [EnumValueData(Name = "VerifierCertificate", KeyValue = "VerifierCertificate"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VerifierCertificate = 181,
        /// <summary>
        /// ProjectAttachments at 182, ProjectClosureAttachments at 183 and EntityProjectAttachment
        /// at 197 are separate keyed values, and ProjectOrder at 471 is bare.
        /// </summary>
        [EnumValueData(Name = "ProjectAttachments", KeyValue = "ProjectAttachments"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ProjectAttachments = 182,
        [EnumValueData(Name = "ProjectClosureAttachments", KeyValue = "ProjectClosureAttachments"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ProjectClosureAttachments = 183,
        [EnumValueData(Name = "DocumentManagerVersion", KeyValue = "DocumentManagerVersion"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DocumentManagerVersion = 184,

        /// <summary>
        /// WorkOrder at 185 has a key. WORKORDER_DOCUMENT at 541, WorkOrderAttachment at 551 and
        /// HDM_WorkOrder at 337 are bare values.
        /// </summary>
        [EnumValueData(Name = "WorkOrder", KeyValue = "WorkOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        WorkOrder = 185,
        /// <summary>
        /// DefectCorrectiveAction at 186 and its closure at 187 carry keys. The bare
        /// CorrectiveAction at 256, CorrectiveActionClosure at 257 and DefectCorrectiveActionReport
        /// at 274 are different values.
        /// </summary>
        [EnumValueData(Name = "DefectCorrectiveAction", KeyValue = "DefectCorrectiveAction"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectCorrectiveAction = 186,
        [EnumValueData(Name = "DefectCorrectiveActionClosure", KeyValue = "DefectCorrectiveActionClosure"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        DefectCorrectiveActionClosure = 187,

        /// <summary>
        /// HOBDocument at 188 and FnHobBillingInput at 168 have separate keys, with the shared
        /// letters in different case.
        /// </summary>
        [EnumValueData(Name = "HOBDocument", KeyValue = "HOBDocument"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HOBDocument = 188,

        [EnumValueData(Name = "InspectionFindingCorrectiveAction", KeyValue = "InspectionFindingCorrectiveAction"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InspectionFindingCorrectiveAction = 189,
        [EnumValueData(Name = "InspectionFindingCorrectiveActionClosure", KeyValue = "InspectionFindingCorrectiveActionClosure"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        InspectionFindingCorrectiveActionClosure = 190,

        // Never change the value
        [EnumValueData(Name = "POSBunker", KeyValue = "POSBunker"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        POSBunker = 191,
        [EnumValueData(Name = "ShorePowerEvent", KeyValue = "ShorePowerEvent"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        ShorePowerEvent = 192,

        [EnumValueData(Name = "CRWOBJoiningBrief", KeyValue = "CRWOBJoiningBrief"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.Crew)]
        CRWOBJoiningBrief = 193,

        [EnumValueData(Name = "JobMaintainer", KeyValue = "JobMaintainer"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        JobMaintainer = 194,
        /// <summary>
        /// RENTEVIASetup at 195 has a key. RENTEVIAEquipment at 473 and
        /// RENTEVIAEquipmentDetailImage at 474 have none.
        /// </summary>
        [EnumValueData(Name = "RENTEVIASetup", KeyValue = "RENTEVIASetup"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        RENTEVIASetup = 195,

        // Never change the value
        [EnumValueData(Name = "EntitySalesOrder", KeyValue = "EntitySalesOrder"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntitySalesOrder = 196,
        [EnumValueData(Name = "EntityProjectAttachment", KeyValue = "EntityProjectAttachment"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        EntityProjectAttachment = 197,

        /// <summary>
        /// VesselEPermit here at 198 and the bare VESSELEPERMIT at 517 differ only in case. A
        /// case-insensitive parse of either spelling cannot tell them apart.
        /// </summary>
        [EnumValueData(Name = "VesselEPermit", KeyValue = "VesselEPermit"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VesselEPermit = 198,

        [EnumValueData(Name = "YardDetail", KeyValue = "YardDetail"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        YardDetail = 199,
        [EnumValueData(Name = "HazoccAction", KeyValue = "HazoccAction"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        HazoccAction = 200,

        [EnumValueData(Name = "AlertDetails", KeyValue = "AlertDetails"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        AlertDetails = 201,

        /// <summary>
        /// AlertChecklist at 202 is the last member of the attributed run. From 203 on only the two
        /// aliases carry attributes.
        /// </summary>
        [EnumValueData(Name = "AlertChecklist", KeyValue = "AlertChecklist"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        AlertChecklist = 202,
        /// <summary>
        /// From here, members other than the two aliases carry no EnumValueData or CloudDocument,
        /// so an attribute lookup on these values finds nothing and callers that need a key or
        /// folder must handle that absence. Numbers rise by one in ordinal name order, where
        /// capitals sort before the underscore and the underscore before lower-case letters. That
        /// is why ACTIONATTACHMENT at 203 comes before AccessibleWastePumpRooms at 208.
        /// </summary>
        ACTIONATTACHMENT = 203,
        ACTIONCLOSUREATTACHMENT = 204,
        /// <summary>
        /// ADHOCJob at 205 and AdhocJob at 211 differ only in letter case. A case-sensitive parse
        /// maps each spelling to its own number, while a case-insensitive parse cannot tell which
        /// is meant.
        /// </summary>
        ADHOCJob = 205,
        AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry = 206,
        APSPaySlip = 207,
        AccessibleWastePumpRooms = 208,
        AccountingInvoice = 209,
        AccountingVoucher = 210,
        AdhocJob = 211,
        AlertMaintainer = 212,
        Attachment = 213,
        AttachmentReceipt = 214,
        Attachments = 215,
        BATCH_STARTER_DOCUMENTS = 216,
        BMLSpareCatalog = 217,
        BankFiles = 218,
        C = 219,
        CBA = 220,
        CBMComponent = 221,
        CBMCondition = 222,
        CBMJobTask = 223,
        /// <summary>
        /// COMPANYDOCUMENTS at 224 is a bare value, separate from the keyed Company at 21 and
        /// CompanyVettingDocuments at 22.
        /// </summary>
        COMPANYDOCUMENTS = 224,
        CONTROL_OF_WORK = 225,
        CORE_Parts = 226,
        CREW_RISK_ASSESSMENT = 227,
        CSR = 228,
        Catalogue = 229,
        CatalogueAttachments = 230,
        CatalogueItemPictures = 231,
        CatalogueSection = 232,
        CatalogueSectionImages = 233,
        CbmFluidAttachments = 234,
        CbmReports = 235,
        CbmVibrationAttachments = 236,
        /// <summary>
        /// Certificate at 237, CertificateDetail at 238 and VesselCertificate at 46 are distinct
        /// values, and only the last has a key.
        /// </summary>
        Certificate = 237,
        CertificateDetail = 238,
        CertificateUploadDigitalVerification = 239,
        CertificatesAndAttachments = 240,
        CleaningOfCargoTanks = 241,
        CloudFindingDocument = 242,
        CloudGeneralInspectionDocument = 243,
        Comments = 244,
        Commitment = 245,
        Communication = 246,
        CompanyMainainer = 247,
        ComponentImage = 248,
        ComponentJobFiles = 249,
        ComponentPhotos = 250,
        ComponentProductIllustrationImage = 251,
        CondistionBasedMonitoring = 252,
        ConditionMonitoringTaskDocument = 253,
        ContractSupplier = 254,
        ContractTemplate = 255,
        CorrectiveAction = 256,
        CorrectiveActionClosure = 257,
        CorrectiveActionReport = 258,
        Created = 259,
        CrewCBA = 260,
        /// <summary>
        /// CrewContract at 261 and CrewContractTemplate at 262 are bare, unlike CrewContractDetails
        /// at 40 and CrewContractTemplates at 33, which both use the Crew folder.
        /// </summary>
        CrewContract = 261,
        CrewContractTemplate = 262,
        DEFAULT_DOCUMENTS = 263,
        DEFECT = 264,
        /// <summary>
        /// DEFECTMANAGER at 265, DefectManagerAttachment at 277 and
        /// DefectManager_StartTabAttachmentsSubTab at 278 are three values. Their order follows the
        /// ordinal rule where capitals sort before the underscore.
        /// </summary>
        DEFECTMANAGER = 265,
        DM_GA = 266,
        DWCTransaction = 267,
        DWOTransaction = 268,
        DailyReports = 269,
        DedicatedCleanBallastTank = 270,
        DefectActionReport = 271,
        DefectAndCondition = 272,
        DefectCertificateAssociation = 273,
        DefectCorrectiveActionReport = 274,
        DefectJobOrderAttachments = 275,
        DefectJobs = 276,
        DefectManagerAttachment = 277,
        DefectManager_StartTabAttachmentsSubTab = 278,
        Dialog = 279,
        DigitalVerificationBatch = 280,
        DischargeToAtmosphere = 281,
        DischargeWaste = 282,
        Document_JsaAttachment = 283,
        DocumentationCategory = 284,
        ELBApprovedReport = 285,
        ENCREWTAB = 286,
        ENMACHTAB = 287,
        ENVESSELTAB = 288,
        ENVTAB = 289,
        EarningDeductionDocuments = 290,
        EmailAttachment = 291,
        EnforcementDocument = 292,
        EntityConfirmShipment = 293,
        EntityPurchaseOrderLine = 294,
        EnvAttachment = 295,
        Environment = 296,
        EnvironmentAttachment = 297,
        EnvironmentDocuments = 298,
        EnvironmentEvents = 299,
        /// <summary>
        /// EnvironmentManager at 300 and EnvironmentalManager at 306 differ by two letters and are
        /// separate values. Environment_Safety_Report_Discharge_or_Service_Report at 301 sits
        /// between Environment and Environmental because the underscore sorts before lower-case a.
        /// </summary>
        EnvironmentManager = 300,
        Environment_Safety_Report_Discharge_or_Service_Report = 301,
        Environmental = 302,
        EnvironmentalLogbook = 303,
        EnvironmentalManagement = 304,
        EnvironmentalManagementDocuments = 305,
        EnvironmentalManager = 306,
        EquipmentMaintenanceLog = 307,
        EquipmentMaintenanceLogbook = 308,
        Equipments = 309,
        EventReportDischargeAttachment = 310,
        FilesAttachment = 311,
        Finding = 312,
        FindingsCorrectiveAction = 313,
        FluidAnalysisAttachment = 314,
        Framework_Orderline_Document = 315,
        FreshWaterProductionLog = 316,
        FuelChangeover = 317,
        FullView = 318,
        GENERALARRANGEMENTDRAWING = 319,
        GLWS00000001 = 320,
        GP_BANK_FILE = 321,
        GarbageLogbook = 322,
        GarbageRecordBook = 323,
        General = 324,
        GeneralAttachmentDocument = 325,
        GeneralLedger = 326,
        GmsWorkOrderHistory = 327,
        /// <summary>
        /// Guidance at 328 through Guidance_Document at 332 are five distinct values.
        /// GuidanceDocument and Guidance_Document differ only by the underscore.
        /// </summary>
        Guidance = 328,
        GuidanceDocument = 329,
        GuidanceDocumentLink = 330,
        GuidanceDocuments = 331,
        Guidance_Document = 332,
        HAZOCS_ACTIONS = 333,
        HDM = 334,
        HDMWorkOrderAttachments = 335,
        HDM_WorkHistory = 336,
        HDM_WorkOrder = 337,
        HDM_WorkOrderDetail = 338,
        HM_WorkOrder = 339,
        /// <summary>
        /// HOTEL_DEFECT_MANAGER at 340, HotelDefect at 343 and Hotel_Defect at 344 are bare.
        /// HotelDefectManager at 68 is the keyed one.
        /// </summary>
        HOTEL_DEFECT_MANAGER = 340,
        HdmWorkOrderHistory = 341,
        HistoricDoc = 342,
        HotelDefect = 343,
        Hotel_Defect = 344,
        HullAndUnderWaterHullInspection = 345,
        IMR_ATTACHMENT = 346,
        Illustration = 347,
        Image = 348,
        ImageAttachment = 349,
        InspectionCorrectiveAction = 350,
        InspectionCorrectiveActionEvidence = 351,
        InspectionEvidenceCoverImage = 352,
        InspectionEvidenceHighResolutionCoverPhotograph = 353,
        InspectionPhotograph = 354,
        InspectionPhotographs = 355,
        InspectionRatingAttachments = 356,
        InspectionReport = 357,
        InspectionSectionRatings = 358,
        InspectionTemplateDocument = 359,
        /// <summary>
        /// Inspections is declared equal to Inspection, so it adds a name, not a value. It sits
        /// where 360 would fall, and no member holds 360, which is why InsuranceClaimDocuments
        /// jumps to 361. Its attributes match those on Inspection, so a lookup by value returns the
        /// same strings whichever of the two names ToString yields.
        /// </summary>
        [EnumValueData(Name = "Inspection", KeyValue = "Inspection"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        Inspections = Inspection,
        InsuranceClaimDocuments = 361,
        InsuranceEnquiry = 362,
        Investigation = 363,
        Invoice = 364,
        InvoiceDocumentEntity = 365,
        ItemReceived = 366,
        /// <summary>
        /// JSA at 367 and Jsa at 377 differ only in case. A case-insensitive parse cannot separate
        /// them, while a case-sensitive parse keeps them distinct.
        /// </summary>
        JSA = 367,
        JSAAttachment = 368,
        JSASchedule = 369,
        JobAttachment = 370,
        JobComponentImage = 371,
        JobImage = 372,
        JobParameterAnalysisReport = 373,
        Joining = 374,
        JoiningDocument = 375,
        JournalDocument = 376,
        Jsa = 377,
        LFDOC = 378,
        LINKED_DOCUMENT = 379,
        LandingForm = 380,
        LandingFormDocumentation = 381,
        LandingItem = 382,
        Leaving = 383,
        LeavingDocument = 384,
        Ledger = 385,
        LedgerDocument = 386,
        Ledgers = 387,
        LinkedDocument = 388,
        MOC = 389,
        MOCApproverStakeholder = 390,
        MOCTaskBreakDownDetails = 391,
        MOCTaskPermits = 392,
        MOC_CREATE_TASK = 393,
        MachineryLog = 394,
        MainEnginePerformance = 395,
        Maintainer_PortAlert_Category = 396,
        Maintainer_PortAlert_QuestionReply = 397,
        Maintenance = 398,
        MaintenanceChecklist = 399,
        MaintenanceGuideline = 400,
        MaintenanceJobs = 401,
        ManagementDateGuidelines = 402,
        ManagementOfChangePermit = 403,
        ManagementType = 404,
        ManagerGuidelines = 405,
        Manuals = 406,
        ManufacturingTestCertificate = 407,
        Marine = 408,
        MarineManagementOfChangeFiles = 409,
        MarineModule = 410,
        MaritimeAffairs = 411,
        MeasurementStandard = 412,
        /// <summary>
        /// MocTaskPermit at 413 and MOCTaskPermit at 107 differ only in case, and MOCTaskPermits at
        /// 392 adds a trailing s. All three are separate values.
        /// </summary>
        MocTaskPermit = 413,
        NSO = 414,
        NoxRecordBook = 415,
        OBCrewExpenseInvoice = 416,
        ODSCurrentROB = 417,
        ODSGAS_PartDocuments = 418,
        ODSGasEquipment = 419,
        ODSGasLandingForm = 420,
        ODSGasSupplyDetails = 421,
        ODSSSN = 422,
        ORAInstruction = 423,
        ORBWaste = 424,
        O_Disch = 425,
        OdsAnnexureIVVerifiedReports = 426,
        OdsGasMassDetails = 427,
        OfficeVesselModuleAttachment = 428,
        OilRecordBookPartI = 429,
        OperationalWasteLogForOilCargoResiduesII = 430,
        OperationalWasteLogForOilCargoResiduesIII = 431,
        Order_Line_Spares = 432,
        Other = 433,
        OtherSASDocument = 434,
        PALVSSpares = 435,
        PMSComponent = 436,
        PMSMaintenanceDetailTab = 437,
        PMSWorkOrderDocument = 438,
        PMS_HRD2 = 439,
        PMS_JOB_INFOGRAPHIC = 440,
        PMS_PMSCOMP_ImageFile = 441,
        PMS_PMSCOMP_VIBRATIONJOBIMAGE = 442,
        PMS_PMSJBSCH_Thermographic = 443,
        PMWODueDate = 444,
        PO_Attachments = 445,
        PO_SHIP_PAYMENT = 446,
        PP_CertificateOrder = 447,
        PP_OrderLine = 448,
        PURCHASEINVOICINGSUPPORTINGDOCS = 449,
        PartAttachment = 450,
        Parts = 451,
        Payments = 452,
        Payroll = 453,
        PayrollPortageBill = 454,
        Payslip = 455,
        /// <summary>
        /// PerformanceReport at 456 and Performance_Report at 457 differ only by the underscore.
        /// PerformanceAppraisal at 80 and ReportPerformance at 140 are the keyed ones.
        /// </summary>
        PerformanceReport = 456,
        Performance_Report = 457,
        PermitRequest = 458,
        PlannedMaintenance = 459,
        PlannedMaintenanceDocument = 460,
        PlannedMaintenanceGuidelines = 461,
        PlannedMaintenanceItem = 462,
        PlannedMaintenanceThermographicImage = 463,
        PlannedMaintenance_RangeReportPerformance = 464,
        Pms_Spare_Parts = 465,
        PortageBillExcelTemplate = 466,
        PortagePayroll = 467,
        PosCharterHistory = 468,
        PosToOwnerAttachment = 469,
        ProductItemDocuments = 470,
        ProjectOrder = 471,
        Purchasing = 472,
        RENTEVIAEquipment = 473,
        RENTEVIAEquipmentDetailImage = 474,
        RepairAdaptationHSE = 475,
        ReportDREFForm = 476,
        ReportDischargeApprovalProcessAttachment = 477,
        ReportEformAttachment = 478,
        ReportWorkOrder = 479,
        ResoureComplianceCertificate = 480,
        RoundAttachments = 481,
        Safety = 482,
        SalesInvoice = 483,
        SalesInvoiceDocument = 484,
        SalesInvoiceFile = 485,
        SalesInvoices = 486,
        ServiceReceipt = 487,
        SewageDischarge = 488,
        ShipDocument = 489,
        ShipMaintenance = 490,
        ShipSureCategory = 491,
        Shipdoc = 492,
        SignalProcedure = 493,
        SignedOff = 494,
        SlopchestSale = 495,
        SolmeLixThirdPartyVettingDocuments = 496,
        SoxRecordBook = 497,
        SpareSerialNoCrating = 498,
        SpareUniqueIdentifier = 499,
        SparesOrderLine = 500,
        SparesPMSConditionMonitoringComponent = 501,
        SparesPMSJobAttachments = 502,
        StakeholderAttachmentsMOC = 503,
        StorageSerialNumber = 504,
        TORVALIX = 505,
        TaskDocument = 506,
        Tasklist = 507,
        Tasks = 508,
        TechnicalDocument = 509,
        ToolboxTalk = 510,
        TrainingRecordCertificateAttachment = 511,
        Transaction = 512,
        /// <summary>
        /// Undefined is 513, not 0. A DocumentCategory field left at its default holds 0, which is
        /// MedicalDrugAlcoholTest, so a check against Undefined does not catch an unset value.
        /// </summary>
        Undefined = 513,
        UnplannedWorkOrder = 514,
        UploadByUser = 515,
        /// <summary>
        /// VESSEL is declared equal to Vessel, value 99, with the same attributes, so it adds a
        /// name but no value. It takes the place where 516 would fall, and no member holds 516.
        /// Because the two names share 99, a case-insensitive parse of either spelling gives 99.
        /// </summary>
        [EnumValueData(Name = "Vessel", KeyValue = "Vessel"), CloudDocument(Prefix = "", CloudFolder = Enumerations.Storage.CloudFolder.VEntity)]
        VESSEL = Vessel,
        VESSELEPERMIT = 517,
        /// <summary>
        /// VESSELPERFORMANCE at 518 and VESSEL_PERFORMANCE at 519 differ only by the underscore. A
        /// parse must use the exact spelling to reach the intended number.
        /// </summary>
        VESSELPERFORMANCE = 518,
        VESSEL_PERFORMANCE = 519,
        VESSEL_PHOTOGRAPH = 520,
        VModsPdf = 521,
        VPDWorkOrder = 522,
        VSTMDM = 523,
        VesselCatalogueItemDrawings = 524,
        VesselCatalogueItems = 525,
        VesselComponentPerformance = 526,
        VesselEnvironmentalInventoryGarbageLog = 527,
        VesselGADrawings = 528,
        VesselImage = 529,
        VesselInventoryDocument = 530,
        VesselInventoryLandedItemAttachment = 531,
        VesselMOC = 532,
        VesselMonthlyPerformance = 533,
        VesselPartAttachment = 534,
        VesselSalesInvoice = 535,
        VibrationArchiveReports = 536,
        VoucherDocument = 537,
        VoucherLinking = 538,
        VoyageReporting = 539,
        WORKINSTRUCTION = 540,
        WORKORDER_DOCUMENT = 541,
        WORK_ORDER_ATTACHMENTS = 542,
        WORK_ORDER_MANUAL = 543,
        WPJobAttachments = 544,
        WarehouseReceive = 545,
        Waste = 546,
        WasteDischarge = 547,
        WasteDischargeFiles = 548,
        WorkCompleteds = 549,
        WorkHistory = 550,
        WorkOrderAttachment = 551,
        WorkOrderFollowUp = 552,
        WorkOrderRescheduling = 553,
        YARD_ATTACHMENT = 554,
        corporate_forms_sales_invoice = 555,
        /// <summary>
        /// The ordered run ends at corporate_forms_sales_invoice, 555. From here the numbers keep
        /// climbing by one regardless of name, so these entries are not in alphabetical position.
        /// </summary>
        VesselInventoryLandingForm = 556,
        /// <summary>
        /// InspectionRating at 557 is separate from InspectionRatingAttachments at 356 and
        /// InspectionSectionRatings at 358.
        /// </summary>
        InspectionRating = 557,
        SupportingDocument = 558,
        /// <summary>
        /// Technical has no explicit number, so it takes one more than the member above it:
        /// SupportingDocument is 558, which makes Technical 559, and sections at 560 follows.
        /// Changing SupportingDocument's number, or inserting a member directly above, would move
        /// Technical with it. Every other member has a written number or is an alias.
        /// </summary>
        Technical,
        /// <summary>
        /// sections and corporate_forms_sales_invoice are the two members whose names start with a
        /// lower-case letter. A case-sensitive parse needs those exact spellings.
        /// </summary>
        sections = 560,
        PlannedMaintenanceOperationsAttachmentDocuments = 561,
        /// <summary>
        /// SSMRescheduleApprovalSupportingVesselDocuments is the highest value, 562. A member
        /// appended after it without a number would take 563, the same as an explicit next number.
        /// </summary>
        SSMRescheduleApprovalSupportingVesselDocuments = 562,
    }
}
