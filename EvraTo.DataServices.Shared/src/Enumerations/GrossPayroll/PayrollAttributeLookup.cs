/*
 * Payroll attribute lookups whose key equals the display name; EmailFeatureLookup, value 2, has no
 * attribute and so no name or key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollAttributeLookup
    {
        [EnumValueData(Name = "Travel Pay", KeyValue = "Travel Pay")]
        TravelPay = 0,
        [EnumValueData(Name = "Configurable Email Features", KeyValue = "Configurable Email Features")]
        ConfigurableEmailFeatures = 1,
        EmailFeatureLookup = 2,
    }
}
