/*
 * Drives the seafarer recoveries detail screen: a pending tab and a consumed tab, a header whose
 * title follows the selected entity company, and two menu actions. The manage action opens the
 * seafarer suspense journal, and the refresh action re-runs Refresh with the base class's stored
 * Parameter. Refresh decides from the entity company's menu item type whether to show the header
 * and what to pass to the base refresh. Cleanup releases the tabs, the actions and the selection.
 */
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveriesDetailViewModel : DetailViewModel
    {
        private SpecialisedObservableCollection<MenuItem> _manageActions;
        SeafarerRecoveriesPendingTabViewModel _seafarerRecoveriesPendingTabViewModel;
        SeafarerRecoveriesConsumedTabViewModel _seafarerRecoveriesConsumedTabViewModel;
        private EntityCompanyFilterItem _selectedEntityCompany;
        private UserMenuItem _selectedMenu;
        private string _headerTitle;
        private bool _showHeader = false;
        private SpecialisedObservableCollection<MenuItem> _refreshActions;

        public SpecialisedObservableCollection<MenuItem> ManageActions
        {
            get
            {
                // Built on first access and kept, so the same collection is returned until Cleanup
                // nulls it.
                return _manageActions ?? (_manageActions = new SpecialisedObservableCollection<MenuItem>(GetManageActions()));
            }
        }
        public EntityCompanyFilterItem SelectedEntityCompany
        {
            get { return _selectedEntityCompany; }
            set
            {
                // Each assignment also updates SelectedMenu, which in turn can change HeaderTitle.
                Set(() => SelectedEntityCompany, ref _selectedEntityCompany, value);
                if (value != null)
                {
                    SelectedMenu = value.Entity;
                }
                else
                {
                    SelectedMenu = null;
                }
            }
        }
        public UserMenuItem SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                _selectedMenu = value;
                // A null item or a null display text leaves HeaderTitle unchanged rather than
                // clearing it.
                if (value != null && value.DisplayText != null)
                {
                    HeaderTitle = value.DisplayText;
                }
            }
        }
        public string HeaderTitle
        {
            get
            {
                return _headerTitle;
            }
            set
            {
                Set(() => HeaderTitle, ref _headerTitle, value);
            }
        }
        public bool ShowHeader
        {
            get
            {
                return _showHeader;
            }
            set
            {
                Set(() => ShowHeader, ref _showHeader, value);


            }
        }

        public SpecialisedObservableCollection<MenuItem> RefreshActions
        {
            get { return _refreshActions ?? (_refreshActions = new SpecialisedObservableCollection<MenuItem>(GetRefreshActions())); }
        }

        public SeafarerRecoveriesDetailViewModel(INavigationContext context) : base(context)
        {

        }
        protected override INavigationChildCollection InitialiseItems()
        {
            // The pending tab is created already selected, so it is the tab shown first.
            _seafarerRecoveriesPendingTabViewModel = new SeafarerRecoveriesPendingTabViewModel(NavigationContext) { IsSelected = true };
            _seafarerRecoveriesConsumedTabViewModel = new SeafarerRecoveriesConsumedTabViewModel(NavigationContext);
            return new TabCollectionViewModel(NavigationContext, _seafarerRecoveriesPendingTabViewModel, _seafarerRecoveriesConsumedTabViewModel);
        }

        public override void Refresh(object parameter)
        {
            // A null parameter is ignored and the screen keeps its current state.
            if(parameter != null)
            {
                SelectedEntityCompany = parameter as EntityCompanyFilterItem;
                // For the two booking pool types the header is hidden and the selection is
                // cleared. For example, with AdHocBookingPool ShowHeader becomes false,
                // SelectedEntityCompany becomes null, the next block is skipped and base.Refresh
                // receives null. HeaderTitle keeps its old text, because the SelectedMenu setter
                // does not change the title when given null.
                if (SelectedEntityCompany.Entity.UserMenuItemType == UserMenuItemType.TransportLiabilityExpBookingPool || SelectedEntityCompany.Entity.UserMenuItemType == UserMenuItemType.AdHocBookingPool)
                {
                    ShowHeader = false;
                    SelectedEntityCompany = null;
                }
                // Any other entity type keeps its selection, shows the header and uses the
                // entity's display text as the title.
                if (SelectedEntityCompany != null)
                {
                    ShowHeader = true;
                    HeaderTitle = SelectedEntityCompany.Entity.DisplayText;
                }
                base.Refresh(SelectedEntityCompany);
            }
           
        }

        private List<MenuItem> GetManageActions()
        {
            List<MenuItem> menuItems = new List<MenuItem>();

            menuItems.Add(new MenuItem { Command = new RelayCommand(GetSuspenseJournal), Label = "View Suspense Journal", ToolTip = "View Suspense Journal", Icon = "InvoiceGeometry", DisplaySize = DisplaySize.All });
            return menuItems;
        }
        public void GetSuspenseJournal()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateSeafarerSuspenseJournal();
        }

        private List<MenuItem> GetRefreshActions()
        {
            List<MenuItem> menuItems = new List<MenuItem>();
            // Like ManageActions, this list is built once on first access of RefreshActions.
            menuItems.Add(new MenuItem { Command = new RelayCommand(RefreshDetails), Label = "Refresh", ToolTip = "Refresh", DisplaySize = DisplaySize.All, Icon = "RefreshGeometry" });
            return menuItems;
        }
        private void RefreshDetails()
        {
            // Passes the base class's Parameter back through Refresh, so the same entity-type
            // checks run again.
            Refresh(Parameter);
        }
        public override void Cleanup()
        {
            // Each owned object is cleaned up or cleared first and then set to null, and the null
            // checks make a second Cleanup call harmless.
            if (_manageActions is not null)
            {
                _manageActions.Clear();
                _manageActions = null;
            }
            if (_selectedEntityCompany is not null)
            {
                _selectedEntityCompany.Cleanup();
                _selectedEntityCompany = null;
            }
            if (_seafarerRecoveriesPendingTabViewModel is not null)
            {
                _seafarerRecoveriesPendingTabViewModel.Cleanup();
                _seafarerRecoveriesPendingTabViewModel = null;
            }
            if (_seafarerRecoveriesConsumedTabViewModel is not null)
            {
                _seafarerRecoveriesConsumedTabViewModel.Cleanup();
                _seafarerRecoveriesConsumedTabViewModel = null;
            }
            if (_refreshActions is not null)
            {
                _refreshActions.Clear();
                _refreshActions = null;
            }
            // Set through the field rather than the property, so HeaderTitle is left untouched.
            _selectedMenu = null;

            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
    }
}
