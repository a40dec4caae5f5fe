/*
 * Port operation types 0 to 8; Other is 0, so an unset value reads as Other.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PortOperationType
    {
        Other,
        Anchorage,
        Berth,
        Loading,
        Shipyard,
        Underway,
        Unloading,
        Commercial,
        OffShorePort,
    }
}
