/*
 * Holds the one lookup code, PayrollStatus, whose display name and key are both the member name.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PRLAttributeLookupCode
    {
        [EnumValueData(Name = "PayrollStatus", KeyValue = "PayrollStatus")]
        PayrollStatus = 0,
    }
}
