using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Defines two inventory location sources, 0 and 1, each tied to a caption and a coded key
    /// value.
    /// </summary>
    public enum InventoryLocationSource
    {
        [EnumValueData(Name = "Inventory", KeyValue = "SYST00000373")]
        Inventory = 0,
        [EnumValueData(Name = "Work Planning", KeyValue = "SYST00000374")]
        WorkPlanning = 1,
    }
}
