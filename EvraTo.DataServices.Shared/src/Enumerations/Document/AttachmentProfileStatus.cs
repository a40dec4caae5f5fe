/*
 * Attachment profiling statuses; BeingProfiled is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum AttachmentProfileStatus
    {
        BeingProfiled,
        Failed,
        NewFilter,
    }
}
