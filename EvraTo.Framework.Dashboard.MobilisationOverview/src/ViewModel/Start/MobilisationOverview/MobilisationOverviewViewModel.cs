using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <Summary>
    ///   <para>
    ///   The Mobilisation Overview ViewModel is the main ViewModel of the MobilisationOverview dashboard
    ///   </para>
    /// </Summary>
    public class MobilisationOverviewViewModel : Common.ViewModel.BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Mobilisation cell field
        /// </summary>
        private Lookup _currentMobilisationCell;

        /// <summary>
        /// Field to hold CrewApprovedAcceptance view model instance
        /// </summary>
        private CrewApprovedAcceptanceViewModel _crewApprovedAcceptanceTab;

        /// <summary>
        /// Field to hold MobilisationOverviewCrewAwaitingAcceptanceTab  view model instance
        /// </summary>
        private MobilisationOverviewCrewAwaitingAcceptanceTabViewModel _mobilisationOverviewCrewAwaitingAcceptanceTabViewModel;

        /// <summary>
        /// Field to hold CrewReleasedDetails tab view model instance
        /// </summary>
        private CrewReleasedDetailsViewModel _crewReleasedDetailsViewModel;

        /// <summary>
        /// field for Tabs container
        /// </summary>
        private TabCollectionViewModel _items;

        /// <summary>
        /// Field to hold mobilisation cell list
        /// </summary>
        private List<Lookup> _mobilisationCellList;

        /// <summary>
        /// Field to hold selected mobilisation cell
        /// </summary>
        private Lookup _selectedMobilisationCell;

        /// <summary>
        /// Field to hold mobilisation summary
        /// </summary>
        private MOPlanningSummaryViewModel _mobilisationSummary;

        /// <summary>
        /// field for list of actions for menuitem
        /// </summary>
        private MenuItem _actions;

        /// <summary>
        /// Field to hold MOOnshoreTypeActiveSummary
        /// </summary>
        private SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel> _moOnshoreTypeActiveSummary;

        /// <summary>
        /// Field to hold MOOnshoreTypeInactiveSummary
        /// </summary>
        private SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel> _moOnshoreTypeInactiveSummary;

        /// <summary>
        /// Field to hold refresh command instance
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// Field to hold released crew command instance
        /// </summary>
        private RelayCommand _releasedCrewCommand;

        /// <summary>
        /// Field to hold schedule contact command instance
        /// </summary>
        private RelayCommand _crewScheduleContactCommand;

        /// <summary>
        /// Field to hold show line up command instance
        /// </summary>
        private RelayCommand _showLineUpCommand;

        /// <summary>
        /// Field to hold vessel details command instance
        /// </summary>
        private RelayCommand _getVesselDetailsCommand;

        /// <summary>
        /// Field to hold NavigateToCrewSearch command instance
        /// </summary>
        private RelayCommand<string> _navigateToCrewSearchCommand;

        /// <summary>
        /// Field to hold ShowOnshoreSummary command instance
        /// </summary>
        private RelayCommand _showOnshoreSummaryCommand;

        #endregion

        #region Properties

        /// <summary>
        /// <para>
        /// get the Tabs container collection view model
        /// </para>
        /// </summary>
        public TabCollectionViewModel Items
        {
            // The tab collection is built lazily on first access and rebuilt after Cleanup sets it
            // to null.
            get { return _items ?? (_items = GetChildItems()); }
        }

        /// <summary>
        /// <para>
        /// Property for list of mobilisation cell
        /// </para>
        /// </summary>
        public List<Lookup> MobilisationCellList
        {
            get
            {
                return _mobilisationCellList;
            }
            set
            {
                Set(() => MobilisationCellList, ref _mobilisationCellList, value);
            }
        }

        /// <summary>
        /// <para>
        /// Property for selected mobilisation Cell
        /// </para>
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get
            {
                return _selectedMobilisationCell;
            }
            set
            {
                Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value);

                // A null selection leaves the remembered cell and the current summary as they are,
                // but the tabs are still refreshed with a null cell.
                if (SelectedMobilisationCell != null)
                {
                    // The selection is remembered here so that a later cell list reload can
                    // re-select the same cell by its identifier, even though the reload builds new
                    // Lookup instances.
                    _currentMobilisationCell = SelectedMobilisationCell;
                    // The summary load is started and not awaited, so the setter returns at once
                    // and the tabs refresh below runs while the summary is still loading. The
                    // token comes from the view model's current cancellation source.
                    var task = GetMobilisationCellSummary(GetCurrentCancellationToken());
                }

                // Items is created on first read, so this line builds all the child tabs the first
                // time a cell is selected. Each tab is refreshed with the new cell after the
                // summary load has been started.
                Items?.Refresh(new MobilisationTabRefreshParameter { MobilisationCell = SelectedMobilisationCell });
            }
        }

        /// <summary>
        /// <para>
        /// Property to hold mobilisation summary
        /// </para>
        /// </summary>
        public MOPlanningSummaryViewModel MobilisationSummary
        {
            get { return _mobilisationSummary; }
            set { Set(() => MobilisationSummary, ref _mobilisationSummary, value); }
        }

        /// <summary>
        /// <para>
        /// Gets the  list of actions
        /// </para>
        /// </summary>
        public MenuItem Actions
        {
            get
            {
                // Each read builds a new menu and overwrites the field, so Cleanup below acts on a
                // freshly created menu.
                return _actions = GetActions();
            }
        }

        /// <summary>
        ///<para>
        /// Property to hold MOOnshoreTypeActiveSummary
        /// </para>
        /// </summary>
        public SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel> MOOnshoreTypeActiveSummary
        {
            get { return _moOnshoreTypeActiveSummary; }
            set { Set(() => MOOnshoreTypeActiveSummary, ref _moOnshoreTypeActiveSummary, value); }
        }

        /// <summary>
        ///<para>
        /// Property to hold MOOnshoreTypeInactiveSummary
        /// </para>
        /// </summary>
        public SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel> MOOnshoreTypeInactiveSummary
        {
            get { return _moOnshoreTypeInactiveSummary; }
            set { Set(() => MOOnshoreTypeInactiveSummary, ref _moOnshoreTypeInactiveSummary, value); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for refresh</para>
        /// </Summary>
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage)); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for released crew</para>
        /// </Summary>
        public RelayCommand ReleasedCrewCommand
        {
            get { return _releasedCrewCommand ?? (_releasedCrewCommand = new RelayCommand(NavigateToReleasedCrewView)); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for schedule contact command</para>
        /// </Summary>
        public RelayCommand CrewScheduleContactCommand
        {
            get { return _crewScheduleContactCommand ?? (_crewScheduleContactCommand = new RelayCommand(CrewScheduleContactNavigation)); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for showline up command</para>
        /// </Summary>
        public RelayCommand ShowLineUpCommand
        {
            get { return _showLineUpCommand ?? (_showLineUpCommand = new RelayCommand(ShowLineUp)); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for get vessl details command</para>
        /// </Summary>
        public RelayCommand GetVesselDetailsCommand
        {
            get { return _getVesselDetailsCommand ?? (_getVesselDetailsCommand = new RelayCommand(GetVesselDetailsByPoolId)); }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for NavigateToCrewSearch command </para>
        /// </Summary>
        public RelayCommand<string> NavigateToCrewSearchCommand
        {
            get
            {
                return _navigateToCrewSearchCommand ?? (_navigateToCrewSearchCommand = new RelayCommand<string>(NavigateToCrewSearch));
            }
        }

        /// <Summary>
        ///   <para>Gets the  RelayCommand  for showonshore summary  command</para>
        /// </Summary>
        public RelayCommand ShowOnshoreSummaryCommand
        {
            get
            {
                return _showOnshoreSummaryCommand ?? (_showOnshoreSummaryCommand = new RelayCommand(ShowOnshoreSummary, CanShowOnshoreSummary));
            }
        }

        #endregion

        #region Constructor(s)

        /// <Summary>
        ///   <para>Initializes a new instance for the design data.</para>
        /// </Summary>
        public MobilisationOverviewViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <Summary>
        ///   <para>Initializes a new instance of the mobilisation overview viewmodel class.</para>
        /// </Summary>
        public MobilisationOverviewViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            //Register for CrewApprovedAndAcceptance.
            Messenger.Default.Register<SelectionMessage<MobilisationTabRefreshParameter>>(this, NavigateToCrewApprovedAcceptanceView);

            //Register for mobilisation crew awaiting acceptance
            Messenger.Default.Register<SelectionMessage<MobilisationTabRefreshParameter>>(this, "CrewAwaitingAcceptanceView", NavigateToCrewAwaitingAcceptanceView);

            // Register for released crew details view
            Messenger.Default.Register<SelectionMessage<MobilisationTabRefreshParameter>>(this, "CrewReleasedDetailsView", NavigateToCrewReleasedCrewView);
        }

        #endregion

        #region Methods

        /// <summary>
        /// <para>
        /// Refresh the page
        /// </para>
        /// </summary>
        public async Task Refresh(object parameter)
        {
            // Get the mobilisation cell list
            await GetMobilisationCellList();
        }

        /// <summary>
        /// <para>
        /// get reference to child items
        /// </para>
        /// </summary>
        /// <returns></returns>
        protected TabCollectionViewModel GetChildItems()
        {
            // The three tab view models are also kept in fields so that the messenger handlers can
            // set their Parameter and select them directly.
            _mobilisationOverviewCrewAwaitingAcceptanceTabViewModel = new MobilisationOverviewCrewAwaitingAcceptanceTabViewModel(NavigationContext);
            _crewApprovedAcceptanceTab = new CrewApprovedAcceptanceViewModel(NavigationContext);
            _crewReleasedDetailsViewModel = new CrewReleasedDetailsViewModel(NavigationContext);

            // The order of this list is the order in which the tabs are shown. The overview tab
            // comes first and is the one selected on creation.
            var tabCollection = new List<TabItemViewModel>
                                {
                                    new MobilisationOverviewTabViewModel(NavigationContext),
                                    _mobilisationOverviewCrewAwaitingAcceptanceTabViewModel,
                                    _crewApprovedAcceptanceTab,
                                    new CrewOffSignersViewModel(NavigationContext),
                                    _crewReleasedDetailsViewModel,
                                    new CrewAvailabilityViewModel(NavigationContext),
                                    new MobilisationOverviewAssignContractTabViewModel(NavigationContext)
                                };
            // The list is built from literals above, so it is never empty and the first tab is
            // always selected.
            if (tabCollection.Any())
            {
                tabCollection.FirstOrDefault().IsSelected = true;
            }

            return new TabCollectionViewModel(NavigationContext, tabCollection.ToArray());
        }

        /// <summary>
        /// <para>CanExecute method of ShowOnshoreSummaryCommand</para>
        /// </summary>
        /// <returns>status</returns>
        private bool CanShowOnshoreSummary()
        {
            // The command is enabled only when a summary is loaded and its onshore count is not
            // zero. It is re-evaluated after each cell summary load.
            return MobilisationSummary != null && MobilisationSummary.CrewOnShoreCount != 0;
        }

        private void ShowOnshoreSummary()
        {
            if (SelectedMobilisationCell == null)
            {
                return;
            }

            // The task is not awaited, so exceptions from the onshore summary load are not
            // observed here.
            var task = GetCrewOnshoreSummary();
        }

        /// <summary>
        /// <para>GetCrewOnshoreSummary Task</para>
        /// </summary>
        /// <returns>tasks</returns>
        private async Task GetCrewOnshoreSummary()
        {
            // It stays null if the request is cancelled, and then both lists are left empty.
            List<MOOnshoreTypeSummary> mobilisationOnshoreTypeSummary = null;
            // Both collections are replaced before the request starts. The view shows empty lists
            // while the load runs, and results from an earlier call never reach the new
            // collections.
            MOOnshoreTypeActiveSummary = new SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel>();
            MOOnshoreTypeInactiveSummary = new SpecialisedObservableCollection<MOOnshoreTypeSummaryViewModel>();

            //// Add IsBusy so that user can’t click on additional context menu item “Onshore Summary” until the request is complete.
            MOOnshoreTypeActiveSummary.AddIsBusy();

            // The token is taken after the busy flag is added. Cancelling it ends the wait quietly
            // through the empty catch below.
            var cancelToken = GetCurrentCancellationToken();
            try
            {
                // SelectedMobilisationCell must not be null here. The command's CanExecute only
                // requires a summary with a non-zero onshore count, and the previous summary stays
                // in place after the selection becomes null.
                mobilisationOnshoreTypeSummary = await VMService.DataService.CrewingDataserviceAPI.GetMOOnshoreTypeSummary(SelectedMobilisationCell.Identifier, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // Busy is removed outside any finally block, so an exception other than cancellation
            // leaves the active list marked busy.
            MOOnshoreTypeActiveSummary.RemoveIsBusy();

            if (MOOnshoreTypeActiveSummary != null)
            {
                MOOnshoreTypeActiveSummary.Clear();
            }

            if (MOOnshoreTypeInactiveSummary != null)
            {
                MOOnshoreTypeInactiveSummary.Clear();
            }

            if (mobilisationOnshoreTypeSummary != null && mobilisationOnshoreTypeSummary.Any())
            {
                // Rows are split by IsCrewActive, so every row lands in exactly one of the two
                // lists. For example, 5 rows with 3 active give 3 active and 2 inactive entries.
                MOOnshoreTypeActiveSummary.AddRange(mobilisationOnshoreTypeSummary.Where(x => x.IsCrewActive).Select(x => new MOOnshoreTypeSummaryViewModel(x, NavigationContext)).ToList());
                MOOnshoreTypeInactiveSummary.AddRange(mobilisationOnshoreTypeSummary.Where(x => !x.IsCrewActive).Select(x => new MOOnshoreTypeSummaryViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// <para>NavigateToCrewSearch method</para>
        /// </summary>
        /// <param name="crewStatus">status of crew search(ON/Off/Leave) to be navigated</param>
        private void NavigateToCrewSearch(string crewStatus)
        {
            if (SelectedMobilisationCell != null)
            {
                var isAllCrewSelected = true;
                // Searching for on-board crew always passes the all-crew flag as false.
                if (crewStatus == CrewStatus.Onboard.GetKeyValue())
                {
                    isAllCrewSelected = false;
                }
                else if (crewStatus != null)
                {
                    // For any other status, the all-crew flag becomes false only when the status
                    // matches a service status in the active onshore list. Statuses that appear
                    // only in the inactive list, or before the onshore summary was loaded, keep it
                    // true.
                    if (MOOnshoreTypeActiveSummary != null && MOOnshoreTypeActiveSummary.Where(x => x.ServiceStatusId == crewStatus).Any())
                    {
                        isAllCrewSelected = false;
                    }
                }

                // A null status is passed through with the all-crew flag set to true.
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSearch(SelectedMobilisationCell.Identifier, crewStatus, isAllCrewSelected);
            }
        }

        /// <summary>
        /// <para>Navigate to Crew Pool's Vessel details dialog</para>
        /// </summary>
        private void GetVesselDetailsByPoolId()
        {
            if (SelectedMobilisationCell != null)
            {
                VMService.ModuleNavigationService.MobilisationOverview.MobilisationOverviewNavigateCrewPoolVesselDetailsDialogView(NavigationContext, SelectedMobilisationCell.Identifier);
            }
        }

        /// <summary>
        /// <para>Navigate to Crew Schedul Activity view</para>
        /// </summary>
        private void CrewScheduleContactNavigation()
        {
            if (SelectedMobilisationCell == null)
            {
                return;
            }

            var parameters = new Dictionary<string, object>
                                 {
                                    { "ContactStatus", Common.Module.ViewModel.Data.Enumerations.MobilisationOverview.ScheduledContact },
                                    { "MobilisationCell", SelectedMobilisationCell.Identifier },
                                    { "IsNavigationFromMobilisation", true }
                                };
            VMService.ModuleNavigationService.MobilisationOverview.MobilisationOverviewNavigationCrewScheduleActivityView(parameters);
        }

        /// <summary>
        ///  <para>NavigateTo of ReleasedCrewView.</para>
        /// </summary>
        private void NavigateToReleasedCrewView()
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                VMService.ModuleNavigationService.MobilisationOverview.MobilisationOverviewNavigateReleasedCrewView(new MobilisationTabRefreshParameter { MobilisationCell = SelectedMobilisationCell });
            }
        }

        /// <summary>
        /// <para>Navigation to CrewApprovedAcceptanceView</para>
        /// </summary>
        /// <param name="selectionMessage">contains navigation parameters</param>
        private void NavigateToCrewApprovedAcceptanceView(SelectionMessage<MobilisationTabRefreshParameter> selectionMessage)
        {
            // Check whether infomation is valid.
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier) && selectionMessage != null
                && NavigationContext != null && selectionMessage.ContextId == NavigationContext.ID)
            {
                // The parameter is set before IsSelected, so the tab already has the incoming
                // parameter when it becomes selected. The message is acted on only when its
                // ContextId matches this screen's navigation context.
                _crewApprovedAcceptanceTab.Parameter = selectionMessage.SelectedItem;
                _crewApprovedAcceptanceTab.IsSelected = true;
            }
        }

        /// <summary>
        /// <para>Navigation to CrewAwaitingAcceptanceView</para>
        /// </summary>
        /// <param name="selectionMessage">contains navigation parameters</param>
        private void NavigateToCrewAwaitingAcceptanceView(SelectionMessage<MobilisationTabRefreshParameter> selectionMessage)
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                // This handler does not check the message for null or compare its context id, so a
                // message from any context moves this screen to the awaiting tab.
                _mobilisationOverviewCrewAwaitingAcceptanceTabViewModel.Parameter = selectionMessage.SelectedItem;
                _mobilisationOverviewCrewAwaitingAcceptanceTabViewModel.IsSelected = true;
            }
        }

        /// <summary>
        /// <para>Navigation to CrewReleasedDetailsView</para>
        /// </summary>
        /// <param name="selectionMessage">contains navigation parameters</param>
        private void NavigateToCrewReleasedCrewView(SelectionMessage<MobilisationTabRefreshParameter> selectionMessage)
        {
            if (selectionMessage != null && SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                // The parameter is assigned before the tab is selected, so the tab sees the new
                // value when it becomes active. The message is not filtered by context id.
                _crewReleasedDetailsViewModel.Parameter = selectionMessage.SelectedItem;
                _crewReleasedDetailsViewModel.IsSelected = true;
            }
        }

        /// <summary>
        /// <para>Navigation to ShowLineUp</para>
        /// </summary>
        private void ShowLineUp()
        {
            // Without a selection, the lineup opens with the first cell in the list. It opens with
            // no cell when the list is null or empty.
            var lineupDetail = new CrewLineupLightViewModel(NavigationContext, false) { MobilisationCell = SelectedMobilisationCell ?? (this.MobilisationCellList != null && this.MobilisationCellList.Any() ? this.MobilisationCellList.FirstOrDefault() : null) };
            var parameter = new Dictionary<string, object> { { "LineupDetail", lineupDetail } };
            VMService.ModuleNavigationService.Crew.CrewingNavigateLineUpStartView(parameter);
        }

        /// <summary>
        ///<para>Method to hold Menuitem Actions</para>
        /// </summary>
        /// <returns>Menuitem Actions</returns>
        private MenuItem GetActions()
        {
            var action = new MenuItem();
            // Both menu entries reuse the lazily created commands, so they share the command
            // instances with any direct bindings.
            action.Items.Add(new MenuItem("Schedule Contact", "Schedule Contact", "AllPendingReviewsGeometry", CrewScheduleContactCommand) { DisplaySize = DisplaySize.MediumAndSmall });
            action.Items.Add(new MenuItem("Lineup", "Lineup", "CrewLineupGeometry", ShowLineUpCommand) { DisplaySize = DisplaySize.MediumAndSmall });

            return action;
        }

        /// <summary>
        /// <para>
        /// refresh the page
        /// </para>
        /// </summary>
        private async void RefreshPage()
        {
            // The returned task is not awaited, so the command returns before the cell list has
            // been reloaded.
            var task = Refresh(this);
        }

        /// <summary>
        /// <para>
        /// Get cell selector list
        /// </para>
        /// </summary>
        /// <returns></returns>
        private async Task GetMobilisationCellList()
        {
            var token = GetCurrentCancellationToken();
            List<CrewPoolDetailsAPI> result = null;
            AddIsBusy();

            try
            {
                // Only Cell pools are requested, and the request sets global cell access to true.
                result = await VMService.DataService.SSCrewingAPI.GetCellMaintainerDetailsByType(
                    new CellMaintainerTypesRequest
                    {
                        RequestedPoolTypes = new List<CrewPoolType> { CrewPoolType.Cell },
                        InActiveCrewPoolId = null,
                        IsUserHasGlobalCellAccess = true
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is removed in finally so the indicator is cleared even when the request is
                // cancelled or throws.
                RemoveIsBusy();
            }

            // Remove if crew pools already exists
            if (this.MobilisationCellList != null && this.MobilisationCellList.Any())
            {
                // The old list is cleared in place before it is replaced. Anything still holding
                // the old reference sees it empty.
                this.MobilisationCellList.Clear();
            }

            // When the call is cancelled or returns nothing, the list stays cleared and the
            // selection is left unchanged.
            if (result != null && result.Any())
            {
                MobilisationCellList = new List<Lookup>();
                // Rows with a null pool id or a null description are dropped. The list can
                // therefore be empty even though the service returned rows.
                MobilisationCellList.AddRange(result.Where(x => x.CrewPoolId != null && x.CrewPoolDescription != null).Select(x => new Lookup { Identifier = x.CrewPoolId, Description = x.CrewPoolDescription }).ToList());

                if (_currentMobilisationCell != null)
                {
                    // When the remembered cell is missing from the reloaded list, FirstOrDefault
                    // gives null. The selection then becomes null and the previous summary stays
                    // on screen.
                    SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier == _currentMobilisationCell.Identifier).FirstOrDefault();
                }
                else
                {
                    // Among rows flagged as default, the most recently updated one wins. For
                    // example, with two default rows updated on the 3rd and the 9th, the row from
                    // the 9th is selected.
                    var defaultMobCell = result.OrderByDescending(x => x.UpdatedOn).Where(x => x.IsDefaultCell).FirstOrDefault();
                    if (defaultMobCell != null)
                    {
                        SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier == defaultMobCell.CrewPoolId).FirstOrDefault();
                    }
                    else
                    {
                        // If no row is flagged as default, the first cell in the filtered list is
                        // selected. That is null when every row lacked an id or a description.
                        SelectedMobilisationCell = MobilisationCellList.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// Get Mobilisation cell summary
        /// </para>
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns></returns>
        private async Task GetMobilisationCellSummary(CancellationToken token)
        {
            // An identifier that is blank or only whitespace skips the load, but the command state
            // below is still refreshed.
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                MOPlanningSummary mobilisationSummary = null;

                AddIsBusy();
                try
                {
                    mobilisationSummary = await VMService.DataService.CrewingDataserviceAPI.GetMobilisationSummaryByCplId(SelectedMobilisationCell.Identifier, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result, such as after cancellation, keeps the previously shown summary
                // instead of clearing it.
                if (mobilisationSummary != null)
                {
                    MobilisationSummary = new MOPlanningSummaryViewModel(mobilisationSummary, NavigationContext, false);
                }
            }

            // CanExecute is raised even when no summary was loaded. A cancelled or empty load
            // keeps the previous summary, so the enabled state follows that older value.
            if (ShowOnshoreSummaryCommand != null)
            {
                ShowOnshoreSummaryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// <para>
        /// Clean up
        /// </para>
        /// </summary>
        public override void Cleanup()
        {
            //Unregister for CrewApprovedAndAcceptance.
            Messenger.Default.Unregister<SelectionMessage<MobilisationTabRefreshParameter>>(this, NavigateToCrewApprovedAcceptanceView);

            //Unregister for mobilisation crew awaiting acceptance
            Messenger.Default.Unregister<SelectionMessage<MobilisationTabRefreshParameter>>(this, NavigateToCrewAwaitingAcceptanceView);

            // Unregister for released crew details view
            Messenger.Default.Unregister<SelectionMessage<MobilisationTabRefreshParameter>>(this, "CrewReleasedDetailsView", NavigateToCrewReleasedCrewView);

            if (MobilisationCellList != null)
            {
                MobilisationCellList.Clear();
                MobilisationCellList = null;
            }

            if (MobilisationSummary != null)
            {
                MobilisationSummary.Cleanup();
                MobilisationSummary = null;
            }

            if (SelectedMobilisationCell != null)
            {
                // Setting the property runs its setter, so tabs that still exist are refreshed
                // with a null cell before they are cleaned up further down.
                SelectedMobilisationCell = null;
            }

            if (MOOnshoreTypeActiveSummary != null)
            {
                MOOnshoreTypeActiveSummary.Cleanup();
                MOOnshoreTypeActiveSummary = null;
            }

            if (MOOnshoreTypeInactiveSummary != null)
            {
                MOOnshoreTypeInactiveSummary.Cleanup();
                MOOnshoreTypeInactiveSummary = null;
            }

            if (Actions != null)
            {
                Actions.Cleanup();
            }

            _showLineUpCommand = null;
            _releasedCrewCommand = null;
            // The remembered cell is cleared so that a later reload falls back to default-cell
            // selection.
            _currentMobilisationCell = null;
            _refreshCommand = null;
            _navigateToCrewSearchCommand = null;
            _showOnshoreSummaryCommand = null;
            _getVesselDetailsCommand = null;

            _crewApprovedAcceptanceTab = null;
            _crewReleasedDetailsViewModel = null;

            // Tabs are cleaned up last, after the selection reset above has already refreshed them
            // with a null cell.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
