/*
 * Fixed English texts for the dialogs' buttons and captions, each a get-only static property that
 * returns one literal; nothing is loaded from a resource file at run time.
 */
namespace EvraTo.Framework.Resource.Resx
{
    /// <summary>
    /// Texts of the print, search and selection dialogs, read through x:Static.
    /// </summary>
    public static class ResxVariables
    {
        /// <summary>
        /// Every read returns the same interned literal.
        /// </summary>
        public static string str_Cancel => "Cancel";

        public static string str_IncludeOrderNotes => "Include Order Notes";

        public static string str_OrderNotes => "Order Notes";

        public static string str_Print => "Print";

        public static string str_PrintOptions => "Print Options";

        public static string str_ProjectCode => "Project Code";

        public static string str_ProjectName => "Project Name";

        public static string str_Search => "Search";

        public static string str_SearchResults => "Search Results";

        public static string str_Select => "Select";
    }
}
