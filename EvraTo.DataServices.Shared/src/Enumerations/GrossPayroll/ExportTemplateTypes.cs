/*
 * Lists export templates: the first ten members pair a display name with a key code, and the rest
 * are bare names numbered on from 10. Numbers start at 0 and run without gaps to 22, so each
 * member's number is its position in the list.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum ExportTemplateTypes
    {
        [EnumValueData(Name = "Earning Deduction", KeyValue = "GLAS00000021")]
        EarningDeduction = 0,
        [EnumValueData(Name = "Allotment", KeyValue = "GLAS00000022")]
        Allotment = 1,
        [EnumValueData(Name = "Timesheet", KeyValue = "GLAS00000035")]
        Timesheet = 2,
        /// <summary>
        /// The display name here is not the member name, so a lookup by display name must use the
        /// attribute text "PayrollSummaryReport_MV".
        /// </summary>
        [EnumValueData(Name = "PayrollSummaryReport_MV", KeyValue = "GLAS00000045")]
        PayrollSummaryReport = 3,
        [EnumValueData(Name = "TimeSheet_User_Guidance", KeyValue = "GLAS00000046")]
        TimeSheetUserGuidance = 4,
        [EnumValueData(Name = "Bulk Adjustment Single Type", KeyValue = "GLAS00000048")]
        BulkAdjustmentSingleType = 5,
        [EnumValueData(Name = "Bulk Adjustment MV Single Type", KeyValue = "GLAS00000055")]
        BulkAdjustmentMVSingleType = 6,
        [EnumValueData(Name = "Bulk Adjustment Multi Type", KeyValue = "GLAS00000059")]
        BulkAdjustmentMultiType = 7,
        [EnumValueData(Name = "Bulk Adjustment MV Multi Type", KeyValue = "GLAS00000060")]
        BulkAdjustmentMVMultiType = 8,
        [EnumValueData(Name = "Seniority Rate File", KeyValue = "GLAS00000061")]
        SeniorityRateFile = 9,
        /// <summary>
        /// From here down no member has an attribute, so none has a key code or display name of its
        /// own.
        /// </summary>
        Allotment_Template = 10,
        BULK_ADJUSTMENT_DETAILS_MV = 11,
        BulkAdjustmentExcel = 12,
        BulkAdjustmentMulti = 13,
        Bulkadjustment = 14,
        CrewAdjustmentBulkUploadMasterExcelAccessMV = 15,
        NonEvratoCrewPayroll = 16,
        Payroll = 17,
        PayrollAllotments = 18,
        PayrollCrewAllotmentExportTemplate = 19,
        PayrollCrewCALNEVIODetails = 20,
        SSMPayroll = 21,
        Standard = 22,
    }
}
