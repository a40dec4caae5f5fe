/*
 * Catalogue scan validation types; Spares is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum ValidateCatalogueScanType
    {
        Spares,
    }
}
