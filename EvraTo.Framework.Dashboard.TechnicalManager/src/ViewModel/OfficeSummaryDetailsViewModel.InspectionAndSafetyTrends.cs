/*
 * Turns a list of fleet rows into trend codes: each method takes the minimum of one current
 * property and the minimum of its matching prior property across all rows, then returns 1 if the
 * current minimum is higher, 0 if they are equal and -1 if it is lower. The methods share no state
 * and read only their argument, so they can be called in any order. Each Min call scans the whole
 * list again, so one call can scan it up to six times.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        /// <summary>
        /// Compares by subtraction: a current minimum of 7 and a prior minimum of 4 give 3, which
        /// is above zero, so the result is 1. The list must not be null, and Min over an empty list
        /// throws when the property type is a non-nullable value.
        /// </summary>
        private int GetCrewRetentionTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixRetentionTrend) - data.Min(y => y.SolmelixRetentionTrendPrior) > 0)
            {
                return 1;

            }
            else if (data.Min(y => y.SolmelixRetentionTrend) - data.Min(y => y.SolmelixRetentionTrendPrior) == 0)
            {
                return 0;
            }
            else
            {
                // Every case that is neither above nor equal to zero ends here, so this method has
                // no separate fallback code.
                return -1;
            }
        }
        /// <summary>
        /// Compares the two minimums directly rather than by subtraction: a current minimum of 3
        /// against a prior minimum of 5 takes this first branch and returns -1.
        /// </summary>
        private int GetTotalOverdueTechnicalInspectionTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixOverdueInspectionTrend) < data.Min(y => y.SolmelixOverdueInspectionTrendPrior))
            {
                return -1;
            }
            else if (data.Min(y => y.SolmelixOverdueInspectionTrend) == data.Min(y => y.SolmelixOverdueInspectionTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixOverdueInspectionTrend) > data.Min(y => y.SolmelixOverdueInspectionTrendPrior))
            {
                return 1;
            }
            else
            {
                // Reached only when none of the three comparisons above is true, giving a fourth
                // code, 4, that is distinct from the three trend values.
                return 4;
            }
        }

        /// <summary>
        /// Follows the same three-way pattern over its own pair of properties: current and prior
        /// minimums of 2 and 2 skip the first test and return 0.
        /// </summary>
        private int GetTotalOmvRejectionsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixOmRejectionsTrend) < data.Min(y => y.SolmelixOmRejectionsTrendPrior))
            {
                return -1;

            }
            else if (data.Min(y => y.SolmelixOmRejectionsTrend) == data.Min(y => y.SolmelixOmRejectionsTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixOmRejectionsTrend) > data.Min(y => y.SolmelixOmRejectionsTrendPrior))
            {
                return 1;
            }
            else
            {
                return 4;
            }
        }
        /// <summary>
        /// Uses the same comparison over the findings pair: a lower current minimum gives -1, an
        /// equal one 0 and a higher one 1.
        /// </summary>
        private int GetTotalOmvFindingsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixOmFindingsTrend) < data.Min(y => y.SolmelixOmFindingsTrendPrior))
            {
                return -1;

            }
            else if (data.Min(y => y.SolmelixOmFindingsTrend) == data.Min(y => y.SolmelixOmFindingsTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixOmFindingsTrend) > data.Min(y => y.SolmelixOmFindingsTrendPrior))
            {
                return 1;
            }
            else
            {
                return 4;
            }
        }
        /// <summary>
        /// Uses the same comparison over its pair of properties: a current minimum of 6 against a
        /// prior minimum of 6 returns 0.
        /// </summary>
        private int GetTotalRightShipTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixRightShipTrend) < data.Min(y => y.SolmelixRightShipTrendPrior))
            {
                return -1;
            }
            else if (data.Min(y => y.SolmelixRightShipTrend) == data.Min(y => y.SolmelixRightShipTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixRightShipTrend) > data.Min(y => y.SolmelixRightShipTrendPrior))
            {
                return 1;
            }
            else
            {
                return 4;
            }
        }
        /// <summary>
        /// Uses the same comparison over its pair of properties: a current minimum of 2 against a
        /// prior minimum of 1 fails the first two tests and returns 1.
        /// </summary>
        private int GetSolmelixTotalLTIFTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixLtifTrend) < data.Min(y => y.SolmelixLtifTrendPrior))
            {
                return -1;
            }
            else if (data.Min(y => y.SolmelixLtifTrend) == data.Min(y => y.SolmelixLtifTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixLtifTrend) > data.Min(y => y.SolmelixLtifTrendPrior))
            {
                return 1;
            }
            else
            {
                return 4;
            }
        }
        /// <summary>
        /// Tests greater-than first rather than less-than, but the three tests cannot be true
        /// together, so this order gives the same results as the other methods.
        /// </summary>
        private int GetTotalPSCDeficienciesTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixPscDeficienciesTrend) > data.Min(y => y.SolmelixPscDeficienciesTrendPrior))
            {
                return 1;
            }
            else if (data.Min(y => y.SolmelixPscDeficienciesTrend) == data.Min(y => y.SolmelixPscDeficienciesTrendPrior))
            {
                return 0;
            }
            else if (data.Min(y => y.SolmelixPscDeficienciesTrend) < data.Min(y => y.SolmelixPscDeficienciesTrendPrior))
            {
                return -1;
            }
            else
            {
                // Reached only when none of the three comparisons holds, returning the same
                // fallback code 4 as the other methods.
                return 4;
            }
        }




    }
}
