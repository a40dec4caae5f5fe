/*
 * Export and import request types; Event is 0, the default, not Export.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ExportImportRequestType
    {
        Event,
        Export,
        Import,
        ImportExport,
        ManualRegeneratePackage,
    }
}
