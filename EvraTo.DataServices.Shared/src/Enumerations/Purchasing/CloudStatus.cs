/*
 * Cloud operation statuses; Success is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CloudStatus
    {
        Success,
    }
}
