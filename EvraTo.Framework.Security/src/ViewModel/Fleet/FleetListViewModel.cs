/*
 * Hosts the fleet management screen as a set of tabs, one per fleet kind, built in Initialise and
 * held in Items. Refresh and Cleanup are passed on to that tab collection.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class FleetListViewModel : BaseNavigationViewModel
    {
        private INavigationChildCollection _items;

        public INavigationChildCollection Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public FleetListViewModel()
           : base("Manage Fleet", "Manage Fleet", new ResourceIcon("ManageFleetGeometry"))
        {
        }

        protected override void Initialise()
        {
            Items = GetChildItems();
        }

        protected override void Refresh(object parameter)
        {
            // Items is null before Initialise and after Cleanup, so a refresh then does nothing.
            if (Items != null)
            {
                Items.Refresh(null);
            }
        }

        private INavigationChildCollection GetChildItems()
        {
            // Tabs keep the order they are added in, and only the office tab starts selected.
            List<TabItemViewModel> tabList = new List<TabItemViewModel>();

            ////Initialise your children, collection, Tabs, Pages etc
            tabList.Add(new OfficeTabViewModel(NavigationContext) { IsSelected = true });
            tabList.Add(new UserTabViewModel(NavigationContext));
            tabList.Add(new ClientTabViewModel(NavigationContext));
            tabList.Add(new FleetTabViewModel(NavigationContext));
            tabList.Add(new PayrollFleetTabViewModel(NavigationContext));
            tabList.Add(new AccountsFleetTabViewModel(NavigationContext));
            tabList.Add(new FundRequestFleetTabViewModel(NavigationContext));
            tabList.Add(new PostFixtureFleetTabViewModel(NavigationContext));

            // Wraps the tabs, in this order, in the single collection that Items exposes.
            return new TabCollectionViewModel(NavigationContext, tabList.ToArray());
        }

        #region Cleanup
        public override void Cleanup()
        {
            //Clean up any objects here
            if (_items != null)
            {
                // The tab collection is cleaned up and released before the base cleanup runs; the
                // null check makes a second Cleanup skip this step.
                _items.Cleanup();
                _items = null;
            }
            
            base.Cleanup();
        }
        #endregion
    }
}
