/*
 * Seniority pay items keyed by bracketed codes. The numbering differs from
 * PayrollCALNEVIOPayScales: SeniorityAllowanceM is 1 in both, but SeniorityBonus and
 * SeniorityAllowance swap places, so casting SeniorityBonus (0) to the other enum gives its
 * SeniorityAllowance.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum SeniorityPayItemCode
    {
        [EnumValueData(Name = "Seniority Bonus", KeyValue = "<SENBONUS>")]
        SeniorityBonus = 0,
        [EnumValueData(Name = "SENIORITY ALLOWANCE (M)", KeyValue = "<SENIORITY_ALLOWANCE>")]
        SeniorityAllowanceM = 1,
        [EnumValueData(Name = "Seniority Allowance", KeyValue = "<SENALL>")]
        SeniorityAllowance = 2,
        [EnumValueData(Name = "Rank Seniority Allowance", KeyValue = "<RNKSEN>")]
        RankSeniorityAllowance = 3,
        [EnumValueData(Name = "Company Seniority Allowance", KeyValue = "<CMPSEN>")]
        CompanySeniorityAllowance = 4,
    }
}
