/*
 * Data correction log actions: CommentChanges (0) or Edit (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Marine.SignalR
{
    public enum DataCorrectionLogActionType
    {
        CommentChanges,
        Edit,
    }
}
