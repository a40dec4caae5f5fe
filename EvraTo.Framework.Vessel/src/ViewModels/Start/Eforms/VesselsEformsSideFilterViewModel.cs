/*
 * Runs the side filter panel of an eforms list. A vessel tree and a vessel lookup choose the
 * vessel, and toggle buttons choose Due, Overdue, Never Completed and inactive forms. The
 * constructor builds the toggles and their menus, Initialise builds the tree and lookup, and the
 * tree's Initialised event later reshapes its office nodes. Selecting in the tree or the lookup
 * clears the other and sets SelectedVesselFilter. Button toggles and vessel selections call
 * RaiseFilterChange, while the public Set methods only change state and keep the Due/Overdue pair,
 * Never Completed and inactive forms mutually exclusive.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    public class VesselsEformsSideFilterViewModel : EvraTo.Framework.Common.Module.ViewModel.Filters.SideListFilterViewModel
    {
        #region Properties

        private MenuItemToggleButton _showDue;
        private MenuItemToggleButton _showOverDue;
        private MenuItemToggleButton _showInactive;
        private MenuItemToggleButton _showNeverDone;
        private MenuItem _filtersMenus;
        /// <summary>
        /// These flags mirror the toggles' checked states and back the read-only properties. Every
        /// code path that changes a toggle from code also writes its flag.
        /// </summary>
        private bool _isShowDue;
        private bool _isShowOverdue;
        private bool _showInactiveTemplate;
        private bool _isShowNeverDone;
        private MenuItem _filterFormFolder;

        public MenuItem FiltersMenus => _filtersMenus;

        public bool IsShowDue => _isShowDue;

        public bool IsShowOverdue => _isShowOverdue;

        public bool ShowInactiveTemplate
        {
            get { return _showInactiveTemplate; }
            set { Set(() => ShowInactiveTemplate, ref _showInactiveTemplate, value); }
        }

        public bool IsShowNeverDone => _isShowNeverDone;

        public MenuItem FiltersFormFolder => _filterFormFolder;
        #endregion

        #region Constructors
        public VesselsEformsSideFilterViewModel(INavigationContext navigationContext, Action filterAction)
            : base(navigationContext, filterAction)
        {
            // The toggles are built in the constructor, so the filter menus exist before
            // Initialise is called.
            InitialiseFilters();
        }

        #endregion

        #region Filter Changed Event
        public override void Initialise()
        {
            AddIsBusy();
            Vessels = new VesselFilters(NavigationContext, true,
                new[] { UserMenuItemType.OFFICE_NODE, UserMenuItemType.Vessel });
            // Handlers are attached before Initialise is called, so events raised while the tree
            // initialises are still received.
            Vessels.Initialised += VesselTreeInitialised;

            Vessels.ValueChanged += Vessels_ValueChanged;
            Vessels.Initialise();

            // The lookup is created after the tree's Initialise call returns. Its callback turns a
            // lookup choice into the vessel filter.
            VesselLookup = new VesselLookupControlViewModel(
                NavigationContext,
                VesselLookup_SelectedItemChanged, true);
            RemoveIsBusy();
        }

        /*This is to ensure the finalisation to override. VesselLookup is initialised after the
        VesselFilter Tree. Therefore this call back will be done when the the VesselFilter Tree finish the task*/
        void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The returned task is discarded, so the handler returns without waiting for the node
            // changes.
            Task task = VesselTreeInitialisedAsync();
        }

        async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node replacement runs synchronously before the extra nodes are
                // fetched and awaited.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                // Busy is lowered even if either step throws, but the exception itself is not
                // caught here.
                RemoveIsBusy();
            }

        }

        void Vessels_ValueChanged(object sender, EvraTo.Framework.Common.Events.EventArgs<IFilterItem> e)
        {
            // Only a tree selection with an entity counts. Otherwise nothing changes and no filter
            // change is raised.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    // Clearing the lookup leaves the tree as the only vessel source. If this fires
                    // the lookup callback, that callback's null check ignores it.
                    VesselLookup.SelectedItem = null;
                }
                RaiseFilterChange();
            }
        }

        void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A lookup choice becomes a Vessel menu item, so SelectedVesselFilter has the same
                // shape as for a tree selection.
                SelectedVesselFilter = new UserMenuItem
                {
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // Deselecting the tree node leaves the lookup as the only vessel source.
                    Vessels.SelectedItem.IsSelected = false;
                }
                RaiseFilterChange();
            }
        }

        #endregion


        #region Private Methods
        private void InitialiseFilters()
        {
            // Due and Overdue can be on together. Turning either one on switches Never Completed
            // off, while turning either one off changes nothing else.
            _showDue = new MenuItemToggleButton("Due", "DueGeometry", (menuItem, isChecked) => { _isShowDue = isChecked; if (isChecked) { if (_showNeverDone != null) { _showNeverDone.IsChecked = false; _isShowNeverDone = false; } } RaiseFilterChange(); })
                {
                    DisplaySize = DisplaySize.Initials,
                    IsChecked = false
                };

            _showOverDue = new MenuItemToggleButton("Overdue", "DueGeometry",
                (menuItem, isChecked) => { _isShowOverdue = isChecked; if (isChecked) { if (_showNeverDone != null) { _showNeverDone.IsChecked = false; _isShowNeverDone = false; } } RaiseFilterChange(); })
            {
                DisplaySize = DisplaySize.Initials,
                IsChecked = false
            };

            // Toggling inactive forms from the button leaves the other toggles alone; only
            // SetInactiveFilter clears them.
            _showInactive = new MenuItemToggleButton("Show Inactive Form", "DeactivateReportGeometry", (menuItem, isChecked) => { _showInactiveTemplate = isChecked; RaiseFilterChange(); })
                {
                    DisplaySize = DisplaySize.Initials,
                    IsChecked = false
                };

            // Mirrors the Due and Overdue rule: turning Never Completed on switches both of them
            // off, and both flags are cleared with their buttons.
            _showNeverDone = new MenuItemToggleButton("Never Completed", "DocumentTrackinGemometry",
                (menuItem, isChecked) =>
                {
                    _isShowNeverDone = isChecked;
                    if (isChecked)
                    {
                        if (_showDue != null) { _showDue.IsChecked = false; _isShowDue = false; }
                        if (_showOverDue != null) { _showOverDue.IsChecked = false; _isShowOverdue = false; }
                    }
                    RaiseFilterChange();
                })
            {
                DisplaySize = DisplaySize.Initials,
                IsChecked = false
            };

            // Filters menu
            _filtersMenus = new MenuItem();
            _filtersMenus.Items.Add(_showDue);
            _filtersMenus.Items.Add(_showOverDue);
            _filtersMenus.Items.Add(_showNeverDone);

            _filterFormFolder = new MenuItem();
            // Inactive forms sit in a separate menu from the three status toggles.
            _filterFormFolder.Items.Add(_showInactive);
        }

        /// <summary>
        /// Example: SetDueOverdueFilters(true, false) switches Never Completed and inactive forms
        /// off, then checks Due and unchecks Overdue. Passing (false, false) only unchecks both.
        /// </summary>
        public void SetDueOverdueFilters(bool showDue, bool showOverdue)
        {
            if (showDue || showOverdue)
            {
                SetNeverdoneFilters(false);
                SetInactiveFilter(false);
            }

            if (_showDue != null) { _showDue.IsChecked = showDue; _isShowDue = showDue; }
            if (_showOverDue != null) { _showOverDue.IsChecked = showOverdue; _isShowOverdue = showOverdue; }
        }

        public void SetInactiveFilter(bool showInactive)
        {
            // The nested calls always pass false, and a false argument never calls back, so the
            // three Set methods cannot recurse into each other endlessly.
            if (showInactive)
            {
                SetDueOverdueFilters(false, false);
                SetNeverdoneFilters(false);
            }

            _showInactive.IsChecked = showInactive;
            _showInactiveTemplate = showInactive;
            // The field is written directly, so the ShowInactiveTemplate notification is raised by
            // hand.
            RaisePropertyChanged(() => ShowInactiveTemplate);
        }


        public void SetNeverdoneFilters(bool showNeverdone)
        {
            if (showNeverdone)
            {
                SetInactiveFilter(false);
                SetDueOverdueFilters(false, false);
            }

            if (_showNeverDone != null) { _showNeverDone.IsChecked = showNeverdone; _isShowNeverDone = showNeverdone; }
        }
        #endregion

        #region Release Memory
        public override void Cleanup()
        {
            // The toggles are cleaned up before the menus that hold them.
            if (_showDue != null) { _showDue.Cleanup(); _showDue = null; }
            if (_showOverDue != null) { _showOverDue.Cleanup(); _showOverDue = null; }
            if (_showInactive != null) { _showInactive.Cleanup(); _showInactive = null; }
            if (_showNeverDone != null) { _showNeverDone.Cleanup(); _showNeverDone = null; }
            if (_filtersMenus != null) { _filtersMenus.Cleanup(); _filtersMenus = null; }
            if (_filterFormFolder != null) { _filterFormFolder.Cleanup(); _filterFormFolder = null; }
            base.Cleanup();
        }
        #endregion
    }
}
