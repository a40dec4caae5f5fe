/*
 * Names where a spare serial number record starts; values 1 to 3 match SpareSerailNoUISource by
 * name, but 0 is OrderLine here and GoodsReceipt there.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SpareSerialNoSource
    {
        [EnumValueData(Name = "OrderLine", KeyValue = "SYST00000193")]
        OrderLine = 0,

        [EnumValueData(Name = "EnvironmentODS", KeyValue = "SYST00000194")]
        EnvironmentODS = 1,

        [EnumValueData(Name = "Inventory", KeyValue = "SYST00000216")]
        Inventory = 2,

        [EnumValueData(Name = "LandingForm", KeyValue = "SYST00000245")]
        LandingForm = 3,
    }
}
