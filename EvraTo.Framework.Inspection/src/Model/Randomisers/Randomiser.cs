/*
 * Builds a BudgetSummaryItem with random amounts from a caller-supplied Random, tagged with the
 * given currency and culture strings.
 */
using System;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.Model.Randomisers
{
    public static class Randomiser
    {
        public static BudgetSummaryItem GetBudgetSummaryItem(Random random, string currency, string cultureInfo)
        {
            var yearAllocation = random.Next(50000, 200000000);

            return new BudgetSummaryItem
            {
                Currency = currency,
                CultureInfo = cultureInfo,
                YearAllocation = yearAllocation,
                Accruals = yearAllocation,
                Actual = yearAllocation,
                Total = random.Next(50000, yearAllocation)
            };
        }
    }
}
