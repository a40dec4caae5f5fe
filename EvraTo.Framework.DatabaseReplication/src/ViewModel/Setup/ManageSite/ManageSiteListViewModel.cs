/*
 * Builds the top-level "Manage Site" navigation page, whose content is a tab collection holding a
 * single vessel tab that is selected from the start. Initialise builds that collection, Refresh
 * forwards to it, and Cleanup tears it down before the base cleanup runs.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite.SubViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite {
    public class ManageSiteListViewModel : BaseNavigationViewModel {

        private INavigationChildCollection _items;
        public INavigationChildCollection Items {
            get {
                return _items;
            }
            set {
                Set(() => Items, ref _items, value);
            }
        }

        public ManageSiteListViewModel() : base("Manage Site", "Manage Site", new ResourceIcon("ManageSiteDetailsGeometry")) { }

        protected override void Initialise() {
            Items = GetChildItems();
        }

        /// <summary>
        /// The parameter is ignored and the tabs are refreshed with null. Before Initialise has
        /// run, Items is null and this does nothing.
        /// </summary>
        protected override void Refresh(object parameter) {
            if (Items != null) Items.Refresh(null);
        }

        private INavigationChildCollection GetChildItems() {

            var tabItems = new List<TabItemViewModel>() {
                new VesselTabViewModel(NavigationContext) { IsSelected = true }
            };
            return new TabCollectionViewModel(NavigationContext, tabItems.ToArray());
        }

        public override void Cleanup() {
            if (_items != null) {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
    }
}
