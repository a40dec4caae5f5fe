/*
 * Document manager file statuses: Draft (0, the default) or Publish (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum DocumentManagerFileStatus
    {
        Draft,
        Publish,
    }
}
