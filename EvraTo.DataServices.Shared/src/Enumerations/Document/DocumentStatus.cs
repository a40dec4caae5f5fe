/*
 * Document statuses; Active is 0, so the default value is Active.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum DocumentStatus
    {
        Active,
        Archived,
    }
}
