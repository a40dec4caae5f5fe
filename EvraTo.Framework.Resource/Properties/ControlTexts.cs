namespace EvraTo.Framework.Resource.Properties
{
    /// <summary>
    /// Texts the library's controls show themselves.
    /// </summary>
    public static class ControlTexts
    {
        public static string MandatoryMarker => "*";

        public static string SearchWatermark => "Search record";

        public static string Loading => "Loading...";

        public static string NoRecords => "No records to display";
    }
}
