/*
 * Bookmark targets. Several members are singular, plural or spelling variants of one another, and
 * each has its own value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum BookmarkType
    {
        OperationalManual,
        SafetyCard,
        SafetyCards,
        OperationManuals,
        SEP,
        OperationalManuals,
    }
}
