/*
 * Landing reasons; an unset value reads as DamagedGoods (0), not Receipt.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LandingReason
    {
        DamagedGoods,
        Receipt,
    }
}
