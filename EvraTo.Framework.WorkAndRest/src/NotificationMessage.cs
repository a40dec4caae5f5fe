namespace EvraTo.Framework.WorkAndRest
{
    /// <summary>
    /// Messenger tokens of the work and rest module; a member's name is its token (ToString()), the
    /// same text as the like-named string in Constant.
    /// </summary>
    public enum NotificationMessage
    {
        CrewSelectionChanged,
        CrewAddEdit,
        CrewUpdated,
        CrewCombineSuccessfully,
        ChangeRegimeSuccessfully,
        CommentAdded
    }
}
