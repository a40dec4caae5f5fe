/*
 * Email features listed as configurable, numbered from 1, so the default value 0 matches neither;
 * each has a display name and a key code.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollConfigurableEmailFeatures
    {
        [EnumValueData(Name = "Bank File Generated", KeyValue = "GLAS00000057")]
        BankFileGenerated = 1,
        [EnumValueData(Name = "Monthly Cover Page", KeyValue = "GLAS00000058")]
        MonthlyCoverPage = 2,
    }
}
