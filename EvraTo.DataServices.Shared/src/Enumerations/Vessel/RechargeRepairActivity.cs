/*
 * Two members, valued 0 and 1; an unset value reads as Recharge.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RechargeRepairActivity
    {
        Recharge,
        R,
    }
}
