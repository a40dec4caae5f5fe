/*
 * EmailDocDeleted is 0 and therefore the default. RtefailedToDelete is 1.
 */
namespace EvraTo.Contracts.Vessel
{
    public enum ImportExportDocumentStatus
    {
        EmailDocDeleted,
        RtefailedToDelete,
    }
}
