/*
 * Company type with a single member, Owner, at ordinal 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum EnumCoyType
    {
        Owner,
    }
}
