/*
 * Required spare sources: RequiredSpare is 0 and the default; WorkOrder is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RequiredSpareSource
    {
        RequiredSpare,
        WorkOrder,
    }
}
