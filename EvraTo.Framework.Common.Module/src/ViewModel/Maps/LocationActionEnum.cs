/*
 * Five location options with default ordinals 0 to 4.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    public enum LocationActionEnum
    {
        ManualLocation,
        LocateOnMap,
        NoonLocation,
        ArrivalPort,
        GPS
    }
}
