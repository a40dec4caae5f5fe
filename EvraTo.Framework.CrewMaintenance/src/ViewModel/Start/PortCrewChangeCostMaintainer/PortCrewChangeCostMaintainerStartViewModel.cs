/*
 * Sets up the port crew change cost screen with its title and icon. It supplies the two children
 * that the ListDetailViewModel base uses: the country side list and the detail pane holding the
 * cost rows.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortCrewChangeCostMaintainer
{
    public class PortCrewChangeCostMaintainerStartViewModel : ListDetailViewModel<LookupViewModel>
    {
        #region Constructors

        public PortCrewChangeCostMaintainerStartViewModel()
            : base("Port Crew Change Cost Maintainer", "Port Crew Change Cost Maintainer", new ResourceIcon("TravelPortAgencyGeometry"))
        {
            
        }
        #endregion //Constructors

        #region Overrides of ListDetailViewModel<LookupViewModel>

        /// <summary>
        /// Both children receive this screen's NavigationContext; the detail subscribes to its
        /// IsDirtyChanged event to update its commands.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new PortCrewChangeCostMaintainerItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new PortCrewChangeCostMaintainerItemsViewModel(NavigationContext);
        }

        #endregion //Overrides of ListDetailViewModel<LookupViewModel>
    }
}
