/*
 * Reason types; ExcludeFromOpexNonPOReason is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crewing
{
    public enum ReasonType
    {
        ExcludeFromOpexNonPOReason,
    }
}
