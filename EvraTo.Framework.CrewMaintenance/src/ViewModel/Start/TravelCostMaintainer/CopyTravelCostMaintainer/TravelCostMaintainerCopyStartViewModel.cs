/*
 * Sets up the travel cost maintainer as a list-detail page. The side list and the detail view
 * model are both built on this page's NavigationContext.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    public class TravelCostMaintainerCopyStartViewModel : ListDetailViewModel<LookupViewModel>
    {
        public TravelCostMaintainerCopyStartViewModel() :
            base("Travel Cost Maintainer", "Travel Cost Maintainer", new ResourceIcon("TravelCostGeometry"))
        {
        }

        /// <summary>
        /// Each call returns a new detail view model; nothing is cached here.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new TravelCostMaintainerStartItemCopyViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new TravelCostMaintainerStartItemsCopyViewModel(NavigationContext);
        }
    }
}
