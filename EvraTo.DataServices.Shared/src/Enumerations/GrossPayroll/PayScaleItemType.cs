/*
 * Pay scale item kinds whose key is the member number plus one, for example Deduction 1 stores
 * "2"; Deductions has no attribute and so no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayScaleItemType
    {
        [EnumValueData(Name = "Earning", KeyValue = "1")]
        Earning = 0,
        [EnumValueData(Name = "Deduction", KeyValue = "2")]
        Deduction = 1,
        Deductions = 2,
    }
}
