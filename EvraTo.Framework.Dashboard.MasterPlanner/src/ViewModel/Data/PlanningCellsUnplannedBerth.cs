/*
 * Declares an empty view model that adds nothing to BaseViewModel.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class PlanningCellsUnplannedBerth : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
    }
}
