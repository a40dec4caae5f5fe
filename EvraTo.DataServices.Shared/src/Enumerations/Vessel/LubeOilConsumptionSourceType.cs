/*
 * Lube oil quantity sources 0 to 4; an unset value reads as CurrentRob.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LubeOilConsumptionSourceType
    {
        CurrentRob,
        Manual,
        Onboard,
        OpeningRob,
        Supply,
    }
}
