/*
 * Company type with a single member, ShipOwner, at ordinal 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum CoyCoyType
    {
        ShipOwner,
    }
}
