namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Formats and binding values the views share.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// How dates are written in messages and grids.
        /// </summary>
        public const string ApplicationDateFormat = "dd-MMM-yyyy";

        /// <summary>
        /// How dates with times are written in messages and grids.
        /// </summary>
        public const string ApplicationLongDateTimeFormat = "dd-MMM-yyyy HH:mm";

        /// <summary>
        /// How months are written (month and year).
        /// </summary>
        public const string ApplicationMonthYearDateFormat = "MMM-yyyy";

        /// <summary>
        /// What a cell shows when its binding cannot be resolved.
        /// </summary>
        public static readonly object CommonFallbackValue = string.Empty;

        /// <summary>
        /// What a cell shows when its bound value is null.
        /// </summary>
        public static readonly object CommonTargetNullValue = string.Empty;

        /// <summary>
        /// Positions and style names of the spreadsheet grids that views fill.
        /// </summary>
        public static class GridParameters
        {
            public const string GridHeaderRowStyle = "GridHeaderRowStyle";

            public const int RowZero = 0;

            public const int NumericZero = 0;

            public const int NumericOne = 1;

            public const int ThreeNumeric = 3;

            public const int NumericFour = 4;

            public const int SeventeenItem = 17;
        }
    }
}
