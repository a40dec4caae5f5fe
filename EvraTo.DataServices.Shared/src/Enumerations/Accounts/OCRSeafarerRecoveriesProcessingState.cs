/*
 * Holds one state, Reprocess, which as the only member is 0 and so also the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OCRSeafarerRecoveriesProcessingState
    {
        Reprocess,
    }
}
