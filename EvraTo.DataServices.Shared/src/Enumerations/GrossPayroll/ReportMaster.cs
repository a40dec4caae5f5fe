/*
 * Holds a single report entry whose key is the report file name and whose display name speaks of
 * payslips for multiple vessels.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum ReportMaster
    {
        [EnumValueData(Name = "Generate payslip multiple vessel", KeyValue = "PayrollMonthlyWageAccReport_MV.rpt")]
        PayrollMonthlyWageAccReport_MV = 0,
    }
}
