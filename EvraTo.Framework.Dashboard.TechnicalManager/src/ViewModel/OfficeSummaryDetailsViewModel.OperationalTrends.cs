/*
 * Reduces a list of fleet records to one trend code per operational measure. Each method takes the
 * smallest current-period value and the smallest prior-period value of one property pair across
 * the list and compares the two. It returns -1 when the current minimum is lower, 0 when the two
 * are equal, 1 when it is higher, and 4 when none of the three comparisons holds. The methods
 * share no state and can be called in any order, and each one rescans the list for every
 * comparison it evaluates.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using Telerik.Windows.Controls;
using Unity;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        /// <summary>
        /// For example, current values 3 and 5 with prior values 4 and 2 give minimums of 3 and 2,
        /// so 3 &gt; 2 and the result is 1.
        /// </summary>
        private int GetTotalOffHireDaysTrend(List<OfficeMatrixFleet> data)
        {
            // An empty list makes Min throw for non-nullable value types. For nullable properties
            // Min returns null, every comparison with null is false, and the method falls through
            // to 4.
            if (data.Min(y => y.SolmelixOffHireTrend) < data.Min(y => y.SolmelixOffHireTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixOffHireTrend) == data.Min(y => y.SolmelixOffHireTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixOffHireTrend) > data.Min(y => y.SolmelixOffHireTrendPrior))
                return 1;
            else
                return 4;
        }
        /// <summary>
        /// This is the same mapping as the off-hire trend, applied to the critical PMS pair, so a
        /// lower current minimum gives -1.
        /// </summary>
        private int GetTotalCriticalPmsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixCriticalPmsTrend) < data.Min(y => y.SolmelixCriticalPmsTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixCriticalPmsTrend) == data.Min(y => y.SolmelixCriticalPmsTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixCriticalPmsTrend) > data.Min(y => y.SolmelixCriticalPmsTrendPrior))
                return 1;
            else
                return 4;

        }
        /// <summary>
        /// If these values are floating point, a NaN minimum fails all three comparisons and yields
        /// 4.
        /// </summary>
        private int GetTotalFuelEfficiencyTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixFuelEfficiencyTrend) < data.Min(y => y.SolmelixFuelEfficiencyTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixFuelEfficiencyTrend) == data.Min(y => y.SolmelixFuelEfficiencyTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixFuelEfficiencyTrend) > data.Min(y => y.SolmelixFuelEfficiencyTrendPrior))
                return 1;
            else
                return 4;
         }
        /// <summary>
        /// The greater-than case is tested first here, but for ordered values the mapping matches
        /// the other methods: a higher current minimum gives 1, an equal one gives 0 and a lower
        /// one gives -1.
        /// </summary>
        private int GetTotalOpexTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixOpexTrend) > data.Min(y => y.SolmelixOpexTrendPrior))
                return 1;
            else if (data.Min(y => y.SolmelixOpexTrend) == data.Min(y => y.SolmelixOpexTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixOpexTrend) < data.Min(y => y.SolmelixOpexTrendPrior))
                return -1;
            else
                return 4;
        }
        /// <summary>
        /// With emissions minimums of 10 current and 10 prior, the equality branch returns 0.
        /// </summary>
        private int GetTotalEmissionsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixEmissionsTrend) < data.Min(y => y.SolmelixEmissionsTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixEmissionsTrend) == data.Min(y => y.SolmelixEmissionsTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixEmissionsTrend) > data.Min(y => y.SolmelixEmissionsTrendPrior))
                return 1;
            else
                return 4;
        }
        /// <summary>
        /// The value compared is the lowest illness rate in the list, not a total or an average.
        /// </summary>
        private int GetTotalMedicalIllnessTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixMedicalIllnessRateTrend) < data.Min(y => y.SolmelixMedicalIllnessRateTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixMedicalIllnessRateTrend) == data.Min(y => y.SolmelixMedicalIllnessRateTrendPrior))
                return 0;
            else if(data.Min(y => y.SolmelixMedicalIllnessRateTrend) > data.Min(y => y.SolmelixMedicalIllnessRateTrendPrior))
                return 1;
            else
                return 4;
        }
        /// <summary>
        /// With overdue-reliefs minimums of 2 current and 5 prior, the first branch returns -1.
        /// </summary>
        private int GetTotalCrewOverdueTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixOverdueReliefsTrend) < data.Min(y => y.SolmelixOverdueReliefsTrendPrior))
                return -1;
            else if (data.Min(y => y.SolmelixOverdueReliefsTrend) == data.Min(y => y.SolmelixOverdueReliefsTrendPrior))
                return 0;
            else if (data.Min(y => y.SolmelixOverdueReliefsTrend) > data.Min(y => y.SolmelixOverdueReliefsTrendPrior))
                return 1;
            else
                return 4;
        }
    }
}
