/*
 * Drives a side panel that chooses which vessels a list shows and offers inspection report
 * printing. The chosen scope is held as a UserMenuItem in SelectedVesselFilter. It is set from a
 * vessel tree (VesselFilters), a vessel lookup or a daughter-craft tree, or directly through
 * UpdateSelectedVesselFilter; the tree-plus-lookup pair and the daughter tree are alternative
 * modes chosen by IsVesselView and IsDaughterCraftApplicable. Each selection change goes through
 * the PropertyChanged handler, which rebuilds the menu label and the VesselPreviewFilter, and then
 * through RaiseFilterChange, which invokes the caller's ApplyFilterAction. Report commands stay
 * disabled until a selection exists, and they send named string messages on the
 * "PrintInspectionReport" token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>
    /// The base class's Set raises PropertyChanged and returns true only when the value actually
    /// changed. The SelectedVesselFilter and IsVesselsOpen setters use that result so their
    /// follow-up work runs only on real changes.
    /// </summary>
    public class SideListFilter : BaseFilterViewModel
    {
        #region Private Members

        /// <summary>
        /// Passed to VesselFilters to decide whether vessel nodes are included; the constructors
        /// also copy it into IsSearchEnabled.
        /// </summary>
        private bool _includeVessels;
        private string _userId;
        private string _menuLabel;
        /// <summary>
        /// The PropertyChanged handler and the search overrides write this backing field directly,
        /// so those changes raise no "Filter" notification and do not re-enter the "Filter" case.
        /// </summary>
        private VesselPreviewFilter _filter;
        private VesselFilters _vessels;
        private UserMenuItem _selectedVesselFilter;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVisible;
        private bool _isVesselsOpen;
        private MenuItem _reports;
        private ProgressIndicator _progress;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _isSearchEnabled;
        /// <summary>
        /// RaiseFilterChange invokes this callback to make the owning list re-query; Cleanup drops
        /// it.
        /// </summary>
        public Action ApplyFilterAction;

        private DaughterCraftTreeViewModel _daughterTree;
        private RelayCommand _closeCommand;
        private RelayCommand _inspctionSummaryReportCommand;
        private RelayCommand _overviewStatReportCommand;
        private RelayCommand _inspectorDetailsReportCommand;
        private RelayCommand _tMSAReportCommand;
        private RelayCommand _inspectionSummaryReportsCommand;

        #endregion Private Members


        #region Public Properties

        public string UserId
        {
            get => _userId;
            set => Set(() => UserId, ref _userId, value);
        }

        public string MenuLabel
        {
            get => _menuLabel;
            set => Set(() => MenuLabel, ref _menuLabel, value);
        }

        public VesselPreviewFilter Filter
        {
            get => _filter;
            set => Set(() => Filter, ref _filter, value);
        }

        public VesselFilters Vessels
        {
            get => _vessels;
            set => Set(() => Vessels, ref _vessels, value);
        }

        public UserMenuItem SelectedVesselFilter
        {
            get => _selectedVesselFilter;
            set
            {
                // Set raises PropertyChanged before returning, so the handler has already rebuilt
                // the label and filter when the command refresh runs.
                if (Set(() => SelectedVesselFilter, ref _selectedVesselFilter, value))
                {
                    OnSelectedVesselFilterChanged();
                }
            }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(() => IsVisible, ref _isVisible, value);
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Fires on both opening and closing, so the setup in OnIsVesselsOpenChanged also
                // runs when RaiseFilterChange closes the panel.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Built once, on first access, so IsVesselView at that moment fixes which report entries
        /// the menu holds. Building it also creates the report commands it binds.
        /// </summary>
        public MenuItem Reports => _reports ?? (_reports = GetReports());

        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        public bool IsSearchEnabled
        {
            get => _isSearchEnabled;
            set => Set(() => IsSearchEnabled, ref _isSearchEnabled, value);
        }

        public DaughterCraftTreeViewModel DaughterTree
        {
            get => _daughterTree;
            set => Set(() => DaughterTree, ref _daughterTree, value);
        }

        /// <summary>
        /// Only hides the panel; it neither clears the selection nor applies the filter.
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand
                   ?? (_closeCommand = new RelayCommand(() => IsVisible = false));

        /// <summary>
        /// Each report command is created on first access. RaiseCommandChanges touches only
        /// commands that already exist, and every report command is disabled while
        /// SelectedVesselFilter is null.
        /// </summary>
        public RelayCommand InspctionSummaryReportCommand => _inspctionSummaryReportCommand
            ?? (_inspctionSummaryReportCommand = new RelayCommand(PrintInspctionSummaryReport, CanPrintInspctionSummaryReport));
        public RelayCommand OverviewStatReportCommand => _overviewStatReportCommand
            ?? (_overviewStatReportCommand = new RelayCommand(OverviewStatReport, CanOverviewStatReport));
        public RelayCommand InspectorDetailsReportCommand => _inspectorDetailsReportCommand
             ?? (_inspectorDetailsReportCommand = new RelayCommand(InspectorDetailsReport, CanInspectorDetailsReport));
        public RelayCommand TMSAReportCommand => _tMSAReportCommand
            ?? (_tMSAReportCommand = new RelayCommand(PrintTMSAReport, CanPrintTMSAReport));

        public RelayCommand InspectionSummaryReportsCommand => _inspectionSummaryReportsCommand
          ?? (_inspectionSummaryReportsCommand = new RelayCommand(InspectionSummaryReport, CanInspectionSummaryReport));
        #endregion

        #region Constructor

        public SideListFilter(INavigationContext context, Action filterAction)
            : base(context)
        {
            // The field is still null at construction, so this just stores filterAction.
            ApplyFilterAction += filterAction;

            // Attached before the default selection below so that selection already yields the
            // "Responsibilities" label and an empty VesselPreviewFilter. Without this order,
            // _filter would stay null and OnSearch and OnClearSearch would record nothing.
            PropertyChanged += SideListFilterViewModel_PropertyChanged;

            UpdateSelectedVesselFilter(UserMenuItemType.VesselResponsibilities, "Responsibilities");

            // This overload always includes vessels and enables search, and it sets both before
            // Initialise reads _includeVessels.
            _includeVessels = IsSearchEnabled = true;

            Initialise();
        }

        public SideListFilter(INavigationContext context, Action filterAction, bool includeVessels)
            : base(context)
        {
            // Search is enabled exactly when vessels are included.
            IsSearchEnabled = _includeVessels = includeVessels;

            ApplyFilterAction += filterAction;

            PropertyChanged += SideListFilterViewModel_PropertyChanged;

            UpdateSelectedVesselFilter(UserMenuItemType.VesselResponsibilities, "Responsibilities");

            Initialise();
        }

        /// <summary>
        /// Used in design mode: it takes a design navigation context and builds no trees, lookup or
        /// filter.
        /// </summary>
        public SideListFilter()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Event Handlers

        private void SideListFilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedVesselFilter":
                    if (SelectedVesselFilter == null)
                    {
                        MenuLabel = null;
                        break;
                    }

                    // Falls back when DisplayText is null: the responsibilities scope shows
                    // "Responsibilities", and any other type shows the enum's description. For
                    // example, a Fleet item with no DisplayText shows the Fleet description.
                    MenuLabel = SelectedVesselFilter.DisplayText
                        ?? (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.VesselResponsibilities
                        ? "Responsibilities"
                        : SelectedVesselFilter.UserMenuItemType.GetDescription());

                    // The identifier goes into the field matching the scope type. The whole filter
                    // is replaced, so earlier search text and ids are dropped. For any other type,
                    // such as FleetGroup or Company, the previous filter is kept.
                    if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
                        _filter = new VesselPreviewFilter { VesselId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Fleet)
                        _filter = new VesselPreviewFilter { FleetId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Office)
                        _filter = new VesselPreviewFilter { OfficeId = SelectedVesselFilter.Identifier };
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.VesselResponsibilities)
                        _filter = new VesselPreviewFilter();
                    break;

                case "Filter":
                    // Only a non-empty search text turns the filter into a search. Clearing the
                    // selection first re-enters this handler and nulls MenuLabel, so the label
                    // must be set from the search text afterwards or it would be lost.
                    if (Filter?.SearchText != null && !string.IsNullOrEmpty(Filter.SearchText))
                    {
                        if (SelectedVesselFilter != null)
                        {
                            SelectedVesselFilter = null;
                        }
                        MenuLabel = Filter.SearchText;
                    }
                    break;
            }
        }

        private void Vessels_ValueChanged(object sender, Common.Events.EventArgs<IFilterItem> e)
        {
            // Acts only when the tree has a selected node carrying an entity; otherwise it only
            // refreshes command enablement.
            if (Vessels != null
            && Vessels.SelectedItem != null
            && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;

                // Clears the lookup selection so that only the tree choice appears active.
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    VesselLookup.SelectedItem = null;
                }

                RaiseFilterChange();
            }
            // Runs even without a usable selection so the report commands reflect the current
            // state.
            RaiseCommandChanges();

        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // The vessel's accounting company id travels with the selection in
                // OtherIdentifiers under the "CoyId" key.
                var otherIdentifierValues = new Dictionary<string, object>
                {
                    {"CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId}
                };

                // A lookup pick is always a single-vessel scope. For example, picking a vessel
                // here makes CanPrintInspctionSummaryReport return false, which disables the Fleet
                // Inspection Summary entry.
                SelectedVesselFilter = new UserMenuItem
                {
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel,
                    OtherIdentifiers = otherIdentifierValues
                };

                // Deselects the tree node so the tree and the lookup do not both appear chosen.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }

            RaiseCommandChanges();
        }

        private void OnIsVesselsOpenChanged()
        {
            // In daughter-craft mode, the tree is created here only if Initialise has not made
            // one. Otherwise the vessel tree is initialised once, guarded by IsInitialised, so
            // repeated open and close changes do not reload it.
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else
            {
                if (_vessels != null)
                {
                    if (!_vessels.IsInitialised)
                    {
                        _vessels.Initialise();
                    }
                }
            }
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Wraps one dropdown in a menu item. Vessel view gets three entries (TMSA, statistics,
        /// inspector details); other views get five, adding the fleet-wide summaries. Reading the
        /// command properties here creates those commands.
        /// </summary>
        private MenuItem GetReports()
        {
            var menuItem = new MenuItem();
            MenuItemDropDownButton dropdownMenu = null;

            if (IsVesselView)
            {
               dropdownMenu = new MenuItemDropDownButton("Inspection Manager", "PrintGeometry", new[]
               {
                    new MenuItem("Vessel TMSA", "Vessel TMSA", null,TMSAReportCommand, null),
                    new MenuItem("Overview Statistics", "Overview Statistics", null,OverviewStatReportCommand, null),
                    new MenuItem("Inspector Details Report", "Inspector Details Report", null,InspectorDetailsReportCommand, null),

               }) { DisplaySize = DisplaySize.Icon };
            }
            else
            {
                dropdownMenu = new MenuItemDropDownButton("Inspection Manager", "PrintGeometry", new[]
               {
                    new MenuItem("Fleet Inspection Summary", "Fleet Inspection Summary", null,InspctionSummaryReportCommand, null),
                    new MenuItem("Fleet TMSA", "Fleet TMSA", null,TMSAReportCommand, null),
                    new MenuItem("Overview Statistics", "Overview Statistics", null,OverviewStatReportCommand, null),
                    new MenuItem("Inspector Details Report", "Inspector Details Report", null,InspectorDetailsReportCommand, null),
                    new MenuItem("Inspection Summary", "Inspection Summary", null,InspectionSummaryReportsCommand, null)
               }) { DisplaySize = DisplaySize.Icon };
            }
            dropdownMenu.EllipseSize = 18;
            menuItem.Items.Add(dropdownMenu);

            return menuItem;
        }

        private void OnSelectedVesselFilterChanged()
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Each check skips a command not yet created; that command evaluates its CanExecute
            // when it is first bound.
            if (_inspctionSummaryReportCommand != null)
            {
                _inspctionSummaryReportCommand.RaiseCanExecuteChanged();

            }
            if (_inspectorDetailsReportCommand != null)
            {
                _inspectorDetailsReportCommand.RaiseCanExecuteChanged();

            }

            if (_tMSAReportCommand != null)
            {
                _tMSAReportCommand.RaiseCanExecuteChanged();

            }
            if (_overviewStatReportCommand != null)
            {
                _overviewStatReportCommand.RaiseCanExecuteChanged();

            }

        }

        #endregion Private Methods
        /// <summary>
        /// Every report except the fleet inspection summary needs only some selection, of any type.
        /// </summary>
        private bool CanPrintTMSAReport()
        {
            return SelectedVesselFilter != null;
        }
        private void PrintTMSAReport()
        {
            // Sends the report name as a string message on the "PrintInspectionReport" token;
            // recipients registered for that token do the printing, and this class holds no report
            // logic.
            Messenger.Default.Send<string>("PrintTMSAReport", "PrintInspectionReport");
        }

        private bool CanOverviewStatReport()
        {
            return SelectedVesselFilter != null;
        }

        private void InspectorDetailsReport()
        {

            Messenger.Default.Send<string>("PrintInspectorDetailsReport", "PrintInspectionReport");
        }
        private bool CanInspectorDetailsReport()
        {
            return SelectedVesselFilter != null;
        }

        private bool CanInspectionSummaryReport()
        {
            return SelectedVesselFilter != null;
        }
        private void InspectionSummaryReport()
        {
            Messenger.Default.Send<string>("PrintInspectionSummaryReport", "PrintInspectionReport");
        }

        private void OverviewStatReport()
        {
            Messenger.Default.Send<string>("PrintInspOverviewReport", "PrintInspectionReport");
        }
        private bool CanPrintInspctionSummaryReport()
        {
            // The fleet summary needs a scope wider than one vessel: a Fleet, Office or
            // Responsibilities selection enables it, and a Vessel selection does not.
            return SelectedVesselFilter != null && SelectedVesselFilter.UserMenuItemType != UserMenuItemType.Vessel;
        }

        private async Task GetLoggedInUser()
        {
            User reportedBy = null;
            // The busy count is raised for the lookup and released in the finally block, even on
            // cancellation.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // UserId is taken only when the user has a non-blank display name.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                UserId = reportedBy.UserId;
            }
        }

        private void CreateProgess()
        {
            // Creates the indicator once; its completion handler unhooks and discards it, so the
            // next call creates a fresh one.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
               
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        private void PrintInspctionSummaryReport()
        {
            Messenger.Default.Send<string>("PrintInspctionSummaryReport", "PrintInspectionReport");
        }

        #region Public Methods

        /// <summary>
        /// Outside vessel view, this selects the craft in the vessel lookup through a wrapper
        /// holding only its id and name. In daughter-craft vessel view, it moves the daughter
        /// tree's selection to that vessel instead. A null item is ignored.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup != null && selectedItem != null)
            {
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail
                    {
                        VesselId = selectedItem.VesselId,
                        VesselName = selectedItem.VesselName
                    })
                };
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable && DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);
            }
        }

        /// <summary>
        /// Handles a daughter-tree pick: it converts the node to a UserMenuItem, applies it and
        /// refreshes commands, in the same way as the tree and lookup handlers.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedVesselFilter = selectedItem.GetUserMenuItemFromObject();
                RaiseFilterChange();
                RaiseCommandChanges();
            }
        }

        public void Initialise()
        {
            // The busy count brackets setup. The user lookup started below keeps its own count, so
            // it still shows as busy if it is in flight after this returns.
            AddIsBusy();

            // Daughter-craft mode replaces the vessel tree and the lookup entirely; in that mode
            // _vessels and VesselLookup stay unset.
            if (IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else
            {
                _vessels = new VesselFilters(NavigationContext, _includeVessels, UserMenuItemType.FleetGroup, UserMenuItemType.Company);
                // Hooked before Initialise is called, so a completion raised during that call is
                // not missed.
                _vessels.Initialised += VesselTreeInitialised;
                Vessels.Initialise();
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

                // Attached last, once both the tree and the lookup exist.
                _vessels.ValueChanged += Vessels_ValueChanged;
            }

            // The task is not awaited, so UserId may be filled in after Initialise has returned.
            var currentUserID = GetLoggedInUser();
            RemoveIsBusy();
        }

        public void SetSelectedVesselName()
        {
            // Works only in daughter-craft mode and only when the selection has an identifier. It
            // relies on Initialise having created DaughterTree under the same condition.
            if (IsVesselView && IsDaughterCraftApplicable)
            {
                if (SelectedVesselFilter != null && !string.IsNullOrWhiteSpace(SelectedVesselFilter.Identifier))
                {
                    DaughterTree.SetSelectedVesselId(true, SelectedVesselFilter.Identifier);

                    DaughterTree.SetSelectedItemFromVesselId(SelectedVesselFilter.Identifier, false);
                }
            }
        }

        /// <summary>
        /// Replaces the selection with a new UserMenuItem, so the PropertyChanged handler rebuilds
        /// the label and filter. For example, (VesselResponsibilities, "Responsibilities") gives
        /// that label and an empty VesselPreviewFilter.
        /// </summary>
        public void UpdateSelectedVesselFilter(UserMenuItemType menuItemType, string displaytext, string identifier = null) => SelectedVesselFilter = new UserMenuItem
        {
            UserMenuItemType = menuItemType,
            DisplayText = displaytext,
            Identifier = identifier
        };

        #endregion

        #region Event Handlers

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Starts the asynchronous node adjustment without waiting for it, so the event returns
            // immediately.
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            // Replaces the office nodes, then awaits the addition of further tree nodes.
            // RemoveIsBusy sits in the finally block, so a failure does not leave the panel busy.
            AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void OnSearch(string searchText)
        {
            // Clears VesselId so the search is no longer tied to the vessel picked earlier; when
            // _filter is null, the text is not recorded here.
            if (_filter != null)
            {
                _filter.SearchText = searchText;
                _filter.VesselId = "";
            }
            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            // Blanks both the text and the vessel id, so a vessel scope chosen before the search
            // is not restored by clearing it.
            if (_filter != null)
            {
                _filter.SearchText = "";
                _filter.VesselId = "";

            }
            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            // Does nothing without a callback. An empty selection is first reset to
            // Responsibilities, which through the handler resets _filter to an empty
            // VesselPreviewFilter, so the callback always runs with a selection present.
            if (ApplyFilterAction != null)
            {
                if (SelectedVesselFilter == null)
                {
                    UpdateSelectedVesselFilter(UserMenuItemType.VesselResponsibilities, "Responsibilities");
                }

                // Closes the vessel dropdown before applying; through OnIsVesselsOpenChanged, this
                // may initialise a vessel tree that is not yet loaded.
                IsVesselsOpen = false;

                ApplyFilterAction();
            }
        }

        #endregion

        #region Private Helper Functions

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unhooks before dropping the reference so the discarded indicator cannot call
                // back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

        }

        #endregion Private Helper Functions

        #region IDispose

        /// <summary>
        /// Releases child view models and nulls fields directly, bypassing the setters, so no
        /// property notifications or selection handlers fire during teardown. Nulled commands are
        /// rebuilt if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (_filter != null)
            {
                _filter = null;
            }

            if (_vessels != null)
            {
                // The Initialised handler is detached before the tree is cleaned up and released.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (SelectedVesselFilter != null)
            {
                _selectedVesselFilter = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }


            if (_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }

            _inspctionSummaryReportCommand = null;
            _closeCommand = null;
            _tMSAReportCommand = null;
            _inspectionSummaryReportsCommand = null;
            base.Cleanup();
        }
        #endregion IDispose
    }
}
