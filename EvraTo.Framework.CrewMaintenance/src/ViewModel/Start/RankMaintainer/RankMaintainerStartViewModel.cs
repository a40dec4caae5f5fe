/*
 * Puts the rank maintainer screen together as a list-detail pair: a side list of rank groups and a
 * detail pane of ranks. Both are created with this view model's NavigationContext, which lets the
 * detail follow the group chosen in the list.
 */
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class RankMaintainerStartViewModel : ListDetailViewModel<RankMaintainerGroupWrapper>
    {
        public RankMaintainerStartViewModel() : base("Rank Maintainer", "Rank Maintainer", new ResourceIcon("RankMaintainerGeometry")) { }

        protected override EvraTo.Framework.Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            return new RankMaintainerStartItemsViewModel(NavigationContext);
        }

        protected override EvraTo.Framework.Common.Module.Patterns.INavigationChild CreateDetail()
        {
            // The detail pane loads the ranks for whichever group the list-detail base passes it
            // on refresh.
            return new RankMaintainerStartItemViewModel(NavigationContext);
        }
    }
}
