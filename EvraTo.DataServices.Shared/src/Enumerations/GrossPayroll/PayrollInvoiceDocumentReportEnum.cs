/*
 * Payroll report documents; each key is a report file name with the .rpt extension, while the
 * display name is the spaced title.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollInvoiceDocumentReportEnum
    {
        [EnumValueData(Name = "Payroll Allotment Remittance Report", KeyValue = "PayrollAllotmentRemittanceReport.rpt")]
        PayrollAllotmentRemittanceReport = 0,
        [EnumValueData(Name = "Payroll Fund Request Invoice Report", KeyValue = "PayrollFundRequestInvoiceReport.rpt")]
        PayrollFundRequestInvoiceReport = 1,
        [EnumValueData(Name = "Payroll Monthly End Report", KeyValue = "PayrollMonthlyEndReport.rpt")]
        PayrollMonthlyEndReport = 2,
    }
}
