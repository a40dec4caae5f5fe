/*
 * Holds a title, a total count and the selected date and month for an overview tile, built only
 * through the keyed constructor. A static helper turns a three-letter month abbreviation into its
 * month number.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewWorkAndRestViewModel : BaseOverviewViewModel
    {
        public OverviewWorkAndRestViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public string Title { get; set; }
        public int TotalCount { get; set; }
        public DateTime? SelectedDateTime { get; set; }
        public string SelectedMonth { get; set; }

        /// <summary>
        /// Lower-cases and trims the input before matching, so " Mar " and "MAR" give 3. Only
        /// three-letter forms match: "March" gives 0.
        /// </summary>
        public static int GetMonthNumberFromName(string month)
        {
            if (!string.IsNullOrEmpty(month))
            {
                switch (month.ToLower().Trim())
                {
                    case "jan":
                        return 1;

                    case "feb":
                        return 2;

                    case "mar":
                        return 3;

                    case "apr":
                        return 4;

                    case "may":
                        return 5;

                    case "jun":
                        return 6;

                    case "jul":
                        return 7;

                    case "aug":
                        return 8;

                    case "sep":
                        return 9;

                    case "oct":
                        return 10;

                    case "nov":
                        return 11;

                    case "dec":
                        return 12;
                }
            }
            // Reached for null, empty or unmatched input; 0 is never a valid month, so callers can
            // test for it.
            return 0;
        }
    }
}
