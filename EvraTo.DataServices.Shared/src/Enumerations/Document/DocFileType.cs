/*
 * Document file types; Unknown is 2, while the default value 0 is Mpp.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum DocFileType
    {
        Mpp,
        PREPARER_SKETCHES,
        Unknown,
    }
}
