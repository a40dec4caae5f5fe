/*
 * Drives a side-panel filter that picks which vessels, fleets or offices a view shows, and calls
 * the host's filter action when that choice changes. Each constructor hooks a PropertyChanged
 * handler, selects the Responsibilities entry, then calls Initialise, which builds the vessel tree
 * and the vessel lookup and fetches the logged-in user. Picking a tree node or a lookup vessel
 * sets SelectedVesselFilter, clears the selection in the other control and calls
 * RaiseFilterChange. The property handler then rebuilds MenuLabel and the VesselPreviewFilter from
 * the selected item, and the report commands send message strings through the MvvmLight Messenger.
 * Cleanup unhooks the events and releases the child view models.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Filters
{
    public partial class SideListFilterViewModel : BaseFilterViewModel
    {
        #region private fields
        /// <summary>
        /// Passed to the VesselFilters constructor in Initialise, so every constructor sets it
        /// before calling Initialise.
        /// </summary>
        private bool _includeVessels;
        /// <summary>
        /// Only when true does the tree's Initialised event trigger loading of the extra vessel
        /// tree nodes.
        /// </summary>
        private bool _includeAdditionalVesselNodes;
        /// <summary>
        /// Host callback that RaiseFilterChange invokes; when null, selection changes reach no
        /// host.
        /// </summary>
        public Action ApplyFilterAction;
        /// <summary>
        /// Invoked after the extra vessel tree nodes have been added, so a host can act on the
        /// complete tree.
        /// </summary>
        public Action OnVesselTreeInitialised;
        private string _userId;
        private string _menuLabel;
        /// <summary>
        /// The property handler replaces this backing field directly, so rebuilding the filter
        /// raises no PropertyChanged for Filter.
        /// </summary>
        private VesselPreviewFilter _filter;
        private VesselFilters _vessels;
        private UserMenuItem _selectedVesselFilter;
        private VesselLookupControlViewModel _vesselLookup;

        private bool _isVisible;
        private bool _isVesselsOpen;

        private MenuItem _reports;

        private ProgressIndicator _progress;

        private DateTime? _fromDate;
        private DateTime? _toDate;

        private bool _isSearchEnabled;

        private RelayCommand _closeCommand;

        private RelayCommand _inspctionSummaryReportCommand;

        private RelayCommand _overviewStatReportCommand;

        private RelayCommand _tMSAReportCommand;
        #endregion
        #region public fields
        public string UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                Set(() => UserId, ref _userId, value);
            }
        }
        public string MenuLabel
        {
            get
            {
                return _menuLabel;
            }
            set
            {
                Set(() => MenuLabel, ref _menuLabel, value);
            }
        }

        public VesselPreviewFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                Set(() => Filter, ref _filter, value);
            }
        }

        public VesselFilters Vessels
        {
            get
            {
                return _vessels;
            }
            set
            {
                Set(() => Vessels, ref _vessels, value);
            }
        }

        public UserMenuItem SelectedVesselFilter
        {
            get
            {
                return _selectedVesselFilter;
            }
            set
            {
                // Set raises PropertyChanged, which runs the property handler, and returns true
                // only on a real change, so the partial hook is skipped when the same value is
                // assigned again.
                if (Set(() => SelectedVesselFilter, ref _selectedVesselFilter, value))
                {
                    OnSelectedVesselFilterChanged();                 
                }
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }

        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }

            set
            {
                // Opening or closing the panel both call the hook, which initialises the tree only
                // if it reports it is not yet initialised.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public MenuItem Reports
        {
            get
            {
                // Built on first read, so IsVesselView is checked once and later changes to it do
                // not rebuild the menu.
                if (_reports == null)
                {
                    _reports = GetReports();
                }
                return _reports;
            }
        }

        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public bool IsSearchEnabled
        {
            get
            {
                return _isSearchEnabled;
            }
            set
            {
                Set(() => IsSearchEnabled, ref _isSearchEnabled, value);
            }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                // Hides the panel by clearing IsVisible; nothing else is reset.
                return _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVisible = false));
            }
        }

        public RelayCommand InspctionSummaryReportCommand
        {
            get
            {
                // Commands are created on first read; until then RaiseCommandChanges has nothing
                // to refresh.
                return _inspctionSummaryReportCommand ?? (_inspctionSummaryReportCommand = new RelayCommand(PrintInspctionSummaryReport, CanPrintInspctionSummaryReport));
            }
        }

        public RelayCommand OverviewStatReportCommand
        {
            get
            {
                return _overviewStatReportCommand ?? (_overviewStatReportCommand = new RelayCommand(OverviewStatReport, CanOverviewStatReport));
            }
        }

        public RelayCommand TMSAReportCommand
        {
            get
            {
                return _tMSAReportCommand ?? (_tMSAReportCommand = new RelayCommand(PrintTMSAReport, CanPrintTMSAReport));
            }
        }
        #endregion

        /// <summary>
        /// Design-time constructor; the filter is neither initialised nor loaded.
        /// </summary>
        public SideListFilterViewModel()
        {
        }

        public SideListFilterViewModel(INavigationContext context, Action filterAction) : base(context)
        {
            ApplyFilterAction += filterAction;
            // Hooked before the initial selection below, so that first selection already builds
            // MenuLabel and the filter.
            PropertyChanged += SideListFilterViewModel_PropertyChanged;
            UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
            _includeVessels = IsSearchEnabled = true;
            Initialise();
        }

        public SideListFilterViewModel(INavigationContext context, bool includeAdditionalNodes, Action filterAction) : base(context)
        {
            _includeAdditionalVesselNodes = includeAdditionalNodes;
            ApplyFilterAction += filterAction;
            PropertyChanged += SideListFilterViewModel_PropertyChanged;
            UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
            _includeVessels = IsSearchEnabled = true;
            Initialise();
        }
        public SideListFilterViewModel(INavigationContext context, Action filterAction, bool includeVessels) : base(context)
        {
            // Unlike the other constructors, the caller decides whether the tree includes vessels,
            // and the search box is enabled to match.
            IsSearchEnabled = _includeVessels = includeVessels;
            ApplyFilterAction += filterAction;
            PropertyChanged += SideListFilterViewModel_PropertyChanged;
            UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
            Initialise();
        }
        #region private methods
        private void SideListFilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedVesselFilter):

                    // The label falls back in order: DisplayText, then "Responsibilities" for that
                    // type, then the enum description; for example a Fleet item with null
                    // DisplayText shows the Fleet description.
                    MenuLabel = SelectedVesselFilter != null ? SelectedVesselFilter.DisplayText ?? (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Responsibilities ? "Responsibilities" : SelectedVesselFilter.UserMenuItemType.GetDescription()) : null;

                    if (SelectedVesselFilter == null)
                        break;

                    // The item's Identifier goes into the field matching its type, so a Fleet item
                    // with Identifier "7" gives a filter with only FleetId "7"; other item types
                    // leave the previous filter in place.
                    if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.VesselNode)
                        _filter = new VesselPreviewFilter { VesselId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Fleet)
                        _filter = new VesselPreviewFilter { FleetId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Office)
                        _filter = new VesselPreviewFilter { OfficeId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Responsibilities)
                        _filter = new VesselPreviewFilter();

                    break;
                case nameof(Filter):
                    // Only a Filter assignment carrying non-empty search text takes over the
                    // label; clearing or replacing it without text leaves the label unchanged.
                    var hasFilterSearch = Filter != null && !String.IsNullOrEmpty(Filter.SearchText);
                    if (hasFilterSearch)
                    {
                        // Clearing the selection re-enters this handler and sets MenuLabel to
                        // null, so the label must be written after this step, not before.
                        if (SelectedVesselFilter != null)
                            SelectedVesselFilter = null;

                        MenuLabel = Filter.SearchText;
                    }
                    break;
                default:
                    break;
            }
        }
     
        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            // A tree change without an entity behind the selected item changes no filter but still
            // refreshes the command states.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;

                // Keeps one source of selection; if the lookup reports this change through
                // VesselLookup_SelectedItemChanged, that handler's null check makes it only
                // refresh commands.
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                    VesselLookup.SelectedItem = null;

                RaiseFilterChange();
            }
            RaiseCommandChanges();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            if (_includeAdditionalVesselNodes)
            {
                // The load runs without being awaited so the event handler returns at once.
                var response = VesselTreeInitialisedAsync();
            }
        }

        private async Task VesselTreeInitialisedAsync()
        {
            // The busy indicator stays on while the extra nodes are fetched, and the host callback
            // runs only after they are in the tree.
            AddIsBusy();
            await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            RemoveIsBusy();
            OnVesselTreeInitialised?.Invoke();
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // The lookup entity's accounting company travels with the selection under the
                // "CoyId" key.
                Dictionary<string, object> otherIdentifiers = new Dictionary<string, object>
                {
                    { "CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId }
                };
                // A lookup pick is treated as a VesselNode item, so the property handler builds a
                // filter on VesselId and the fleet summary report is disabled.
                SelectedVesselFilter = new UserMenuItem { Identifier = VesselLookup.SelectedItem.Entity.VesselId, DisplayText = VesselLookup.SelectedItem.Entity.VesselName, UserMenuItemType = UserMenuItemType.VesselNode, OtherIdentifiers = otherIdentifiers };
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // Deselects the tree so it does not still show an earlier fleet or office
                    // choice.
                    Vessels.SelectedItem.IsSelected = false;
                }
                RaiseFilterChange();
            }
            RaiseCommandChanges();
        }

        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        private MenuItem GetReports()
        {
            MenuItem reportMenu = new MenuItem();
            MenuItemDropDownButton reportDropDown;
            // A vessel view gets two report entries, the TMSA report and overview statistics;
            // otherwise a third, the fleet inspection summary, comes first.
            if (IsVesselView)
            {
                reportDropDown = new MenuItemDropDownButton("Inspection Manager", "PrintGeometry", new[]
                    {
                        new MenuItem("Vessel TMSA", "Vessel TMSA", null, TMSAReportCommand),
                        new MenuItem("Overview Statistics", "Overview Statistics", null, OverviewStatReportCommand)
                    })
                { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
            }
            else
            {
                reportDropDown = new MenuItemDropDownButton("Inspection Manager", "PrintGeometry", new[]
                    {
                        new MenuItem("Fleet Inspection Summary", "Fleet Inspection Summary", null, InspctionSummaryReportCommand),
                        new MenuItem("Fleet TMSA", "Fleet TMSA", null, TMSAReportCommand),
                        new MenuItem("Overview Statistics", "Overview Statistics", null, OverviewStatReportCommand)
                    })
                { DisplaySize = DisplaySize.Large, EllipseSize = 18 };
            }
            reportMenu.Items.Add(reportDropDown);
            return reportMenu;
        }

        private void RaiseCommandChanges()
        {
            // Each command is checked for null because it exists only once the menu or a binding
            // has read it.
            if (_inspctionSummaryReportCommand != null)
                _inspctionSummaryReportCommand.RaiseCanExecuteChanged();

            if (_tMSAReportCommand != null)
                _tMSAReportCommand.RaiseCanExecuteChanged();

            if (_overviewStatReportCommand != null)
                _overviewStatReportCommand.RaiseCanExecuteChanged();
        }

        private bool CanPrintTMSAReport()
        {
            // TMSA and overview reports need any selection, including the default Responsibilities
            // entry.
            return SelectedVesselFilter != null;
        }

        private void PrintTMSAReport()
        {
            // Sends the report name as a string message under the "PrintInspectionReport" token,
            // so only string recipients registered with that token receive it.
            Messenger.Default.Send("PrintTMSAReport", "PrintInspectionReport");
        }

        private bool CanOverviewStatReport()
        {
            return SelectedVesselFilter != null;
        }

        private void OverviewStatReport()
        {
            Messenger.Default.Send("PrintInspOverviewReport", "PrintInspectionReport");
        }

        private bool CanPrintInspctionSummaryReport()
        {
            // The summary is a fleet-level report, so a single selected vessel disables it.
            return SelectedVesselFilter != null && SelectedVesselFilter.UserMenuItemType != UserMenuItemType.VesselNode;
        }

        #endregion

        #region Public Methods

        private async Task GetLoggedInUser()
        {
            User reportedBy = null;
            AddIsBusy();
            // Replaces any earlier token before this fetch starts.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // UserId is set only when the returned user has a non-blank display name; a cancelled
            // or empty result leaves UserId unchanged.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                UserId = reportedBy.UserId;
            }
        }

        private void PrintInspctionSummaryReport()
        {
            Messenger.Default.Send("PrintInspctionSummaryReport", "PrintInspectionReport");
        }

        /// <summary>
        /// Virtual and called from the constructors, so an override runs before the deriving
        /// class's constructor body has run.
        /// </summary>
        public virtual void Initialise()
        {
            AddIsBusy();
            _vessels = new VesselFilters(NavigationContext, _includeVessels, new []{ UserMenuItemType.Vessels });
            // Hooked before the tree's Initialise call, so an Initialised event raised during that
            // call still starts the extra node load.
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.Initialise();
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // ValueChanged is hooked only after the tree's Initialise call, so changes raised
            // before this point reach no handler here.
            _vessels.ValueChanged += Vessels_ValueChanged;
            // Not awaited; the user fetch holds its own busy count, so the indicator stays on
            // after the RemoveIsBusy below until the fetch finishes.
            var response = GetLoggedInUser();
            RemoveIsBusy();
        }

        public void UpdateSelectedVesselFilter(UserMenuItemType menuItemType, string displaytext, string identifier = null)
        {
            var userMenuItem = new UserMenuItem();
            userMenuItem.UserMenuItemType = menuItemType;
            userMenuItem.DisplayText = displaytext;
            userMenuItem.Identifier = identifier;
            // Goes through the property setter so the property handler and the partial hook run as
            // for any other selection.
            SelectedVesselFilter = userMenuItem;
        }

        /// <summary>
        /// Changes the current filter in place, so no Filter change is raised and the selected item
        /// and label stay as they were.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            if(_filter != null)
            {
                _filter.SearchText = searchText;
                // Blanking VesselId makes the search text, not an earlier vessel pick, drive the
                // query.
                _filter.VesselId = "";
            }
            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            if(_filter != null)
            {
                // Empties both fields in place but keeps the fleet or office identifier set by the
                // current selection.
                _filter.SearchText = "";
                _filter.VesselId = "";
            }
            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                // A host is never handed an empty selection; with none chosen it falls back to
                // Responsibilities, whose filter is empty.
                if (SelectedVesselFilter == null)
                {
                    UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
                }
                // Closing the panel calls the open-state hook when it was open, before the host
                // reruns its query.
                IsVesselsOpen = false;
                ApplyFilterAction();
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unhooked before the reference is dropped so a later completion cannot call back
                // into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public override void Cleanup()
        {
            // Unhooked first so clearing the fields below cannot rebuild the label or filter.
            PropertyChanged -= SideListFilterViewModel_PropertyChanged;
            if(_filter != null)
            {
                _filter = null;
            }
            if(_vessels != null)
            {
                // The tree's events are detached before its own Cleanup runs, so no handler here
                // fires during teardown.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.ValueChanged -= Vessels_ValueChanged;
                _vessels.Cleanup();
                _vessels = null;
            }
            if(SelectedVesselFilter !=null)
            {
                // The backing field is cleared directly, bypassing the setter, so no
                // PropertyChanged or partial hook runs.
                _selectedVesselFilter = null;
            }
            if(_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if(ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            OnVesselTreeInitialised = null;
            _inspctionSummaryReportCommand = null;
            _closeCommand = null;
            _tMSAReportCommand = null;
            // Base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Hook called by the SelectedVesselFilter setter after a real change; with no implementing
        /// declaration the call has no effect.
        /// </summary>
        partial void OnSelectedVesselFilterChanged();
    }
}
