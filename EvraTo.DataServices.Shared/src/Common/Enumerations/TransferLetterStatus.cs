/*
 * Pending is the only value and, being 0, also the default.
 */
namespace EvraTo.DataServices.Shared.Common.Enumerations
{
    public enum TransferLetterStatus
    {
        Pending,
    }
}
