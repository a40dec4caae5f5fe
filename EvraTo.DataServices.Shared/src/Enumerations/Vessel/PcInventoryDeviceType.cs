/*
 * PC inventory device types; Desktop is 0 and the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PcInventoryDeviceType
    {
        Desktop,
        Workstation,
    }
}
