/*
 * A single scan type, GetCatalogue, which is also the default value of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum ScanType
    {
        GetCatalogue,
    }
}
