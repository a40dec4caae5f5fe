/*
 * Sewage tank types 0 to 5; GreyWater (2) and GreyWaterHoldingTank (3) are separate members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SewageHoldingTankType
    {
        BlackWater,
        CombinedBlackAndGreyWater,
        GreyWater,
        GreyWaterHoldingTank,
        SewageAndGreyWaterHoldingTank,
        SewageHoldingTank,
    }
}
