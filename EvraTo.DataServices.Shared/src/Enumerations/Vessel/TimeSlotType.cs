/*
 * Time slot types 0 to 5; an unset value reads as Auto, not Off.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum TimeSlotType
    {
        Auto,
        Engine,
        Hours,
        Minutes,
        Off,
        Revolutions,
    }
}
