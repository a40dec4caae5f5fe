using System;
using System.Collections.Generic;
using System.Globalization;
using EvraTo.DataServices.Shared.Enumerations;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using Quarters = EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.QuarterList;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    /// <summary>
    /// The quarter filter of the analysis dashboards: the four quarters and the date range of a
    /// quarter of a year.
    /// </summary>
    public static class AnalysisFilters
    {
        /// <summary>
        /// Gets the four quarters, keyed by their number ("1" to "4").
        /// </summary>
        public static List<Lookup> QuarterList
        {
            get
            {
                return new List<Lookup>
                {
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter1), Description = EnumsHelper.GetDescription(Quarters.Quarter1) },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter2), Description = EnumsHelper.GetDescription(Quarters.Quarter2) },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter3), Description = EnumsHelper.GetDescription(Quarters.Quarter3) },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(Quarters.Quarter4), Description = EnumsHelper.GetDescription(Quarters.Quarter4) }
                };
            }
        }

        /// <summary>
        /// Sets <paramref name="fromDate"/> to the first day of the quarter of <paramref name="year"/>
        /// and <paramref name="toDate"/> to the last second of its last day. A quarter key that is
        /// not 1 to 4 leaves both dates as they are.
        /// </summary>
        /// <param name="quarter">The quarter's key, "1" to "4".</param>
        /// <param name="year">The year.</param>
        /// <param name="fromDate">The start of the quarter.</param>
        /// <param name="toDate">The end of the quarter.</param>
        public static void SelectedQuarterDates(string quarter, int year, ref DateTime fromDate, ref DateTime toDate)
        {
            int number;
            if (!int.TryParse(quarter, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number < 1 || number > 4)
            {
                return;
            }

            fromDate = new DateTime(year, ((number - 1) * 3) + 1, 1);
            toDate = fromDate.AddMonths(3).AddSeconds(-1);
        }
    }
}
