namespace EvraTo.Framework.Resource.Localisation
{
    /// <summary>
    /// Menu and label texts of the planned maintenance views.
    /// </summary>
    public static class Message
    {
        public static string MenuAdjustStock => "Adjust Stock";

        public static string LabelViewHistoryOfRemarksAndFindings => "View History of Remarks and Findings";
    }
}
