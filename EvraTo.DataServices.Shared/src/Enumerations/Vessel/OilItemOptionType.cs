/*
 * Oil item options 0 to 12; Tank (1), MultipleTank (4), Tanks (5) and SingleTank (11) are separate
 * members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OilItemOptionType
    {
        InternalTransfer,
        Tank,
        Drm,
        Internal,
        MultipleTank,
        Tanks,
        CargoTank,
        OnlyQty,
        Other,
        OtherTank,
        OwnTanks,
        SingleTank,
        SludgeStacked,
    }
}
