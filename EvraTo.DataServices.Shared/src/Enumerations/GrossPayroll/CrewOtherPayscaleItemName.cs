/*
 * Maps two pay-scale items to angle-bracketed key values. OtherEarnings is keyed "<OtherEarn>",
 * not its own name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum CrewOtherPayscaleItemName
    {
        [EnumValueData(Name = "OtherEarnings", KeyValue = "<OtherEarn>")]
        OtherEarnings,
        [EnumValueData(Name="OtherDeduction", KeyValue = "<OtherDeduction>")]
        OtherDeduction
    }
}
