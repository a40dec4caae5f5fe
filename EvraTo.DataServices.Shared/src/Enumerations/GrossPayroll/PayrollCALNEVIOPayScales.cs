/*
 * Seniority-related pay scales numbered 0 to 3, each pairing a display name with its key code; the
 * two allowance entries differ only by the (M) suffix in their names.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollCALNEVIOPayScales
    {
        [EnumValueData(Name = "Seniority Allowance", KeyValue = "VSHP00000010")]
        SeniorityAllowance = 0,
        [EnumValueData(Name = "Seniority Allowance (M)", KeyValue = "VGR500000011")]
        SeniorityAllowanceM = 1,
        [EnumValueData(Name = "Seniority Bonus", KeyValue = "GLAS00000012")]
        SeniorityBonus = 2,
        [EnumValueData(Name = "Fidelity/Seniority Bonus", KeyValue = "WAGI00000002")]
        FidelitySeniorityBonus = 3,
    }
}
