/*
 * Fixed English captions, each a get-only static property that returns one string literal on every
 * read, with no lookup, culture handling or shared state.
 */
namespace EvraTo.ResourceStrings
{
    /// <summary>
    /// Captions of the lookup and budget views, set from their code-behind after InitializeComponent.
    /// </summary>
    public static class LocalStrings
    {
        /// <summary>
        /// Callers name these members directly, so renaming one changes every caller that names it.
        /// </summary>
        public static string lbl_AGENT_ADDRESS => "Agent Address";

        public static string lbl_BUDGET_DAILY_BUDGET => "Daily Budget";

        public static string lbl_BUDGET_MONTH => "Month";

        /// <summary>
        /// The parentheses and ampersand belong to the caption itself and are returned unchanged.
        /// </summary>
        public static string lbl_BUDGET_MONTHLY_BUDGET_EXCLUDE_R_M => "Monthly Budget (excl. R&M)";

        public static string lbl_COMPANY_NAME => "Company Name";

        public static string lbl_COMPANY_TYPE => "Company Type";

        public static string lbl_COUNTRY => "Country";

        public static string lbl_VESSEL_NAME => "Vessel Name";

        public static string lbl_VOYAGE_END => "Voyage End";

        public static string lbl_VOYAGE_LOOKUP_TABLE => "Voyage Lookup";

        public static string lbl_VOYAGE_START => "Voyage Start";

        public static string lbl_VSL_ADVANCE_QUERY => "Advanced Query";

        public static string lbl_VSL_COY_NAME => "Vessel / Company Name";
    }
}
