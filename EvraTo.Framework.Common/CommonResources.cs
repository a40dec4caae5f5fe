namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Captions and questions of the common confirmation dialogs, read by the view models.
    /// </summary>
    public static class CommonResources
    {
        public static string Are_you_sure_you_want_to_remove_selected_records => "Are you sure you want to remove the selected records?";

        public static string No => "No";

        public static string Yes => "Yes";
    }
}
