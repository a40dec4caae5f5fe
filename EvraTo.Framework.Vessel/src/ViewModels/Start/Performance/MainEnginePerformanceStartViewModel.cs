/*
 * Runs the main engine performance screen as a list-detail pair: a vessel listing side list feeds
 * a detail pane built in main engine mode. Each selection arrives through ChangeTab, which sets
 * the Visibility flag, forwards the menu item to the detail's Refresh and re-raises command state.
 * The detail calls RaiseCommandChanges again once its own refresh finishes, because that method is
 * passed to it as its callback.
 */
#region [Using directives]

#endregion

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.VesselListing;


namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainEnginePerformanceStartViewModel : ListDetailViewModel<VesselFilterItem>
    {
        #region [Variables]

        /// <summary>
        /// Defaults to true so that bound content is visible before the first selection; ChangeTab
        /// recomputes it on each selection.
        /// </summary>
        private bool _visibility = true;

        public bool Visibility
        {
            get => this._visibility;
            set { Set(() => Visibility, ref _visibility, value); }
        }

        #endregion

        #region [Constructor]

        public MainEnginePerformanceStartViewModel() : base("Main Engine", "Main Engine", new ResourceIcon("VesselGeometry"))
        {

        }

        protected override INavigationChildCollection CreateSideList()
        {

            // The side list receives the module service's current vessel id only in vessel view
            // with vessel details loaded; otherwise it receives null.
            string vesselIMONumber = null;
            if (this.IsVesselView && this.VMService.ModuleService.VesselDetails != null)
            {
                vesselIMONumber = this.VMService.ModuleService.VesselDetails.VesselId;
            }
            return new VesselListingSideViewModel(this.NavigationContext, this.IsVesselView, vesselIMONumber, this.ChangeTab, false);
        }

        /// <summary>
        /// The detail pane shows the main engine performance tabs of the vessel the side list selects.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            // The true flag makes the detail build the performance trial and monthly tabs under a
            // "Main Engine Performance" header.
            return new MainEnginePerformanceStartItemViewModel(this.NavigationContext, this.RaiseCommandChanges, true);
        }

        private void ChangeTab(FilterItemTree<UserMenuItem> menuItem)
        {
            // In the list view a selected Vessel node hides dependent content and any other or
            // null item shows it. In vessel view, !IsVesselView is false, so Visibility is always
            // false.
            if (!IsVesselView)
            {
                if (menuItem != null && menuItem.Entity.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel)
                {
                    Visibility = false;
                }
                else
                    Visibility = true;
            }
            else
                Visibility = !IsVesselView;

            // A Vessel node makes the detail load that vessel's header and position; other items
            // leave its loaded vessel unchanged.
            Detail.Refresh(menuItem);

            RaiseCommandChanges();
        }

        #endregion
    }
}
