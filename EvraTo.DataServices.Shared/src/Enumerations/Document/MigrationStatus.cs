/*
 * Migration statuses; Completed is the only member, so it is also the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum MigrationStatus
    {
        Completed,
    }
}
