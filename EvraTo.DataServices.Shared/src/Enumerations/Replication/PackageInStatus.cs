/*
 * Incoming package statuses; IN_PROGRESS and InProgress are distinct members, 1 and 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum PackageInStatus
    {
        Awaiting,
        IN_PROGRESS,
        InProgress,
    }
}
