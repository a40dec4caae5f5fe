/*
 * Tank and oil kinds for vessel bunker data; near pairs such as Bilge and BilgeWater are distinct
 * members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselBunkerOilType
    {
        SewageHoldingTank,
        BilgeTank,
        SludgeTank,
        Ballast,
        LubOil,
        Bilge,
        All,
        BallastTank,
        BilgeWater,
        OilyMixture,
        SewageTank,
        SludgeOilTank,
    }
}
