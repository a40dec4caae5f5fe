/*
 * Fixed English label texts for shared controls, each a get-only static property that returns one
 * literal, so every read gives the same text with no culture handling or state.
 */
namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Texts of the shared controls' labels, read through x:Static.
    /// </summary>
    public static class ResourceUIStrings
    {
        /// <summary>
        /// String literals are interned, so each property returns the same string instance every
        /// time.
        /// </summary>
        public static string TEXT_COMPANY_TEXT => "Company";

        public static string TEXT_COUNTRY_TEXT => "Country";

        /// <summary>
        /// This one is a full sentence rather than a short label.
        /// </summary>
        public static string TEXT_CREW_REDOC_NOTE_TEXT => "Note: the crew member's documents have to be submitted again.";

        public static string TEXT_FAX_TEXT => "Fax";

        public static string TEXT_LATITUDE_TEXT => "Latitude";

        public static string TEXT_LONGITUDE_TEXT => "Longitude";

        public static string TEXT_OPEN_HIEARCHY_EXPLORER_TEXT => "Open Hierarchy Explorer";

        public static string TEXT_PORT_TEXT => "Port";

        public static string TEXT_TELEPHONENO_TEXT => "Telephone No.";

        public static string TEXT_WWW_TEXT => "Website";
    }
}
