/*
 * Names crew pay-scale items. OnboardDays (0) is keyed "<OBDAYS>", while BANK_CHARGES (1) has no
 * attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum CrewPayscaleItemName
    {
        [EnumValueData(Name = "OnboardDays", KeyValue = "<OBDAYS>")]
        OnboardDays,
        BANK_CHARGES,
    }
}
