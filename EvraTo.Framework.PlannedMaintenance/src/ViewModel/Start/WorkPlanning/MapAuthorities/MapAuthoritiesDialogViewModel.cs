/*
 * Hosts a two-tab dialog that pairs an authority-assignment tab with an audit-log tab in one tab
 * collection. Each Refresh builds the tabs and the collection once, reuses them after that, and
 * passes the navigation parameter to the assignment tab only. Cleanup tears down the collection.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class MapAuthoritiesDialogViewModel : BaseNavigationViewModel
    {
        private AssignAuthorityTabViewModel _assignAuthorityTab;
        private AuditLogsTabViewModel _auditLogsTab;

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public MapAuthoritiesDialogViewModel() : base("Assign Authorities", "Assign Authorities")
        {
        }

        protected override void Refresh(object parameter)
        {
            // This must run first, because the assignment tab field stays null until the first
            // call creates it.
            InitialiseItems();
            _assignAuthorityTab.Refresh(parameter);
        }

        private void InitialiseItems()
        {
            if (_assignAuthorityTab == null)
            {
                _assignAuthorityTab = new AssignAuthorityTabViewModel(NavigationContext);
            }
            if(_auditLogsTab == null)
            {
                _auditLogsTab = new AuditLogsTabViewModel(NavigationContext);
            }
            if (_items == null)
            {
                // Built only after both tabs exist. Cleanup nulls only this field, so a later
                // Refresh wraps the same tab objects in a new collection.
                Items = new TabCollectionViewModel(NavigationContext, true, _assignAuthorityTab, _auditLogsTab);
            }
        }


        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            base.Cleanup();
        }

    }
}
