/*
 * Lists pay scale items and their pay item codes through EnumValueData. Three upper-case names are
 * aliases that reuse the numeric value and the attribute of a mixed-case member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Individual pay scale items. Each is identified by a pay item code whose prefix is part of
    /// the stored key.
    /// </summary>
    public enum PayScaleItems
    {
        [EnumValueData(Name = "Pension Fund for Deduction", KeyValue = "VGR200000004")]
        PensionFundForDeduction = 0,
        [EnumValueData(Name = "Overtime Hours", KeyValue = "VSHP00000043")]
        OvertimeHours = 1,
        [EnumValueData(Name = "Onboard Days", KeyValue = "WAGI00000028")]
        OnboardDays = 2,
        [EnumValueData(Name = "Travel Days", KeyValue = "WAGI00000031")]
        TravelDays = 3,
        [EnumValueData(Name = "Rank Seniority Allowance", KeyValue = "VSHP00000061")]
        RankSeniorityAllowance = 4,
        [EnumValueData(Name = "Company Seniority Allowance", KeyValue = "VSHP00000062")]
        CompanySeniorityAllowance = 5,
        /// <summary>
        /// BasicSalary and NoticePayBasicSalary carry no attribute, so they have no pay item code.
        /// </summary>
        BasicSalary = 6,
        NoticePayBasicSalary = 7,
        /// <summary>
        /// ONBOARDDAYS equals OnboardDays (2), so both names parse to the same value. Converting 2
        /// back to a name with ToString may give either one.
        /// </summary>
        [EnumValueData(Name = "Onboard Days", KeyValue = "WAGI00000028")]
        ONBOARDDAYS = OnboardDays,
        [EnumValueData(Name = "Overtime Hours", KeyValue = "VSHP00000043")]
        OVERTIMEHOURS = OvertimeHours,
        [EnumValueData(Name = "Travel Days", KeyValue = "WAGI00000031")]
        TRAVELDAYS = TravelDays,
    }
}
