/*
 * Position activity types 0 to 7; an unset value reads as AtSea.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PositionActivityType
    {
        AtSea,
        BerthMain,
        NoonReport,
        PortStay,
        SeaPassage,
        Voyage,
        Lading,
        Steaming,
    }
}
