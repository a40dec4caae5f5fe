/*
 * Lists the payroll audit event types. The first 44 members are tied by EnumValueData to a display
 * name and a GLAS key, and the last five carry no attribute. The numeric values run from 0 to 48
 * without gaps, but the keys follow them only up to CrewIncluded and then drift. Converting
 * between value and key therefore has to go through the attribute rather than arithmetic.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Audit event types written to the payroll audit trail. Each stored key is the persisted
    /// identifier, so existing keys must never be changed or reused.
    /// </summary>
    public enum PRLAuditEventType
    {
        /// <summary>
        /// From here to CrewIncluded the key number is the value plus one: ClosePayroll is 8 and
        /// stores GLAS00000009, and CrewIncluded is 22 and stores GLAS00000023.
        /// </summary>
        [EnumValueData(Name = "Export Template Generated", KeyValue = "GLAS00000001")]
        ExportTemplateGenerated = 0,
        [EnumValueData(Name = "Import Template", KeyValue = "GLAS00000002")]
        ImportTemplate = 1,
        [EnumValueData(Name = "Open Payroll", KeyValue = "GLAS00000003")]
        OpenPayroll = 2,
        [EnumValueData(Name = "Submitted By Master", KeyValue = "GLAS00000004")]
        SubmittedByMaster = 3,
        [EnumValueData(Name = "Approved By Office", KeyValue = "GLAS00000005")]
        ApprovedByOffice = 4,
        [EnumValueData(Name = "Process Payroll", KeyValue = "GLAS00000006")]
        ProcessPayroll = 5,
        [EnumValueData(Name = "Manual Adjustment", KeyValue = "GLAS00000007")]
        ManualAdjustment = 6,
        /// <summary>
        /// The display name keeps a lowercase g in "generated", and the member name is
        /// Payslipgenerated. A match on the text must use it exactly as written.
        /// </summary>
        [EnumValueData(Name = "Payslip generated", KeyValue = "GLAS00000008")]
        Payslipgenerated = 7,
        [EnumValueData(Name = "Close Payroll", KeyValue = "GLAS00000009")]
        ClosePayroll = 8,
        [EnumValueData(Name = "Error in Processing", KeyValue = "GLAS00000010")]
        ErrorinProcessing = 9,
        [EnumValueData(Name = "Export Template Failed", KeyValue = "GLAS00000011")]
        ExportTemplateFailed = 10,
        [EnumValueData(Name = "Send Portage To Master", KeyValue = "GLAS00000012")]
        SendPortageToMaster = 11,
        [EnumValueData(Name = "Rollover Balance Updated", KeyValue = "GLAS00000013")]
        RolloverBalanceUpdated = 12,
        [EnumValueData(Name = "Allotment File Import", KeyValue = "GLAS00000014")]
        AllotmentFileImport = 13,
        [EnumValueData(Name = "Allotment File Sent To Master", KeyValue = "GLAS00000015")]
        AllotmentFileSentToMaster = 14,
        [EnumValueData(Name = "Allotment File Sending Failed", KeyValue = "GLAS00000016")]
        AllotmentFileSendingFailed = 15,
        [EnumValueData(Name = "Unlock Payroll", KeyValue = "GLAS00000017")]
        UnlockPayroll = 16,
        [EnumValueData(Name = "Post To Account", KeyValue = "GLAS00000018")]
        PostToAccount = 17,
        [EnumValueData(Name = "Initial Balance File Import", KeyValue = "GLAS00000019")]
        InitialBalanceFileImport = 18,
        [EnumValueData(Name = "Initial Balance File Sent To Master", KeyValue = "GLAS00000020")]
        InitialBalanceFileSentToMaster = 19,
        [EnumValueData(Name = "Initial Balance File Sending Failed", KeyValue = "GLAS00000021")]
        InitialBalanceFileSendingFailed = 20,
        [EnumValueData(Name = "Crew Excluded", KeyValue = "GLAS00000022")]
        CrewExcluded = 21,
        [EnumValueData(Name = "Crew Included", KeyValue = "GLAS00000023")]
        CrewIncluded = 22,
        /// <summary>
        /// From here the stored keys skip some numbers. The numeric values stay contiguous, so the
        /// two cannot be derived from each other.
        /// </summary>
        [EnumValueData(Name = "Initial Balance Updated", KeyValue = "GLAS00000026")]
        InitialBalanceUpdated = 23,
        /// <summary>
        /// These four display names are written without spaces, unlike the entries around them, so
        /// a match on display text must use the joined form. TimesheetDataUpdated is 24 and stores
        /// GLAS00000029, an offset of five.
        /// </summary>
        [EnumValueData(Name = "TimesheetDataUpdated", KeyValue = "GLAS00000029")]
        TimesheetDataUpdated = 24,
        [EnumValueData(Name = "TimesheetStatusUpdated", KeyValue = "GLAS00000030")]
        TimesheetStatusUpdated = 25,
        [EnumValueData(Name = "CrewAllowanceStatusUpdated", KeyValue = "GLAS00000031")]
        CrewAllowanceStatusUpdated = 26,
        [EnumValueData(Name = "AllowanceDataUpdated", KeyValue = "GLAS00000032")]
        AllowanceDataUpdated = 27,
        /// <summary>
        /// After AllowanceDataUpdated (27, key 32) the keys jump to 35, so the offset becomes
        /// seven: RevisionRequested is 28 and stores GLAS00000035.
        /// </summary>
        [EnumValueData(Name = "Revision Requested", KeyValue = "GLAS00000035")]
        RevisionRequested = 28,
        /// <summary>
        /// This shares its display name with RevisionRequested but has its own stored key. Look it
        /// up by key rather than by name.
        /// </summary>
        [EnumValueData(Name = "Revision Requested", KeyValue = "GLAS00000036")]
        RollbackTimesheet = 29,
        /// <summary>
        /// The offset of seven holds from here to SeniorityRatesApplied: ExtraCrewAdded is 30 with
        /// GLAS00000037, and SeniorityRatesApplied is 42 with GLAS00000049.
        /// </summary>
        [EnumValueData(Name = "Extra Crew Added", KeyValue = "GLAS00000037")]
        ExtraCrewAdded = 30,
        [EnumValueData(Name = "Extra Crew Input", KeyValue = "GLAS00000038")]
        ExtraCrewInput = 31,
        [EnumValueData(Name = "Extra Crew Removed", KeyValue = "GLAS00000039")]
        ExtraCrewRemoved = 32,
        /// <summary>
        /// The four bulk adjustment events (generated, generation failed, import and import failed)
        /// take the consecutive keys 40 to 43, in the same order as their values 33 to 36.
        /// </summary>
        [EnumValueData(Name = "Bulk Adjustment Template Generated", KeyValue = "GLAS00000040")]
        BulkAdjustmentTemplateGenerated = 33,
        [EnumValueData(Name = "Bulk Adjustment Template Generation Failed", KeyValue = "GLAS00000041")]
        BulkAdjustmentTemplateGenerationFailed = 34,
        [EnumValueData(Name = "Bulk Adjustment Import", KeyValue = "GLAS00000042")]
        BulkAdjustmentImport = 35,
        [EnumValueData(Name = "Bulk Adjustment Import Failed", KeyValue = "GLAS00000043")]
        BulkAdjustmentImportFailed = 36,
        [EnumValueData(Name = "Allotment Deleted", KeyValue = "GLAS00000044")]
        AllotmentDeleted = 37,
        [EnumValueData(Name = "Seniority Rate Template Generated", KeyValue = "GLAS00000045")]
        SeniorityRateTemplateGenerated = 38,
        [EnumValueData(Name = "Seniority Rate Template Generation Failed", KeyValue = "GLAS00000046")]
        SeniorityRateTemplateGenerationFailed = 39,
        [EnumValueData(Name = "Seniority Rate File Import Failed", KeyValue = "GLAS00000047")]
        SeniorityRateFileImportFailed = 40,
        [EnumValueData(Name = "Seniority Rate File Imported", KeyValue = "GLAS00000048")]
        SeniorityRateFileImported = 41,
        /// <summary>
        /// SeniorityRatesApplied holds the highest key, GLAS00000049. The key numbers 24, 27, 28,
        /// 33 and 34 go to no member of this enum, and 25 goes only to CrewARRecovered below.
        /// </summary>
        [EnumValueData(Name = "Seniority Rates Applied", KeyValue = "GLAS00000049")]
        SeniorityRatesApplied = 42,
        /// <summary>
        /// This was appended last with a lower key than the entries before it. The position in the
        /// list is not ordered by key.
        /// </summary>
        [EnumValueData(Name = "Crew AR Recovered", KeyValue = "GLAS00000025")]
        CrewARRecovered = 43,
        /// <summary>
        /// This member and the four after it have no EnumValueData, so they carry no display name
        /// or GLAS key and exist only as the numeric values 44 to 48.
        /// </summary>
        AlotmentFileSent = 44,
        CalculateCrewPayrollEvent = 45,
        Event_Was_Added = 46,
        Failure = 47,
        FileSentToMaster = 48,
    }
}
