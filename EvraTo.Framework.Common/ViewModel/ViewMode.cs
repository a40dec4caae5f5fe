namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Whether a view shows, adds or edits a record.
    /// </summary>
    public enum ViewMode
    {
        View,
        Add,
        Edit
    }
}
