/*
 * Returns fixed English captions through read-only static getters; each yields the same literal on
 * every call and keeps no state and no culture.
 */
namespace EvraTo.Framework.Resource.Properties
{
    /// <summary>
    /// Captions and questions of the shared dialogs, read by the view models.
    /// </summary>
    public static class Resources
    {
        public static string Constant_S_SortBy => "Sort By";

        public static string LBL_COMMON_COMPANY_SERVICES => "Company Services";

        public static string LBL_NO => "No";

        public static string LBL_YES => "Yes";

        public static string QUES_ABANDON_ALL_UNSAVE_CHANGES => "Do you want to abandon your unsaved changes?";

        public static string LabelViewHistory => "View History";

        /// <summary>
        /// These are caption texts only; the counts in Last 5 and Last 10 exist here as text, not
        /// as numbers.
        /// </summary>
        public static string Last5 => "Last 5";

        public static string Last10 => "Last 10";

        public static string ViewAll => "View All";
    }
}
