/*
 * Declares no members, so only the unnamed default value 0 exists.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ExportImportRequestStatus
    {
    }
}
