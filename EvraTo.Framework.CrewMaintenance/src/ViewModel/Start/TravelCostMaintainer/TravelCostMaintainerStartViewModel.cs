/*
 * Builds the travel-cost screen as a list-detail pair with a fixed title and icon. CreateSideList
 * supplies the country list and CreateDetail supplies the travel-cost editor. Both receive this
 * screen's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer
{
    public class TravelCostMaintainerStartViewModel : ListDetailViewModel<LookupViewModel>
    {
        public TravelCostMaintainerStartViewModel()
            : base("Travel Cost Maintainer", "Travel Cost Maintainer", new ResourceIcon("TravelCostGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            return new TravelCostMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new TravelCostMaintainerStartItemsViewModel(NavigationContext);
        }
    }
}
