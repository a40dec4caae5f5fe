namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Payslip actions. The stored key is the numeric value as a string, and both view stages skip
    /// the password.
    /// </summary>
    public enum PayslipGenerationStage
    {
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
    }
}
