/*
 * Two processing states, where Processed is 0 and therefore the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum ProcessingState
    {
        Processed,
        Unprocessed,
    }
}
