namespace EvraTo.Framework.Common.Models
{
    public enum TravelSegmentTypes
    {
        Flight,
        Hotel,
        Transfer,
    }
}
