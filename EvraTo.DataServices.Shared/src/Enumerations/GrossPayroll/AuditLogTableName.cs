/*
 * Names the tables an audit log entry can refer to. Values 0 to 6 carry the table's name as Name
 * plus a key value. Values 7 to 18 are numbered explicitly with no attribute, so only the member
 * name identifies them.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum AuditLogTableName
    {
        [EnumValueData(Name = "PRLPeriod", KeyValue = "GLAS00000019")]
        PRLPeriod,
        /// <summary>
        /// The member name is plural but Name is "PRLPeriodTranHeader", so the two cannot be used
        /// interchangeably as a table name.
        /// </summary>
        [EnumValueData(Name = "PRLPeriodTranHeader", KeyValue = "GLAS00000020")]
        PRLPeriodTranHeaders,
        [EnumValueData(Name = "PRLPeriodTimeSheet", KeyValue = "GLAS00000036")]
        PRLPeriodTimeSheet,
        [EnumValueData(Name = "PRLExportTemplateTracking", KeyValue = "GLAS00000038")]
        PRLExportTemplateTracking,
        [EnumValueData(Name = "PRLPeriodCrewAllowanceDetails", KeyValue = "GLAS00000043")]
        PRLPeriodCrewAllowanceDetails,
        [EnumValueData(Name = "PRLPeriodHeader", KeyValue = "GLAS00000044")]
        PRLPeriodHeader,
        [EnumValueData(Name = "PRLPeriodExtraCrewTranHeader", KeyValue = "GLAS00000047")]
        PRLPeriodExtraCrewTranHeader,
        CrewMasterFile = 7,
        EVRATO_PRL_CREW_PAYROLL_DETAIL = 8,
        PAY_PRCES_CREW_TRAN = 9,
        PAY_PRCES_HEADER = 10,
        PayrollCalculationChild = 11,
        PayrollCrewDetail = 12,
        PayrollCrewEvent = 13,
        PayrollExtraCrewSummary = 14,
        PayrollHeader = 15,
        PayrollPostingCrewManual = 16,
        PayrollTimesheetStaging = 17,
        TimesheetPortHourDetails = 18,
    }
}
