/*
 * Hosts the lube oil overview page, building its side list and detail view models on the page's
 * navigation context. A refresh remembers the last start parameter it received and passes that on
 * to the base class, so a later refresh with another argument type reuses it.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    #region LubeOilConsumptionStartViewModel
    public class LubeOilConsumptionStartViewModel : ListDetailViewModel<LubeOilSummaryDetailViewModel>
    {
        private PlannedMaintenanceStartParameter _startParameter = null;

        public LubeOilConsumptionStartViewModel()
            : base("LO Overview", "LO Overview", new ResourceIcon("LubeOilConsumptionGeometry"))
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend/Visual Studio --> don't access the database !!
            }
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new LubeOilConsumptionStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new LubeOilConsumptionStartDetailViewModel(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            // Any other argument type keeps the previous parameter, which is null until a start
            // parameter arrives.
            if (parameter is PlannedMaintenanceStartParameter)
            {
                _startParameter = parameter as PlannedMaintenanceStartParameter;
            }
            base.Refresh(_startParameter);
        }
    }
    #endregion LubeOilConsumptionStartViewModel
}
