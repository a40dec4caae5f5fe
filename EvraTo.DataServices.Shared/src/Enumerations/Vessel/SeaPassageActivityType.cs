/*
 * Sea passage activity types 0 to 6; an unset value reads as the first member, D.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SeaPassageActivityType
    {
        D,
        Eosp,
        Noon,
        SeaPassage,
        SeaPassageNoonReport,
        WeatherRoutingByThirdParty,
        SOP,
    }
}
