namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    /// <summary>
    /// The explicit numbers matter if these values are stored; do not renumber them.
    /// </summary>
    public enum LocationActionEnum
    {
        ManualLocation = 0,
        LocateOnMap = 1,
        NoonLocation = 2,
        ArrivalPort = 3,
        GPS = 4
    }
}
