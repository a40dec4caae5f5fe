/*
 * Lists payslip actions. The first five carry EnumValueData with a display name and key, and the
 * remaining 25 members, values 5 to 29, are bare numeric values.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Payslip actions. The stored key is the numeric value as a string, and both view stages skip
    /// the password.
    /// </summary>
    public enum PayslipGenerationStage
    {
        /// <summary>
        /// GeneratePayslip (0) is separate from Generate (10) and GeneratePayslipPreview (12), and
        /// only this member has the key "0".
        /// </summary>
        [EnumValueData(Name = "Payslip Generation", KeyValue = "0")]
        GeneratePayslip = 0,
        [EnumValueData(Name = "Payslip Regeneration for Pay Period", KeyValue = "1")]
        RegeneratePayPeriodPayslip = 1,
        [EnumValueData(Name = "Payslip Regeneration for Crew", KeyValue = "2")]
        RegenerateCrewPayslip = 2,
        [EnumValueData(Name = "View Pay Period Payslip Without Password", KeyValue = "3")]
        ViewPayPeriodPayslipWithoutPassword = 3,
        [EnumValueData(Name = "View Crew Payslip Without Password", KeyValue = "4")]
        ViewCrewPayslipWithoutPassword = 4,
        /// <summary>
        /// These later members have no attribute and no stored key. ViewPayslipWithoutPassword (29)
        /// is distinct from the two view stages at 3 and 4, which are the only ones with a display
        /// name about skipping the password.
        /// </summary>
        CrewPayslipRegeneration = 5,
        Download = 6,
        DownloadCrewPayslip = 7,
        DownloadPayrollPeriodPayslip = 8,
        DownloadXml = 9,
        Generate = 10,
        GeneratePayslip9D = 11,
        GeneratePayslipPreview = 12,
        ManualGeneration = 13,
        New = 14,
        NotGeneratePayslip = 15,
        PayPeriodClosed_TransactionXMLDownloaded = 16,
        PayPeriodPreviewGeneration = 17,
        PayPeriodViewed_RejectionReasonUpdated = 18,
        PostPaymentCrew = 19,
        PostPaymentCrewWP = 20,
        PostPaymentPeriod = 21,
        PostPaymentPeriodWP = 22,
        ReRun = 23,
        Regenerate = 24,
        RegenerateFailed = 25,
        RegeneratePayrollPeriodPayslip = 26,
        RegeneratePayslip = 27,
        UnGenerated = 28,
        ViewPayslipWithoutPassword = 29,
    }
}
