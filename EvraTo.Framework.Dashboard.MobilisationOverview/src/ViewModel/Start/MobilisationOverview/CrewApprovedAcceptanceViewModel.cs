/*
 * Runs one dashboard tab that lists crew in the approved-acceptance stage for a selected
 * mobilisation cell, and lets the user export the rows, add crew to a working list, open
 * checklist, travel and memo views, and mark a reliever Ready. Refresh copies the navigation
 * filters, applies a one-shot grid filter and starts Search. Search loads the rows from the
 * crewing service and then adds flight booking details to them by TriId. Marking Ready runs a
 * chain of service checks and confirm dialogs. The dialog callbacks all write to the shared
 * _serviceDetailsToSave before it is saved and the list is reloaded. Most service calls use the
 * tab's current cancellation token, so replacing that token in one flow can cancel another flow's
 * pending request, and every AddIsBusy is matched by a RemoveIsBusy in a finally block.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewFly2c;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;

#endregion

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// Initialise, Refresh and Cleanup override the base tab hooks and bracket the tab's life.
    /// Between Refresh calls the user drives the commands below. The mark-ready flow keeps its
    /// progress in private fields because it crosses several dialog callbacks that receive no state
    /// of their own.
    /// </summary>
    public class CrewApprovedAcceptanceViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region Fields

        /// <summary>
        /// Last non-null parameter given to Refresh. It supplies IsIncludeApprovedAwaiting and a
        /// one-shot ChecklistStatus. ApplyGridViewFilter reads that status and then nulls it, so
        /// the same status is not applied again on later refreshes.
        /// </summary>
        private MobilisationTabRefreshParameter _navParameter;
        /// <summary>
        /// True only from the start of AddCrewToWorkingListAsync to its final reset.
        /// CanAddToWorkingList returns false for that whole span, so the add command cannot send a
        /// second request for the same selection while one is pending.
        /// </summary>
        private bool _isCrewAdding = false;
        /// <summary>
        /// Allowed overlap in days for assignments on the same berth, used by both overlap filters
        /// in UpdateCrewServiceRecordAsync. It starts at 0 and changes only when
        /// InitialiseGlobalSettings gets settings back, so a failed load keeps the last value.
        /// </summary>
        private int _crewOverlapGracePeriod;
        /// <summary>
        /// Save payload of the mark-ready flow. ConfirmCancellationOfRecordsAfterApproval creates
        /// it. Later dialog callbacks add the records to cancel, the requirement notes and the rank
        /// update flag, and SaveCrewServiceDetail sends it. A new mark-ready run replaces the
        /// instance that the previous run's callbacks write to.
        /// </summary>
        private CrewListDetail _serviceDetailsToSave;
        /// <summary>
        /// First reliever row found by GetCrewPoolDetailsAndProcess. AddCancellationNotes and
        /// UpdateCrewMobilisationCell get no reliever argument from their dialogs, so they read it
        /// from here.
        /// </summary>
        CrewPoolPlanningResult _selectedApprovedAcceptanceCrewPoolDetails;
        /// <summary>
        /// Booking results for the current rows' TriIds. FetchCrewFlightBookingDetailsAsync writes
        /// it and InitTravelDetailsForFly2cRecordsAsync reads it right after. It is nulled before
        /// each fetch, so a cancelled or failed call leaves nothing from an earlier search to match
        /// against.
        /// </summary>
        private List<CrewFlightBookingDetails> _crewFlightBookingDetails = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Only forwards the navigation context, the tab header text and a flag to the base. The
        /// collections, working list and grid provider stay null until Initialise runs, so nothing
        /// in the constructor may touch them.
        /// </summary>
        public CrewApprovedAcceptanceViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) :
            base(navigationContext, "APPROVED ACCEPTANCE", false)
        {

        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The cell whose crew are listed. Its Identifier becomes the CrewPoolId of the fetch
        /// request, and every loaded row is given a reference to it.
        /// </summary>
        private Lookup _selectedMobilisationCell;
        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            set
            {
                Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value);
                // The search button depends on this value, so CanSearch and CanAddToWorkingList
                // are re-queried. Set raises PropertyChanged only when the value changes, but this
                // call runs on every assignment.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Joining window in days, sent as JoiningInNextDays. It becomes null when global settings
        /// are not loaded, because Refresh and Clear read them through a null-conditional access.
        /// </summary>
        private int? _nextDays;
        public int? NextDays
        {
            get { return _nextDays; }
            set
            {
                Set(() => NextDays, ref _nextDays, value);
            }
        }

        /// <summary>
        /// When true, the fetch sends the logged-in user's id as RespForMobUsrId, so the request is
        /// limited to that user. When false, the id is null and the whole cell is requested.
        /// </summary>
        private bool _isResponsibleForMobilisation = true;
        public bool IsResponsibleForMobilisation
        {
            get { return _isResponsibleForMobilisation; }
            set
            {
                Set(() => IsResponsibleForMobilisation, ref _isResponsibleForMobilisation, value);
            }
        }

        /// <summary>
        /// Sent unchanged in the fetch request. Refresh overwrites it from each non-null parameter,
        /// so a parameter built without the flag turns it off.
        /// </summary>
        private bool _isIncludeApprovedAwaiting;
        public bool IsIncludeApprovedAwaiting
        {
            get { return _isIncludeApprovedAwaiting; }
            set
            {
                Set(() => IsIncludeApprovedAwaiting, ref _isIncludeApprovedAwaiting, value);
            }
        }

        /// <summary>
        /// Rows of the grid. Initialise creates the collection once, with a selection hook.
        /// FetchPlanningDetailsAsync clears and refills that same instance instead of replacing it,
        /// and Cleanup calls its Cleanup and then nulls it.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningDetailsViewModel> _crewApprovedAcceptanceDetailsList;
        public SpecialisedObservableCollection<CrewPlanningDetailsViewModel> CrewApprovedAcceptanceDetailsList
        {
            get { return _crewApprovedAcceptanceDetailsList; }
            set
            {
                Set(() => CrewApprovedAcceptanceDetailsList, ref _crewApprovedAcceptanceDetailsList, value);
            }
        }

        /// <summary>
        /// False during every load and after an empty result. True only once at least one row has
        /// been added.
        /// </summary>
        private bool _isAllDataLoaded;
        public bool IsAllDataLoaded
        {
            get { return _isAllDataLoaded; }
            set { Set(() => IsAllDataLoaded, ref _isAllDataLoaded, value); }
        }

        /// <summary>
        /// Working-list state shared with the view. AddCrewToWorkingListAsync toggles its button
        /// flag, sets its selected type and refreshes its counts after a successful add.
        /// </summary>
        private WorkingListsViewModel _workingList;
        public WorkingListsViewModel WorkingList
        {
            get { return _workingList; }
            set { Set(() => WorkingList, ref _workingList, value); }
        }
        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get
            {
                // Built lazily on the first read. The permission is checked only at that point, so
                // the menu keeps that answer for the life of this instance.
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }

        /// <summary>
        /// Handle to the grid control. ApplyGridViewFilter needs its Instance, which may not exist
        /// yet during the first Refresh.
        /// </summary>
        private IControlInstanceProvider _crewApprovedAcceptanceGridView;
        public IControlInstanceProvider CrewApprovedAcceptanceGridView
        {
            get
            { return _crewApprovedAcceptanceGridView; }
            set
            {
                Set(() => CrewApprovedAcceptanceGridView, ref _crewApprovedAcceptanceGridView, value);
            }
        }

        /// <summary>
        /// Memos of the row last opened with ShowCRMemosCommand. GetCRMemosDetails replaces the
        /// whole list; it never edits it in place.
        /// </summary>
        private List<CrewCRMemoDetailsViewModel> _crewCRMemoDetailsList;
        public List<CrewCRMemoDetailsViewModel> CrewCRMemoDetailsList
        {
            get { return _crewCRMemoDetailsList; }
            set
            {
                Set(() => CrewCRMemoDetailsList, ref _crewCRMemoDetailsList, value);
            }
        }

        /// <summary>
        /// Busy flag for the memo panel only. It is separate from AddIsBusy, so loading memos does
        /// not put the rest of the tab into its busy state.
        /// </summary>
        private bool _isCrewCRMemosDetailsBusy;
        public bool IsCrewCRMemosDetailsBusy
        {
            get { return _isCrewCRMemosDetailsBusy; }
            set
            {
                Set(() => IsCrewCRMemosDetailsBusy, ref _isCrewCRMemosDetailsBusy, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Each command is created on first read. Cleanup nulls the backing fields, so a
                // later read builds a fresh command instead of reusing the old one.
                return _exportCommand ?? (_exportCommand = new RelayCommand(() => ExportExcel()));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(() => RefreshPage()));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearch only gates the button. Refresh calls Execute directly, so Search runs
                // there even when no cell is selected.
                return _searchCommand ?? (_searchCommand = new RelayCommand(() => Search(), () => CanSearch()));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(() => Clear()));
            }
        }

        private RelayCommand _addToStandardWorkingListCommand;
        public RelayCommand AddToStandardWorkingListCommand
        {
            get
            {
                // Execute goes through AddToStandardWorkingList, which checks CanAddToWorkingList
                // again, because Execute itself does not consult the guard.
                return _addToStandardWorkingListCommand ?? (_addToStandardWorkingListCommand = new RelayCommand(() => AddToStandardWorkingList(),
                                                                     () => CanAddToWorkingList()));
            }
        }

        private RelayCommand<CrewPlanningDetailsViewModel> _navigateToChecklistDetailsCommand;
        public RelayCommand<CrewPlanningDetailsViewModel> NavigateToChecklistDetailsCommand
        {
            get
            {
                // The guard always allows. NavigateToChecklistDetails does nothing when the row is
                // null.
                return _navigateToChecklistDetailsCommand ?? (_navigateToChecklistDetailsCommand = new RelayCommand<CrewPlanningDetailsViewModel>(param => NavigateToChecklistDetails(param),
                                                                                            param => CanNavigateToChecklistDetails(param)));
            }
        }
        private RelayCommand<CrewPlanningDetailsViewModel> _navigateToTravelDetailsCommand;
        public RelayCommand<CrewPlanningDetailsViewModel> NavigateToTravelDetailsCommand
        {
            get
            {
                // Null rows and rows without a line-up are filtered inside
                // NavigateToTravelDetails, not by the guard.
                return _navigateToTravelDetailsCommand ?? (_navigateToTravelDetailsCommand = new RelayCommand<CrewPlanningDetailsViewModel>(param => NavigateToTravelDetails(param),
                                                                                            param => CanNavigateToTravelDetails(param)));
            }
        }

        private RelayCommand _markAsReadyStatusCommand;
        public RelayCommand MarkAsReadyStatusCommand
        {
            get
            {
                // Its enabled state depends on the current selection. It is re-queried only from
                // OnSelectedItemsChanged.
                return _markAsReadyStatusCommand ?? (_markAsReadyStatusCommand = new RelayCommand(() => MarkAsReadyStatus(),
                                            () => CanMarkAsReadyStatus()));
            }
        }

        private RelayCommand<CrewPlanningDetailsViewModel> _showCRMemosCommand;
        public RelayCommand<CrewPlanningDetailsViewModel> ShowCRMemosCommand
        {
            get
            {
                // The parameter is the clicked row. GetCRMemosDetails also makes that row the
                // selected one.
                return _showCRMemosCommand ?? (_showCRMemosCommand = new RelayCommand<CrewPlanningDetailsViewModel>(param => GetCRMemosDetails(param),
                                                                                param => CanGetCRMemosDetails(param)));
            }
        }

        private RelayCommand<CrewCRMemoDetailsViewModel> _openAddEditCRCommand;
        public RelayCommand<CrewCRMemoDetailsViewModel> OpenAddEditCRCommand
        {
            get
            {
                // The parameter is a memo row. NavigateToAddEditCR does the permission check, so
                // the command itself is always enabled.
                return _openAddEditCRCommand ?? (_openAddEditCRCommand = new RelayCommand<CrewCRMemoDetailsViewModel>(param => NavigateToAddEditCR(param),
                                                                                param => CanNavigateToAddEditCR(param)));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the three objects the rest of the class expects to exist. The selection hook is
        /// set in the initializer, so command states follow the selection from the first selected
        /// row onward.
        /// </summary>
        public override void Initialise()
        {
            WorkingList = new WorkingListsViewModel(NavigationContext);

            CrewApprovedAcceptanceDetailsList = new SpecialisedObservableCollection<CrewPlanningDetailsViewModel>(NavigationContext) { OnSelectedItemsChanged = OnSelectedItemsChanged };

            CrewApprovedAcceptanceGridView = ControlInstanceProvider.GetNewProvider();
        }

        /// <summary>
        /// Steps in order: take the cell, reset NextDays to the global default, cancel any running
        /// fetch, copy the parameter's filters, apply the checklist filter, start the search, then
        /// call the base.
        /// </summary>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null && parameter.MobilisationCell != null)
            {
                SelectedMobilisationCell = parameter.MobilisationCell;
            }

            // NextDays is overwritten on every refresh, so a value typed by the user lasts only
            // until the next refresh or Clear.
            NextDays = VMService.ModuleService.GlobalSettings?.MobOverviewCrewJoiningInNextXDays;

            // The previous fetch token is released so an earlier in-flight search gets cancelled.
            // The new source created here is not passed on; FetchPlanningDetailsAsync creates its
            // own.
            ReleaseCurrentCancelationToken();

            var tokenSource = CreateCurrentCancelationToken();

            // A null parameter keeps the previous cell and filters and just reloads. Example:
            // RefreshPage builds a parameter with only the cell set, so IsIncludeApprovedAwaiting
            // becomes false and the responsible filter is switched off.
            if (parameter != null)
            {
                _navParameter = parameter;

                // Navigating in with a parameter turns off the "responsible for mobilisation"
                // filter, so the whole cell is shown. Clear turns it back on.
                IsResponsibleForMobilisation = false;

                IsIncludeApprovedAwaiting = (_navParameter != null && _navParameter.IsIncludeApprovedAwaiting);
            }

            // The filter must run before the search so the one-shot checklist status filter is
            // applied to the grid before new rows arrive.
            ApplyGridViewFilter();

            // Search is async void, so Execute returns at its first await. base.Refresh then runs
            // while the rows are still loading.
            SearchCommand.Execute(null);

            base.Refresh(parameter);
        }

        /// <summary>
        /// Reads the backing fields, not the properties, so commands that have not been created yet
        /// are not built just to be notified.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();

            if (_addToStandardWorkingListCommand != null)
                _addToStandardWorkingListCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The security key is looked up by module name and key. Without the permission the list
        /// stays empty and the context menu shows no items.
        /// </summary>
        protected List<MenuItem> InitialiseContextMenu()
        {
            var menuItems = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "EE4F0D6F-E706-4117-B819-0B27F5D98223").Permission)
            {
                menuItems.Add(new MenuItem { Label = "Add To WL", Command = AddToStandardWorkingListCommand, Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("PlusGeometry") });
            }

            return menuItems;
        }

        /// <summary>
        /// Hooked up in Initialise. MarkAsReadyStatusCommand is re-queried only here, so its
        /// enabled state follows selection changes but not cell changes.
        /// </summary>
        private void OnSelectedItemsChanged()
        {
            if (_markAsReadyStatusCommand != null)
                _markAsReadyStatusCommand.RaiseCanExecuteChanged();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Applies grid view distinct filter based on the navigation parameter.
        /// </summary>
        private void ApplyGridViewFilter()
        {
            // Example: Filtering grid view based on the 'ChecklistStatus' navigation parameter.
            if (_navParameter != null && _navParameter.ChecklistStatus != null)
            {
                string chkStatus = _navParameter.ChecklistStatus;

                // An empty status is mapped to null so the distinct filter matches blank cells.
                // The parameter is then nulled so the filter applies once and not on every later
                // refresh.
                if (chkStatus == string.Empty)
                {
                    chkStatus = null;
                }
                _navParameter.ChecklistStatus = null;

                // Check if the grid view instance exists.
                if (CrewApprovedAcceptanceGridView != null && CrewApprovedAcceptanceGridView.Instance != null)
                {
                    // The filter is given a one-value list, and the column is found by its name
                    // string. When the grid has no instance yet, the status has already been
                    // cleared above, so no filter is applied for this navigation.
                    CrewApprovedAcceptanceGridView.AsGridView().ApplyDistinctFilter("GridViewDataColumnCrewChecklistStatus", new List<string> { chkStatus });
                }
            }
        }

        /// <summary>
        /// Clears the list, shows the busy indicator and sends the cell and filters. On a non-empty
        /// result it wraps each row in a view model, gives it the cell and subscribes to its notes
        /// event. A cancelled call leaves the list empty and shows no message.
        /// </summary>
        private async Task FetchPlanningDetailsAsync(MOPlanningTypes planningTypes)
        {
            var crewApprovedAcceptanceTempList = new List<CrewPlanningDetails>();

            if (CrewApprovedAcceptanceDetailsList != null)
            {
                // Rows are reset before the await, so the grid is empty while loading and stays
                // empty if the request is cancelled or returns nothing.
                CrewApprovedAcceptanceDetailsList.Reset();
            }

            IsAllDataLoaded = false;

            // Busy covers only the service call. The row wrapping and subscription below run after
            // it has been removed.
            AddIsBusy();

            // Cancels the token an earlier fetch may still be waiting on. That fetch then ends in
            // the cancellation catch, keeps its empty list and adds nothing.
            ReleaseCurrentCancelationToken();
            try
            {
                // SelectedMobilisationCell is dereferenced without a null check. Callers reach
                // here through SearchCommand, whose CanSearch requires it, but Execute does not
                // consult CanExecute.
                crewApprovedAcceptanceTempList = await VMService.DataService.CrewingDataserviceAPI.GetMOPlanningDetailByPoolId(
                    new CrewMOPlanningDetailRequest
                    {
                        CrewPoolId = SelectedMobilisationCell.Identifier,
                        RequestType = planningTypes,
						RespForMobUsrId = IsResponsibleForMobilisation ? VMService.SecurityService.UserLoginLogDetail.UserId : null,
						JoiningInNextDays = NextDays,
                        IsIncludeApprovedAwaiting = IsIncludeApprovedAwaiting
                    }, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The temporary list starts empty, so a cancelled call adds no rows. A null returned
            // by the service is skipped as well.
            if (crewApprovedAcceptanceTempList != null && crewApprovedAcceptanceTempList.Any() && CrewApprovedAcceptanceDetailsList != null)
            {
                // All rows are added in one batch, in the order the service returned them.
                CrewApprovedAcceptanceDetailsList.AddRange((crewApprovedAcceptanceTempList.Select(x => new CrewPlanningDetailsViewModel(x, NavigationContext))).ToList());

                // Every row in the list gets the cell, not just the new ones. After Reset these
                // are the same rows.
                CrewApprovedAcceptanceDetailsList.ToList().ForEach(x => x.SelectedMobilisationCell = SelectedMobilisationCell);

                // IsAllDataLoaded is set to true only when at least one row came back. An empty
                // result leaves it false.
                IsAllDataLoaded = true;

                foreach (CrewPlanningDetailsViewModel viewModel in CrewApprovedAcceptanceDetailsList)
                {
                    // Handlers attach to freshly created row view models on each load, so each
                    // subscription lives only as long as its row.
                    viewModel.OnSaveMobilisationNotesRequested += this.SaveMobilisationNotes;
                }

            }
        }

        /// <summary>
        /// Refresh page.
        /// </summary>
        private void RefreshPage()
        {
            // Does nothing without a selected cell. Otherwise it reloads through Refresh, so the
            // same filter reset and token handling apply as on navigation.
            if (SelectedMobilisationCell != null)
            {
                MobilisationTabRefreshParameter param = new MobilisationTabRefreshParameter();
                param.MobilisationCell = SelectedMobilisationCell;
                Refresh(param);
            }
        }

        /// <summary>
        /// Resets only the joining window and the responsible filter. IsIncludeApprovedAwaiting and
        /// the loaded rows stay as they are, and no search is run.
        /// </summary>
        private void Clear()
        {
            NextDays = VMService.ModuleService.GlobalSettings?.MobOverviewCrewJoiningInNextXDays;

            IsResponsibleForMobilisation = true;
        }

        /// <summary>
        /// Runs as async void, so the command, Refresh and SaveCrewServiceDetail continue as soon
        /// as the fetch begins and cannot wait for it to end.
        /// </summary>
        private async void Search()
        {
            // Travel enrichment needs the loaded rows' TriIds, so it must run after the fetch
            // completes.
            await Task.WhenAll(FetchPlanningDetailsAsync(MOPlanningTypes.CrewApprovedAcceptance));
            await InitTravelDetailsForFly2cRecordsAsync();
        }

        /// <summary>
        /// An identifier made only of whitespace counts as no cell, because that value would be
        /// sent as CrewPoolId.
        /// </summary>
        private bool CanSearch()
        {
            return SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier);
        }

        private bool CanAddToWorkingList()
        {
            // Blocked while an add is in flight, and when any selected row is crew-locked.
            return !_isCrewAdding && CrewApprovedAcceptanceDetailsList != null && CrewApprovedAcceptanceDetailsList.SelectedItems != null && CrewApprovedAcceptanceDetailsList.SelectedItems.Any() &&
                CrewApprovedAcceptanceDetailsList.SelectedItems.All(x => x.IsCrewLock == false);
        }

        /// <summary>
        /// Always uses the Working list type. The returned task is not awaited, so the command
        /// returns at once and the busy indicator shows the progress.
        /// </summary>
        private void AddToStandardWorkingList()
        {
            if (CanAddToWorkingList())
            {
                var selectedType = (CrewWorkingListType?)CrewWorkingListType.Working;

                var task = AddCrewToWorkingListAsync(selectedType);
               
            }
        }

        private void AddToMobilisationWorkingList()
        {
            if (CanAddToWorkingList())
            {
                var selectedType = (CrewWorkingListType?)CrewWorkingListType.Mobilisation;

                var task = AddCrewToWorkingListAsync(selectedType);
            }
        }


        /// <summary>
        /// Snapshots the selection and sends one entry per crew, each with the list type's key
        /// value. On success it sets the type, refreshes the counts, broadcasts a change message
        /// and shows a success alert. A null type does nothing, and a failed add shows no message.
        /// </summary>
        public async Task AddCrewToWorkingListAsync(CrewWorkingListType? selectedType)
        {
            if (selectedType != null)
            {
                // This flag disables the add command for the duration. It is reset at the end even
                // when the add fails; a non-cancellation exception skips the reset.
                _isCrewAdding = true;

                // The working-list button flag stays true for the whole add and is set back to
                // false at the end.
                WorkingList.IsWorkingListButtonEnable = true;

                ReleaseCurrentCancelationToken();

                // A new token also cancels any fetch or save that is still waiting on the previous
                // one.
                var token = CreateCurrentCancelationToken();

                List<SaveCrewWorkingListDetails> crewWList = new List<SaveCrewWorkingListDetails>();

                // Selection is snapshotted, so changes to the selection during the await do not
                // alter the request.
                List<CrewPlanningDetailsViewModel> selectedCrews = CrewApprovedAcceptanceDetailsList.SelectedItems.ToList();

                if (selectedCrews != null)
                {
                    selectedCrews.ForEach(crew =>
                    {
                        // Example: three selected rows with type Working give three entries that
                        // share one WktId, each with its own CrwId.
                        crewWList.Add(new SaveCrewWorkingListDetails
                        {
                            CrwId = crew.CrewId,
                            WktId = selectedType.Value.GetKeyValue()
                        });
                    });
                }

                var isAdded = false;

                AddIsBusy();

                try
                {
                    // Stays false on cancellation, which skips the whole success branch, including
                    // the alert.
                    isAdded = await VMService.DataService.CrewingDataserviceAPI.AddCrewInWorkingList(crewWList, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (isAdded)
                {
                    AddIsBusy();

                    try
                    {
                        // The working-list type must be set before the count refresh so that the
                        // matching list's count is the one updated.
                        WorkingList.SelectedWorkingListTypeId = selectedType.Value.GetKeyValue();
                        // Uses the same token, so a token replaced elsewhere in the meantime
                        // cancels only the count refresh. The add itself has already completed by
                        // then.
                        await WorkingList.UpdateWokringListCountAsync(token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Other views in the same navigation context are notified that working lists
                    // changed. An empty id is used when there is no context.
                    Messenger.Default.Send(new EntityChangedMessage<CrewWorkingList>(null, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty));

                    VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Crew(s) added to the Working List.");
                }

                WorkingList.IsWorkingListButtonEnable = false;

                _isCrewAdding = false;

                // Clearing the flag changes the result of CanAddToWorkingList, so the command is
                // told to re-query it.
                AddToStandardWorkingListCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanNavigateToChecklistDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            return true;
        }

        /// <summary>
        /// Opens the crew summary for the clicked row, passing its names and a tab selector. The
        /// crew id goes in the dictionary and again as a separate argument. A null row does
        /// nothing.
        /// </summary>
        private void NavigateToChecklistDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            if (selectedItem != null && CanNavigateToChecklistDetails(selectedItem))
            {
                Dictionary<string, object> navigationParameters = new Dictionary<string, object> {
                    {"CrewId",selectedItem.CrewId},
                    {"CrewForeName", selectedItem.CrewFirstName},
                    {"CrewLastName", selectedItem.CrewLastName},
                    { "NavigateSelectedTab", "SelectMobilisationTab"}
                };

                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(navigationParameters, selectedItem.CrewId, null, false);
            }
        }

        /// <summary>
        /// Handles a row's notes-save event; FetchPlanningDetailsAsync subscribes it on each row. A
        /// blank service id returns with no message. Because the handler is async void, the row
        /// that raised the event does not wait for the save.
        /// </summary>
        private async void SaveMobilisationNotes(string serviceId, string mobilisationNotes)
        {
            if (!string.IsNullOrWhiteSpace(serviceId))
            {
                AddIsBusy();

                bool result = false;

                try
                {
                    // The current token is reused rather than a new one, so a newer search that
                    // replaces the token can cancel this save. A cancelled save reports failure.
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewServiceNotes(new SaveCrewServiceNotesRequest
                    {
                        ServiceId = serviceId,
                        Notes = mobilisationNotes,
                        NoteType = ServiceNoteType.Mobilisation
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Mobilisation Service Notes saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to Save Mobilisation Service Notes.");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            // Converts points to the pixel units the spreadsheet API expects, at 96 dpi: 8 pt /
            // 0.75 ≈ 10.67 px.
            return point / 0.75;
        }

        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            for (int index = 0; index <= columns; index++)
            {
                worksheet.Rows[0].SetIsBold(true);
                worksheet.Columns[index].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[index].SetIsWrapped(true);
                worksheet.Columns[index].SetFontSize(PointToPixelConverter(8));

                var alignment = RadHorizontalAlignment.Left;
                worksheet.Columns[index].SetHorizontalAlignment(alignment);
                worksheet.Columns[index].SetIsLocked(true);
            }
        }

        /// <summary>
        /// Sets styles for an excel work sheet column
        /// </summary>
        /// <param name="column">Column which is to be styled</param>
        private void SetFormatForColumn(SelectionBase column)
        {
            // "@" is the text format. Date columns override it afterwards in CreateWorkbook, so
            // the order of calls matters.
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            // The locked flag only takes effect on a protected sheet, and this export does not
            // protect it.
            column.SetIsLocked(true);
        }

        /// <summary>
        /// Exports the rows the collection enumerates, in that order.
        /// </summary>
        private void ExportExcel()
        {
            Export(CrewApprovedAcceptanceDetailsList.ToList());
        }
        private void Export(List<CrewPlanningDetailsViewModel> crewApprovedAcceptanceDetails)
        {
            // The provider supplies both the file extension used in the dialog filter and the
            // writer used after the file is created.
            IWorkbookFormatProvider provider = new XlsxFormatProvider();

            var customFilePath = string.Empty;

            // The timestamp has 17 digits, down to milliseconds, so two exports one second apart
            // still get different default names. The null argument formats as empty text in the
            // {0} slot.
            FileDialogParameters fileDialogParameters = new FileDialogParameters(false)
            {
                FileName = "Crew Approved Acceptance Report_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
            };

            // Assumes the dialog callback runs synchronously. customFilePath is read right after
            // this call returns.
            VMService.DialogService.SaveFileDialog(fileDialogParameters, (res, param) =>
            {
                if (res != null && res == true)
                {
                    customFilePath = param.FileName;
                }
            });

            // An empty path means the dialog was cancelled or returned no file. In that case
            // nothing is written and no alert appears.
            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // File.Create truncates an existing file, so none of its old bytes remain.
                    using (Stream output = File.Create(customFilePath))
                    {
                        // The workbook is built only after the file is opened, so an IOException
                        // while opening skips building it.
                        Workbook workbook = CreateWorkbook(crewApprovedAcceptanceDetails);

                        provider.Export(workbook, output);
                    }
                }
                catch (System.IO.IOException exp)
                {
                    // Only IOException is caught. The method returns without the success alert or
                    // opening the file.
                    ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.ILoggerService>().Error("The process cannot access the file because it is being used by another process.", exp.Message, exp);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved file with the shell's default handler for .xlsx.
                System.Diagnostics.Process.Start(customFilePath);
            }



        }
        /// <summary>
        /// Writes 26 headers across row 0, formatting each column and setting its width, then
        /// passes the rows to AddDataRows starting at row 1. A null list gives a workbook with one
        /// empty sheet.
        /// </summary>
        private Workbook CreateWorkbook(List<CrewPlanningDetailsViewModel> crewApprovedAcceptanceDetails)
        {
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet = workbook.Worksheets.Add();

            int colIndex = 0;
            if (crewApprovedAcceptanceDetails != null)
            {
                // Header order here must match the cell order written in AddDataRows. Columns are
                // addressed by position only.
                worksheet.Cells[0, colIndex].SetValue("VESSEL");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                // Widths are given in points and converted. Example: 120 pt becomes 160 px.
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

                worksheet.Cells[0, ++colIndex].SetValue("RANK");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                worksheet.Cells[0, ++colIndex].SetValue("CREW NAME");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                worksheet.Cells[0, ++colIndex].SetValue("EST. READINESS");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                // The date format replaces the text format set by SetFormatForColumn, so date
                // cells render as dates.
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++colIndex].SetValue("JOINING DATE");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++colIndex].SetValue("LOC");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));

                worksheet.Cells[0, ++colIndex].SetValue("Planning Status");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));

                worksheet.Cells[0, ++colIndex].SetValue("NOTES");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));

                worksheet.Cells[0, ++colIndex].SetValue("RESPONSIBLE FOR MOBILISATION");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                worksheet.Cells[0, ++colIndex].SetValue("LINE UP");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++colIndex].SetValue("PORT");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                worksheet.Cells[0, ++colIndex].SetValue("LINEUP DATE");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++colIndex].SetValue("FLIGHTS");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));

                worksheet.Cells[0, ++colIndex].SetValue("REF. PNR");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

                worksheet.Cells[0, ++colIndex].SetValue("FROM-TO");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

                worksheet.Cells[0, ++colIndex].SetValue("DEPARTURE");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++colIndex].SetValue("TIME");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                worksheet.Cells[0, ++colIndex].SetValue("BOOKING STATUS");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(130), false));

                worksheet.Cells[0, ++colIndex].SetValue("TRAVEL COST");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(130), false));

                worksheet.Cells[0, ++colIndex].SetValue("CHECKLIST");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++colIndex].SetValue("PLANNING CELL");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(130), false));

                worksheet.Cells[0, ++colIndex].SetValue("PLANNING CELL MANAGER");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(150), false));

                worksheet.Cells[0, ++colIndex].SetValue("APPROVED BY");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++colIndex].SetValue("APPROVED ON");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++colIndex].SetValue("ACCEPTED BY");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++colIndex].SetValue("ACCEPTED ON");
                SetFormatForColumn(worksheet.Columns[colIndex]);
                worksheet.Columns[colIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[colIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                // Row 0 holds the headers, so data starts on the row below.
                var startRowIndex = 1;

                AddDataRows(workbook, worksheet, startRowIndex, 0, crewApprovedAcceptanceDetails);
            }

            return workbook;
        }
        /// <summary>
        /// Adds one named style to the workbook, then writes each item as one row. Every row keeps
        /// 26 cells in header order, even when optional values are missing.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, List<CrewPlanningDetailsViewModel> items)
        {
            if (items != null)
            {
                // The name given here is the one SetStyleName uses at the end of each row, so the
                // two strings must match.
                var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
                gridDataRowStyle = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

                // Item i goes to sheet row startRowIndex + i. Example: the first item lands on row
                // 1, right under the headers.
                for (var i = 0; i < items.Count; i++)
                {
                    var column = 0;
                    // true marks the height as custom, so it is kept instead of auto-fit.
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    var item = items[i];
                    var rowIndex = startRowIndex + i;

                    // Null text values are written as empty strings, so every column index still
                    // receives a value.
                    worksheet.Cells[rowIndex, column].SetValue(item.VesselName != null ? item.VesselName.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.Rank != null ? item.Rank.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.CrewFullName != null ? item.CrewFullName.ToString() : string.Empty);

                    // When the date is null, the column index is still advanced so later values
                    // stay aligned with the headers. The same pattern applies to each optional
                    // date below.
                    if (item.CrewReadyOn != null)
                    {
                        // .Date drops the time of day, so the cell holds midnight of that day and
                        // the column's date format renders it.
                        worksheet.Cells[rowIndex, ++column].SetValue(item.CrewReadyOn.Value.Date);
                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    if (item.EstimatedSignOnDate != null)
                    {
                        worksheet.Cells[rowIndex, ++column].SetValue(item.EstimatedSignOnDate.Value.Date);

                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    // ContractDuration fills the column headed "LOC", matching the header at the
                    // same position.
                    worksheet.Cells[rowIndex, ++column].SetValue(item.ContractDuration != null ? item.ContractDuration.ToString() : string.Empty);

                    worksheet.Cells[rowIndex, ++column].SetValue(item.PlanningStatusDescription != null ? item.PlanningStatusDescription.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.Notes != null ? item.Notes.ToString() : string.Empty);
                    // The column headed RESPONSIBLE FOR MOBILISATION is filled from MobilisedBy.
                    worksheet.Cells[rowIndex, ++column].SetValue(item.MobilisedBy != null ? item.MobilisedBy.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.LineUpName != null ? item.LineUpName.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.PortName != null ? item.PortName.ToString() : string.Empty);

                    if (item.LineupDate != null)
                    {
                        worksheet.Cells[rowIndex, ++column].SetValue(item.LineupDate.Value.Date);
                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    // The flight status is shown only for rows that have a line-up.
                    string flightStatus = String.IsNullOrWhiteSpace(item.LineUpName) ? string.Empty : item.FlightStatusFormat;
                    worksheet.Cells[rowIndex, ++column].SetValue(flightStatus != null ? flightStatus.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                    // Example: ref "AB12" with provider "XY" gives "AB12, XY". A missing provider
                    // leaves a trailing ", ".
                    string travelRef = String.IsNullOrWhiteSpace(item.TravelBookingRef) ? string.Empty : item.TravelBookingRef + ", " + (String.IsNullOrWhiteSpace(item.OnboardTravelProviderShortCode) ? string.Empty : item.OnboardTravelProviderShortCode);
                    worksheet.Cells[rowIndex, ++column].SetValue(travelRef != null ? travelRef.ToString() : string.Empty);

                    // Example: from AAA to BBB gives "AAA - BBB". A missing destination leaves
                    // "AAA - ", and a missing origin leaves the cell empty.
                    string fromToAirports = String.IsNullOrWhiteSpace(item.TriFrom) ? string.Empty : item.TriFrom + " - " + (String.IsNullOrWhiteSpace(item.TriTo) ? string.Empty : item.TriTo);
                    worksheet.Cells[rowIndex, ++column].SetValue(fromToAirports != null ? fromToAirports.ToString() : string.Empty);

                    if (item.RelieverTravelDepartureDate != null)
                    {
                        worksheet.Cells[rowIndex, ++column].SetValue(item.RelieverTravelDepartureDate.Value.Date);
                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    worksheet.Cells[rowIndex, ++column].SetValue(item.OnboardTravelTimeFormatted != null ? item.OnboardTravelTimeFormatted.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(!string.IsNullOrEmpty(item.OnBoardTravelStatusDescription) ? item.OnBoardTravelStatusDescription : string.Empty);

                    // The cost is shown only when both amount and currency exist. Example: EUR
                    // with 1234.5 gives "EUR 1,234.50" under current-culture grouping.
                    worksheet.Cells[rowIndex, ++column].SetValue(item.OnboardTravelCost != null && !string.IsNullOrEmpty(item.OnboardTravelCostCurrency) ? item.OnboardTravelCostCurrency + " " + string.Format("{0:N2}", item.OnboardTravelCost) : string.Empty);

                    worksheet.Cells[rowIndex, ++column].SetValue(item.ChecklistStatusDesc != null ? item.ChecklistStatusDesc.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.CrewPoolDescription != null ? item.CrewPoolDescription.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++column].SetValue(item.CrewPoolManager != null ? item.CrewPoolManager.ToString() : string.Empty);
                    // The APPROVED BY and APPROVED ON columns are filled from ContractUpdatedBy
                    // and ContractUpdatedOn.
                    worksheet.Cells[rowIndex, ++column].SetValue(item.ContractUpdatedBy != null ? item.ContractUpdatedBy.ToString() : string.Empty);

                    if (item.ContractUpdatedOn != null)
                    {
                        worksheet.Cells[rowIndex, ++column].SetValue(item.ContractUpdatedOn.Value.Date);
                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    // ACCEPTED BY and ACCEPTED ON come from the mobilisation acceptance fields.
                    // After this last date column, column equals 25.
                    worksheet.Cells[rowIndex, ++column].SetValue(item.MobilisationAcceptedBy != null ? item.MobilisationAcceptedBy.ToString() : string.Empty);
                    if (item.MobilisationAcceptedOn != null)
                    {
                        worksheet.Cells[rowIndex, ++column].SetValue(item.MobilisationAcceptedOn.Value.Date);
                        worksheet.Cells[rowIndex, column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        column++;

                    // The style is applied from column 0 through the last written index,
                    // inclusive.
                    for (int j = 0; j <= column; j++)
                    {
                        // With 26 columns, j runs from 0 to 25, so every header column of the row
                        // gets the data style, including cells whose value was skipped.
                        worksheet.Cells[rowIndex, j].SetStyleName("GridDataRowStyle");
                    }
                }

            }
        }

        /// <summary>
        /// Initializes the travel parameter and fetches crew flight booking details.
        /// </summary>
        private async Task InitTravelDetailsForFly2cRecordsAsync()
        {
            // Does nothing when there are no rows. Otherwise it collects the non-blank TriIds,
            // fetches their bookings and copies each matching booking's duration and airports onto
            // its row.
            if (CrewApprovedAcceptanceDetailsList != null && CrewApprovedAcceptanceDetailsList.Any())
            {
                // Each loaded row is paired with its travel type so the booking loop below can
                // enrich it.
                var allCrewList = CrewApprovedAcceptanceDetailsList.Select(x => new { TravelType = TravelType.Onboard, CrewDetails = x }).ToList();

                var triIds = new List<string>();
                // Duplicate TriIds are kept, so rows that share a booking send the same id more
                // than once.
                triIds.AddRange(CrewApprovedAcceptanceDetailsList.Where(x => !string.IsNullOrWhiteSpace(x.TriId)).Select(x => x.TriId));

                _crewFlightBookingDetails = null;

                // CancellationToken.None is passed, so this lookup is not cancelled by a newer
                // search.
                await FetchCrewFlightBookingDetailsAsync(triIds, CancellationToken.None);

                if (_crewFlightBookingDetails != null && _crewFlightBookingDetails.Any() && allCrewList != null && allCrewList.Any())
                {
                    // Every pair has TravelType Onboard, so only the TriId test filters. Each row
                    // is compared with each booking; 50 rows and 40 bookings make 2,000
                    // comparisons. When several bookings share a TriId, the last one in the list
                    // wins.
                    foreach (var crew in allCrewList)
                    {
                        foreach (var bookingDetails in _crewFlightBookingDetails)
                        {
                            CrewPlanningDetailsViewModel travelDetails = crew.CrewDetails;
                            if (crew.TravelType == TravelType.Onboard && crew.CrewDetails.TriId == bookingDetails.TriId)
                            {
                                travelDetails.UpdateOnboardTravelDetails(bookingDetails.FlightDuration, bookingDetails.FromDesc, bookingDetails.ToDesc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches crew flight booking details asynchronously.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        private async Task FetchCrewFlightBookingDetailsAsync(List<string> triIds, CancellationToken token)
        {
            // The result goes into the shared field rather than a return value. On cancellation
            // the field keeps the null the caller set before the call.
            AddIsBusy();

            try
            {
                _crewFlightBookingDetails = await VMService.DataService.CrewFly2cService.GetCrewFlightBookingDetailsAsync(new CrewFlightBookingRequest { TriIds = triIds }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanNavigateToTravelDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            return true;
        }

        /// <summary>
        /// Builds the travel parameter and opens the add/edit travel dialog. The row's TriId and
        /// ServiceId are passed as separate arguments alongside the parameter.
        /// </summary>
        private void NavigateToTravelDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            // Travel details open only for rows that have a line-up.
            if (selectedItem != null && CanNavigateToTravelDetails(selectedItem) && !String.IsNullOrWhiteSpace(selectedItem.LineUpName))
            {
                CrewTravelParameter param = GetTravelParameter(selectedItem);

                VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditTravelDialogView(this.NavigationContext, param, selectedItem.TriId, false, false, selectedItem.ServiceId);
            }
        }
        /// <summary>
        /// Example: two selected rows, or one row with status Planned, leave the command disabled.
        /// </summary>
        private bool CanMarkAsReadyStatus()
        {
            // Requires exactly one selected, unlocked row whose planning status is Approved.
            return CrewApprovedAcceptanceDetailsList.SelectedItem != null && CrewApprovedAcceptanceDetailsList.SelectedItems != null && CrewApprovedAcceptanceDetailsList.SelectedItems.Count == 1 &&
                    CrewApprovedAcceptanceDetailsList.SelectedItem.PlanningStatusId != null && CrewApprovedAcceptanceDetailsList.SelectedItem.PlanningStatusId.Equals(CrewPlanningStatus.Approved.GetKeyValue()) &&
                    CrewApprovedAcceptanceDetailsList.SelectedItem.IsCrewLock == false;
        }

        /// <summary>
        /// The started task is not awaited. Its own dialogs and alerts report how the flow ends.
        /// </summary>
        private void MarkAsReadyStatus()
        {
            // An expired berth is rejected here, before any service call. IsBerthExpired == null
            // is treated as not expired.
            if (CrewApprovedAcceptanceDetailsList.SelectedItem.IsBerthExpired != true)
            {
                var task = MarkAsReadyStatusAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Crew can not be marked as ready for an expired berth");
            }
        }

        /// <summary>
        /// Marks the seafarer as ready.
        /// </summary>
        private async Task MarkAsReadyStatusAsync()
        {
            // Starts as true, so a missing or empty incompatibility response goes straight on to
            // marking the crew ready.
            bool canProceed = true;
            CrewInCompatibilityDetailsResponse response = null;
            List<CrewInCompatibilityDetailRequest> incompatibilityRequestList = new List<CrewInCompatibilityDetailRequest>();
            // The check is keyed by crew, vessel and service, and both dates are left null.
            CrewInCompatibilityDetailRequest incompatibilityRequest = new CrewInCompatibilityDetailRequest()
            {
                CrewId = CrewApprovedAcceptanceDetailsList.SelectedItem.CrewId,
                VesselId = CrewApprovedAcceptanceDetailsList.SelectedItem.VesselId,
                StartDate = null,
                EndDate = null,
                ServiceDetailId = CrewApprovedAcceptanceDetailsList.SelectedItem.ServiceId
            };

            incompatibilityRequestList.Add(incompatibilityRequest);
            AddIsBusy();
            try
            {

                // Uses the tab's current token, so a search started in the meantime cancels this
                // check.
                response = await VMService.DataService.SSCrewingAPI.ValidateCrewInCompatibility(incompatibilityRequestList, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // An incompatibility message is only a warning: the user may confirm and continue. A
            // null response (for example, when cancelled) proceeds without asking.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                // A declined confirmation sets canProceed to false and ends the flow here.
                canProceed = await NavigationHelper.GetConfirmationFromUserAsync(response.ErrorMessage);


            }

            if (canProceed)
            {
                await ProcessMarkAsReady();
            }
        }


        /// <summary>
        /// Runs the reliever lookup and the settings load together under a fresh token, with busy
        /// shown until both finish. The dialog chain continues after this method returns, because
        /// GetCrewPoolDetailsAndProcess does not await UpdateCrewServiceRecordAsync.
        /// </summary>
        private async Task ProcessMarkAsReady()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken canceltoken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {

                // Global settings load in parallel with the reliever lookup.
                // GetCrewPoolDetailsAndProcess starts the dialog chain, which may read
                // _crewOverlapGracePeriod before InitialiseGlobalSettings has assigned it. In that
                // case the previous value, or 0, is used.
                await Task.WhenAll(GetCrewPoolDetailsAndProcess(canceltoken), InitialiseGlobalSettings(canceltoken));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }
        /// <summary>
        /// Only the grace period is taken from the settings. A null result leaves the field
        /// unchanged.
        /// </summary>
        private async Task InitialiseGlobalSettings(CancellationToken token)
        {
            GlobalSettings globalSetting = null;
            try
            {
                globalSetting = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {

            }
            if (globalSetting != null)
            {
                // Grace period in days. The overlap rules in UpdateCrewServiceRecordAsync compare
                // day differences against it.
                _crewOverlapGracePeriod = globalSetting.CrewOverlapGracePeriod;
            }
        }
        /// <summary>
        /// Asks for the reliever of the selected row's service on its berth, with mobilisation-cell
        /// access checked and future rotations included. The paged helper is called with 100 as the
        /// page size.
        /// </summary>
        private async Task GetCrewPoolDetailsAndProcess(CancellationToken token)
        {
            var searchRequest = new CrewPoolPlanningRequest { RelieverServiceId = CrewApprovedAcceptanceDetailsList.SelectedItem.ServiceId, BerthIds = new List<string> { CrewApprovedAcceptanceDetailsList.SelectedItem.BerthId }, CheckForMobCellAccess = true, FutureRotation = true };
            List<CrewPoolPlanningResult> relieverPoolDetails = null;

            AddIsBusy();

            try
            {

                relieverPoolDetails = await SharedFunctions.GetTotalItemsByPagedServiceAsync<CrewPoolPlanningResult>
                    (100, (pageRequest) => VMService.DataService.CrewingDataserviceAPI.GetRelieverByPoolId(new CorePagedRequest<CrewPoolPlanningRequest>(pageRequest, searchRequest), token));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // When no reliever is found, the flow ends with no message.
            if (relieverPoolDetails != null && relieverPoolDetails.Any())
            {
                // Only the first reliever row is used. It is kept in a field because
                // AddCancellationNotes and UpdateCrewMobilisationCell are dialog callbacks that
                // need it later.
                _selectedApprovedAcceptanceCrewPoolDetails = relieverPoolDetails.FirstOrDefault();
                //Mark Reliver As Ready
                ChangeRelieverPlanningStatusToReady(_selectedApprovedAcceptanceCrewPoolDetails);
            }
        }
        private void ChangeRelieverPlanningStatusToReady(CrewPoolPlanningResult crewPoolPlanningResult)
        {
            // Planning proceeds only for TPA users or users with vessel edit permission. Without
            // edit permission an alert is shown; a null result does nothing.
            if (crewPoolPlanningResult != null && (crewPoolPlanningResult.IsUserTPA || crewPoolPlanningResult.HasVesselEditPermission))
            {
                if (crewPoolPlanningResult != null && crewPoolPlanningResult.IsRelieverNotRequired)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "A crew cannot be planned for a berth when the berth is set as 'Reliever is Not Required'.\nPlease update the Budgeted Crew List to resolve.");
                }
                else
                {
                    // UpdateCrewServiceRecordAsync is async void and not awaited. This method
                    // returns at its first await, and ProcessMarkAsReady removes busy while the
                    // lock and overlap checks are still running.
                    UpdateCrewServiceRecordAsync(crewPoolPlanningResult);
                }
            }
            else if (crewPoolPlanningResult != null && !crewPoolPlanningResult.HasVesselEditPermission)
            {
                VMService.DialogService.Alert("You do not have rights to plan on this berth. Please contact Vessel's CMP.");
            }
        }

        /// <summary>
        /// Applies the checks in order, and each one can stop the flow with an alert: optimiser
        /// lock, NAN acceptance, approval on another berth, same-berth overlap beyond the grace
        /// period. If all pass, the records to offer for cancellation go to
        /// ConfirmCancellationOfRecordsAfterApproval.
        /// </summary>
        public async void UpdateCrewServiceRecordAsync(CrewPoolPlanningResult crewData)
        {
            bool isLocked = await CheckRecordIsLockedAsync(crewData.BerthId, crewData.RelieverCrewId, crewData.ReliverServiceId);

            // CheckRecordIsLockedAsync has already alerted the user, so returning without a
            // message is enough.
            if (isLocked)
                return;

            // When the vessel requires the NAN process, only Accepted or NAN LOI statuses may
            // continue. Any other status stops the flow before the overlap service is called.
            if (crewData.IsNANProcessRequired != null && crewData.IsNANProcessRequired == true && !(crewData.LOIStatus == CrewLOIStatus.Accepted.GetKeyValue() || crewData.LOIStatus == CrewLOIStatus.NAN.GetKeyValue()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "NAN needs to be accepted  for this crew. Please accept NAN or remove Use Nan process from the vessel configuration to continue.");
                return;
            }
            else if (!string.IsNullOrEmpty(crewData.ReliverServiceId) && crewData.RelieverEndDate != null && crewData.PlanToJoin != null && !string.IsNullOrEmpty(crewData.ReliverServiceId) && !string.IsNullOrEmpty(crewData.BerthId))
            {
                // Reached only when the reliever service, both dates and the berth are all
                // present. Otherwise the method ends with no alert and nothing is saved.
                List<CrewPlanningPreview> overlapFromServiceRecords = new List<CrewPlanningPreview>();

                overlapFromServiceRecords = await GetCrewFutureAndOverlapServiceRecords(crewData) ?? new List<CrewPlanningPreview>();

                bool isOverlapServiceRecordsExists = false;
                bool isOverlapLocalServiceRecordsExists = false;

                // A reliever already Approved or Ready on a different berth stops the flow
                // outright, before any date comparison, so date overlap is not considered here.
                isOverlapServiceRecordsExists = overlapFromServiceRecords != null && overlapFromServiceRecords.Where(x => (x.PlanningStatusId == CrewPlanningStatus.Approved.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Ready.GetKeyValue())
                                                                                                        && x.CrewId == crewData.RelieverCrewId
                                                                                                        && x.SvlId != crewData.BerthId).Any();

                if (isOverlapServiceRecordsExists)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "This seafarer is already approved or is in process. Please check planning details.");
                    return;
                }

                // Same-berth overlap check against Approved or Ready records only. A record counts
                // when its dates intersect [PlanToJoin, RelieverEndDate] and one overlapping edge
                // exceeds the grace period. Example: with a grace period of 3, an existing record
                // ending 5 days after PlanToJoin gives |PlanToJoin - ContractEndDate| = 5 > 3,
                // which blocks; ending 2 days after passes.
                isOverlapLocalServiceRecordsExists = overlapFromServiceRecords != null && overlapFromServiceRecords.Where(x => x.StartDate <= crewData.RelieverEndDate.Value.Date
                                                                                                     && crewData.PlanToJoin.Value.Date <= x.ContractEndDate
                                                                                                     && !x.ServiceId.Equals(crewData.ReliverServiceId)
                                                                                                     && (x.PlanningStatusId == CrewPlanningStatus.Approved.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Ready.GetKeyValue())
                                                                                                     && x.SvlId == crewData.BerthId
                                                                                                     && ((x.StartDate < crewData.PlanToJoin.Value.Date && Math.Abs((crewData.PlanToJoin.Value.Date - x.ContractEndDate).Days) > _crewOverlapGracePeriod) || (x.ContractEndDate > crewData.RelieverEndDate.Value.Date && Math.Abs((crewData.RelieverEndDate.Value.Date - x.StartDate).Days) > _crewOverlapGracePeriod))).Any();

                if (isOverlapLocalServiceRecordsExists)
                {
                    string crewAprproveReadyOverlapMessage = string.Format("You cannot approve/ready current assignment because its overlap with another assignment on this berth is exceeding allowed overlap period of {0} days.Please amend joining date of assignment.", _crewOverlapGracePeriod);
                    VMService.DialogService.AlertOnUI(MessageType.Error, crewAprproveReadyOverlapMessage);
                    return;
                }

                List<CrewPlanningPreview> planningRecordsToBeCancelled = new List<CrewPlanningPreview>();

                bool isLocalOverlappingPlanningRecordExits = false;
                bool isOverlapInOtherPlaningRecordExist = false;

                // Same date and grace rule as the blocking check above, but the status set is
                // widened to Placed, Proposed and Planned. These records are offered for
                // cancellation rather than blocking. Approved or Ready matches cannot reach here
                // because the earlier check returns first.
                planningRecordsToBeCancelled.AddRange(overlapFromServiceRecords.Where(x => x.StartDate <= crewData.RelieverEndDate.Value.Date
                                                                                     && crewData.PlanToJoin.Value.Date <= x.ContractEndDate
                                                                                     && !x.ServiceId.Equals(crewData.ReliverServiceId)
                                                                                     && (x.PlanningStatusId == CrewPlanningStatus.Approved.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Ready.GetKeyValue() ||
                                                                                     x.PlanningStatusId == CrewPlanningStatus.Placed.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Proposed.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Planned.GetKeyValue())
                                                                                     && x.SvlId == crewData.BerthId
                                                                                     && ((x.StartDate < crewData.PlanToJoin.Value.Date && Math.Abs((crewData.PlanToJoin.Value.Date - x.ContractEndDate).Days) > _crewOverlapGracePeriod) || (x.ContractEndDate > crewData.RelieverEndDate.Value.Date && Math.Abs((crewData.RelieverEndDate.Value.Date - x.StartDate).Days) > _crewOverlapGracePeriod))));

                if (planningRecordsToBeCancelled != null && planningRecordsToBeCancelled.Any())
                {
                    isLocalOverlappingPlanningRecordExits = true;
                }

                // Records for the same crew on other berths in early statuses (Proposed, Planned,
                // Placed) are appended to the cancellation list. The same service is excluded so
                // that the record being marked ready is never cancelled.
                if (overlapFromServiceRecords != null && overlapFromServiceRecords.Any() && overlapFromServiceRecords.Any(x => (x.PlanningStatusId == CrewPlanningStatus.Proposed.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Planned.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Placed.GetKeyValue())
                                                                                                                      && x.CrewId == crewData.RelieverCrewId && x.ServiceId != crewData.ReliverServiceId && x.SvlId != crewData.BerthId))
                {
                    isOverlapInOtherPlaningRecordExist = true;

                    // The records added here sit on other berths, while those added earlier sit on
                    // this berth, so no service id is added twice.
                    planningRecordsToBeCancelled.AddRange(overlapFromServiceRecords.Where(x => (x.PlanningStatusId == CrewPlanningStatus.Proposed.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Planned.GetKeyValue() || x.PlanningStatusId == CrewPlanningStatus.Placed.GetKeyValue())
                                                                                                                      && x.CrewId == crewData.RelieverCrewId && x.ServiceId != crewData.ReliverServiceId && x.SvlId != crewData.BerthId));

                }
                // The two flags decide the wording of the prompt. The list decides which records
                // are cancelled if the user agrees.
                ConfirmCancellationOfRecordsAfterApproval(isLocalOverlappingPlanningRecordExits, isOverlapInOtherPlaningRecordExist, planningRecordsToBeCancelled, crewData);
            }
        }

        /// <summary>
        /// Check if selected berth or slot is locking
        /// </summary>
        public async Task<bool> CheckRecordIsLockedAsync(string berthId, string crewId, string crewServiceId)
        {
            // Only non-blank ids are set, so the request names just the berth, crew and slot that
            // are known. The service id is sent as the slot id.
            var lockRequest = new OptimisedRecordLockRequest();

            if (!string.IsNullOrWhiteSpace(berthId))
            {
                lockRequest.BerthIds = new List<string> { berthId };
            }
            if (!string.IsNullOrWhiteSpace(crewId))
            {
                lockRequest.CrewIds = new List<string> { crewId };
            }
            if (!string.IsNullOrWhiteSpace(crewServiceId))
            {
                lockRequest.SlotIds = new List<string> { crewServiceId };
            }

            OptimisedRecordLockResponse response = null;
            AddIsBusy();

            try
            {
                // A default token is passed, so this lock check is never cancelled by the tab's
                // current token.
                response = await VMService.DataService.CrewingWestDataserviceAPI.CheckIfRecordLockedInOptimiser(lockRequest, default(CancellationToken));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.RecordLockStatus != null && response.RecordLockStatus == OptimiserLockingStatus.LOCKED)
                {
                    string displayAlertMessage = null;
                    if (response.RecordType != null && response.RecordType == OptimiserLockObjectType.Crew)
                    {
                        // PlanningCell and PlanningCellManager fill the message. The three
                        // branches differ only in the leading noun: Seafarer, Berth or Slot.
                        displayAlertMessage = string.Format("{0} {1} {2} {3}.", "Seafarer is part of an optimised solution for", "planning cell:", response.PlanningCell, "reviewed by planning manager : " + response.PlanningCellManager);
                    }
                    else if (response.RecordType != null && response.RecordType == OptimiserLockObjectType.Berth)
                    {
                        displayAlertMessage = string.Format("{0} {1} {2} {3}.", "Berth is part of an optimised solution for", "planning cell:", response.PlanningCell, "reviewed by planning manager : " + response.PlanningCellManager);
                    }
                    else if (response.RecordType != null && response.RecordType == OptimiserLockObjectType.Slot)
                    {
                        displayAlertMessage = string.Format("{0} {1} {2} {3}.", "Slot is part of an optimised solution for", "planning cell:", response.PlanningCell, "reviewed by planning manager : " + response.PlanningCellManager);
                    }
                    VMService.DialogService.Alert(displayAlertMessage);
                }
                else
                {

                    VMService.DialogService.Alert("Please plan this Berth/Slot/Seafarer after sometime as the selected Berth/Slot/Seafarer is currently reviewed by Optimiser engine.");
                }
            }
            // Any non-null response is treated as locked, and the caller aborts. Both the LOCKED
            // branch and the "under review" branch alert the user, so a null response (for
            // example, after cancellation) is the only path that lets planning continue.
            return response != null;

        }


        /// <summary>
        /// Returns true when any required id is missing, skipping the check. It returns false and
        /// alerts only when the service reports a crew without approval access.
        /// </summary>
        private async Task<bool> CheckCrewApprovalPermissionsAsync(CrewPoolPlanningResult crewPoolPlanningResult, CancellationToken token)
        {
            if (crewPoolPlanningResult != null && !string.IsNullOrWhiteSpace(crewPoolPlanningResult.OnBoardVesselId) &&
                !string.IsNullOrWhiteSpace(crewPoolPlanningResult.ReliverServiceId) && !string.IsNullOrWhiteSpace(crewPoolPlanningResult.BudgetedRankId)
                && !string.IsNullOrWhiteSpace(crewPoolPlanningResult.RelieverCrewId))
            {
                CheckCrewApprovalPermissionResponse response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.CheckCrewApprovalPermissions(new CheckCrewApprovalPermissionRequest
                    {
                        CrewServiceIds = new List<string> { crewPoolPlanningResult.ReliverServiceId },
                        VesselId = crewPoolPlanningResult.OnBoardVesselId,
                        RankId = crewPoolPlanningResult.BudgetedRankId
                    }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                bool isAnyCrewHasNotAccess = response != null && response.Result != null && response.Result.Any(x => x.HasApprovalAccess == false);

                if (isAnyCrewHasNotAccess)
                {
                    VMService.DialogService.Alert(response.ErrorMessage);

                }

                return !isAnyCrewHasNotAccess;
            }

            return true;
        }

        /// <summary>
        /// Sends the reliever's berth, crew, vessel, dates and service, with berth overlap fetching
        /// turned on. UpdateCrewServiceRecordAsync then filters the result by CrewId, SvlId, status
        /// and dates.
        /// </summary>
        private async Task<List<CrewPlanningPreview>> GetCrewFutureAndOverlapServiceRecords(CrewPoolPlanningResult serviceRecord)
        {
            List<CrewPlanningPreview> overlapFromServiceRecords = new List<CrewPlanningPreview>();
            AddIsBusy();
            try
            {
                // No cancellation token is passed to the overlap check. The returned list can be
                // null and is guarded before use above.
                overlapFromServiceRecords = await VMService.DataService.CrewingDataserviceAPI.CheckCrewPlanningOverlap(new Contracts.DtoClasses.CrewServicePlanned
                {
                    BerthId = serviceRecord.BerthId,
                    CrewId = serviceRecord.RelieverCrewId,
                    VesselId = serviceRecord.OnBoardVesselId,
                    SignOnDate = serviceRecord.PlanToJoin,
                    SignOffDate = serviceRecord.RelieverEndDate,
                    CrewServiceId = serviceRecord.ReliverServiceId,
                    IsFetchBerthOverlap = true
                });
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            return overlapFromServiceRecords;
        }


        /// <summary>
        /// Worked case: one same-berth Planned overlap plus one Proposed record on another berth
        /// sets both flags. The combined message is then shown, naming the crew as "Surname,
        /// Forename".
        /// </summary>
        private void ConfirmCancellationOfRecordsAfterApproval(bool isLocalPlanningRecordExits, bool isOverlapInOtherPlaningRecordExist, List<CrewPlanningPreview> recordsToBeCancelled, CrewPoolPlanningResult plannedDetail)
        {
            string confirmMessage = null;
            // The crew name is formatted as "Surname, Forename" for the confirmation messages.
            var crewName = plannedDetail != null ? plannedDetail.ReliverCrewSurName + ", " + plannedDetail.ReliverCrewForeName : null;

            // Later assignments override earlier ones, so when both flags are set the combined
            // message wins.
            if (isLocalPlanningRecordExits)
            {
                confirmMessage = "Planned/proposed records exist for the same dates. Would you like to Cancel previous records?";
            }
            if (isOverlapInOtherPlaningRecordExist)
            {
                confirmMessage = String.Format("{0} is planned/proposed for other positions on the same dates. Would you like to Cancel previous records?", crewName);
            }
            if (isLocalPlanningRecordExits && isOverlapInOtherPlaningRecordExist)
            {
                confirmMessage = String.Format("Planned/proposed records exist for the same dates. {0} is also planned/proposed for other positions on the same dates. Would you like to Cancel previous records?", crewName);
            }

            // Built before any dialog opens. Later callbacks (cancellation confirm, rank mismatch,
            // cancel notes) mutate this shared instance before it is saved with the planning
            // status set to Ready.
            _serviceDetailsToSave = new CrewListDetail()
            {
                CrewId = plannedDetail.RelieverCrewId,
                CrewServiceId = plannedDetail.ReliverServiceId,
                CrewSignOn = plannedDetail.PlanToJoin,
                CrewDueRelief = plannedDetail.RelieverEndDate,
                SvlId = plannedDetail.BerthId,
                ContractDays = plannedDetail.ContractLength,
                ContractLengthUnits = plannedDetail.ContractUnit,
                PlanningStatusId = CrewPlanningStatus.Ready.GetKeyValue(),
                RankId = plannedDetail.BudgetedRankId
            };

            if (!string.IsNullOrWhiteSpace(confirmMessage))
            {
                // The dialog answers asynchronously, so the flow resumes in the callback, not
                // after this call.
                VMService.DialogService.Confirm(confirmMessage, result =>
                {
                    // A null result, such as a dismissed dialog, skips the cancellation list and
                    // still continues.
                    if (result != null)
                    {
                        if (result.Value == true)
                        {
                            // A fresh list replaces any earlier value. It holds the ids of every
                            // record collected in UpdateCrewServiceRecordAsync, from both this
                            // berth and other berths.
                            _serviceDetailsToSave.ServiceRecordsToBeCancelled = new List<string>();
                            _serviceDetailsToSave.ServiceRecordsToBeCancelled.AddRange(recordsToBeCancelled.Select(x => x.ServiceId));
                        }
                    }

                    // The flow continues whether the user answers yes or no. A "no" answer only
                    // leaves ServiceRecordsToBeCancelled unset.
                    GetAddMobilisationCellDialog(plannedDetail);
                });
            }
            else
            {
                GetAddMobilisationCellDialog(plannedDetail);
            }
        }
        /// <summary>
        /// Get Mobilisation cell dialog to add mobilisation cell
        /// user can also choose not to add the cell and in that case check if crew already exists in the candidate list applicable
        /// </summary>
        public void GetAddMobilisationCellDialog(CrewPoolPlanningResult selectedRecord)
        {
            // A reliever without a mobilisation cell must pick one first. The dialog calls
            // UpdateCrewMobilisationCell, which resumes at the endorsed-candidate check.
            if (selectedRecord != null && string.IsNullOrWhiteSpace(selectedRecord.RelieverMobilisationCellId))
            {
                // The dialog gets UpdateCrewMobilisationCell as its callback, and the flow waits
                // for the user there.
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddMobilisationCellDialogView(
                    this.NavigationContext, selectedRecord.RelieverCrewId, selectedRecord.ReliverServiceId, this.UpdateCrewMobilisationCell);
            }
            else
            {
                // The check task is not awaited. Its own dialogs and alerts carry the flow on.
                var task = CheckIfCrewExistsInEndorsedCandidates(selectedRecord);

            }
        }


        /// <summary>
        /// Does check if crew exists in any matching endorsed candidate
        /// If the crew has a requirement and does not exist, cancellation notes are requested
        /// Otherwise the crew rank is checked against the berth rank
        /// </summary>
        private async Task CheckIfCrewExistsInEndorsedCandidates(CrewPoolPlanningResult selectedRecord)
        {
            // Needs both the reliever and the save payload. With either one missing, the flow ends
            // with no message.
            if (selectedRecord != null && _serviceDetailsToSave != null)
            {
                var crewIds = new List<string> { selectedRecord.RelieverCrewId };
                bool isCrewExistsInEndorsedCandidates = false;
                AddIsBusy();

                try
                {
                    // A cancelled check leaves the flag false. That counts as not endorsed and
                    // leads to the cancel-notes dialog when a requirement exists.
                    isCrewExistsInEndorsedCandidates = await VMService.DataService.CrewingDataserviceAPI.CheckRequirementCandidateExistByBerthId(selectedRecord.BerthId, crewIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // When a requirement exists, the save is flagged as a requirement cancel request.
                // If the crew is not an endorsed candidate, cancellation notes are collected
                // before the rank check.
                if (!String.IsNullOrWhiteSpace(selectedRecord.CrewRequirementId))
                {
                    _serviceDetailsToSave.IsCancelledRequirmentRequest = true;

                    if (!isCrewExistsInEndorsedCandidates)
                    {
                        // AddCancellationNotes continues the flow once the notes are entered.
                        VMService.ModuleNavigationService.Crew.CrewingNavigateAddRecruitementCancelNotesDialogView(
                            this.NavigationContext, this.AddCancellationNotes, false);
                    }
                    else
                        CheckIfCrewRankMisMatch(selectedRecord);
                }
                else
                {
                    CheckIfCrewRankMisMatch(selectedRecord);
                }
            }
        }

        /// <summary>
        /// Shared last step before saving. When the reliever and berth ranks differ, it asks
        /// whether to update the crew rank, then saves either way.
        /// </summary>
        private void CheckIfCrewRankMisMatch(CrewPoolPlanningResult selectedRecord)
        {
            // An ordinal string comparison is used, so null equals null and no prompt appears when
            // both ranks are missing.
            if (!string.Equals(selectedRecord.RelieverRankId, selectedRecord.BudgetedRankId))
            {
                DialogParameters parameters = new DialogParameters
                {
                    Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // The value is boxed, so Equals(value, true) only accepts an explicit
                        // true; a null or closed dialog leaves the rank unchanged.
                        if (Equals(value, true))
                        {
                            _serviceDetailsToSave.IsCrewRankUpdateRequired = true;

                        }
                        // Saving happens whatever the answer; only the rank flag depends on it.
                        this.UserConfirmationToMarkRelieverAsReady(_serviceDetailsToSave);
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                this.UserConfirmationToMarkRelieverAsReady(_serviceDetailsToSave);
            }
        }
        /// <summary>
        /// Save the crew service detail
        /// </summary>
        /// <param name="serviceDetailsToSave"></param>
        private void UserConfirmationToMarkRelieverAsReady(CrewListDetail serviceDetailsToSave)
        {
            // The save task is not awaited, so the dialog callbacks that call this return at once.
            var task = SaveCrewServiceDetail(serviceDetailsToSave);
        }

        /// <summary>
        /// Save the crew service detail
        /// </summary>
        private async Task SaveCrewServiceDetail(CrewListDetail serviceDetailsToSave)
        {
            // Sends the payload with the current token. On success it alerts and reloads the list
            // through Search; otherwise it alerts failure. A cancelled update leaves result null
            // and is reported as a failure.
            if (serviceDetailsToSave != null)
            {
                UpdateCrewServiceDetailResponse result = null;
                CancellationToken token = GetCurrentCancellationToken();

                AddIsBusy();

                try
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.UpdateCrewServiceDetail(serviceDetailsToSave, token);

                    // Runway cancellation only runs after a successful update call that returned
                    // deleted set ids. An exception here still hides the busy indicator through
                    // finally.
                    if (result != null && result.DeletedSetIds != null && result.DeletedSetIds.Any())
                    {
                        await VMService.DataService.CrewNotificationService.CancelRunway(result.DeletedSetIds, token);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.IsSuccessful)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Reliever planning status updated successfully");
                    // The list is reloaded so the row that became Ready drops out or shows its new
                    // status.
                    Search();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to update reliever planning status");
                }

            }
        }


        /// <summary>
        /// Callback of the cancel-notes dialog. It stores the notes and sub-status on the payload,
        /// then repeats the rank-mismatch prompt against the stored reliever before saving.
        /// </summary>
        private void AddCancellationNotes(string notes, int? cancelSubStatus)
        {
            // Notes are required. An empty dialog result ends the flow without saving.
            if (!String.IsNullOrWhiteSpace(notes) && _serviceDetailsToSave != null && _selectedApprovedAcceptanceCrewPoolDetails != null)
            {
                _serviceDetailsToSave.RequirementCancelNotes = notes;
                _serviceDetailsToSave.RequirementSubStatus = cancelSubStatus;

                if (!string.Equals(_selectedApprovedAcceptanceCrewPoolDetails.RelieverRankId, _selectedApprovedAcceptanceCrewPoolDetails.BudgetedRankId))
                {
                    DialogParameters parameters = new DialogParameters
                    {
                        Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = value =>
                        {
                            // Only an explicit yes sets the rank flag. Either answer continues to
                            // the save.
                            if (value == true)
                            {
                                _serviceDetailsToSave.IsCrewRankUpdateRequired = true;
                            }
                            this.UserConfirmationToMarkRelieverAsReady(_serviceDetailsToSave);
                        }
                    };
                    VMService.DialogService.Confirm(parameters);
                }
                else
                {
                    this.UserConfirmationToMarkRelieverAsReady(_serviceDetailsToSave);
                }
            }
        }

        /// <summary>
        /// if user choses to add the cell and donot let the cancel just check if crew already exists in the candidate list applicable
        /// 
        /// </summary>
        private void UpdateCrewMobilisationCell(string crewId, string serviceId, string crewPoolDescription, string managerName)
        {
            //if user choses to add the cell and donot let the cancel just check if crew already exists in the candidate list applicable
            if (string.IsNullOrWhiteSpace(crewPoolDescription))
            {
                // A blank pool description from the dialog means no cell was set, and the flow
                // stops here without saving.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Crew cannot be moved to Approved or Ready stage without a mobilisation cell.");
            }
            else
            {
                // The ids passed back by the dialog are not used. The check runs on the reliever
                // stored when the flow began.
                var task = CheckIfCrewExistsInEndorsedCandidates(_selectedApprovedAcceptanceCrewPoolDetails);                               
            }           
        }
        /// <summary>
        /// Initialises the crew travel parameter.
        /// </summary>
        /// <returns>The travel parameter.</returns>
        private CrewTravelParameter GetTravelParameter(CrewPlanningDetailsViewModel currentRow)
        {
            // Builds a parameter with one Reliever passenger for currentRow. A null row gives an
            // empty passenger list.
            CrewTravelParameter param = new CrewTravelParameter();
            // Line-up, vessel and port come from the grid's selected row, not from currentRow. The
            // two can differ if the command is invoked on an unselected row.
            if (CrewApprovedAcceptanceDetailsList != null && CrewApprovedAcceptanceDetailsList.SelectedItem != null)
            {
                param.LineupId = CrewApprovedAcceptanceDetailsList.SelectedItem.LineUpId;
                param.VesselName = CrewApprovedAcceptanceDetailsList.SelectedItem.VesselName;
                param.PortName = CrewApprovedAcceptanceDetailsList.SelectedItem.PortName;
            }

            param.PassengerList = new SpecialisedObservableCollection<CrewTravelParameter>();

            SpecialisedObservableCollection<CrewPlanningDetailsViewModel> selectedActiveSeafarers = new SpecialisedObservableCollection<CrewPlanningDetailsViewModel>();

            if (currentRow != null) { selectedActiveSeafarers.Add(currentRow); }

            if (selectedActiveSeafarers != null && selectedActiveSeafarers.Any())
            {
                // Every passenger is typed as Reliever, both by description and by key value.
                string crewType = TravelType.Reliever.GetDescription();
                string crewTypeId = TravelType.Reliever.GetKeyValue();

                foreach (CrewPlanningDetailsViewModel crew in selectedActiveSeafarers)
                {
                    param.PassengerList.Add(new CrewTravelParameter
                    {
                        CrewId = crew.CrewId,
                        CrewServiceId = crew.ServiceId,
                        CrewFirstName = crew.CrewFirstName,
                        CrewLastName = crew.CrewLastName,
                        CrewType = crewType,
                        CrewTypeId = crewTypeId
                    });

                }
            }

            return param;
        }


        private bool CanGetCRMemosDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            return true;
        }

        /// <summary>
        /// Selects the row, replaces the tab token, loads that row's memos and swaps in new memo
        /// view models.
        /// </summary>
        private async void GetCRMemosDetails(CrewPlanningDetailsViewModel selectedItem)
        {
            // The clicked row is selected first, so later selection-driven commands act on the row
            // whose memos are shown.
            CrewApprovedAcceptanceDetailsList.SelectedItem = selectedItem;

            List<CrewCRMemoDetails> data = new List<CrewCRMemoDetails>();

            // Replacing the token can cancel a search or save that is still waiting on the
            // previous token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            IsCrewCRMemosDetailsBusy = true;

            try
            {
                // Uses the token created just above: the current token is read after it is
                // replaced.
                data = await VMService.DataService.CrewingDataserviceAPI.GetCRMemoDetailsByServiceId(selectedItem.ServiceId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {

                IsCrewCRMemosDetailsBusy = false;
            }
            // An empty or cancelled result keeps the previous memo list.
            if (data != null && data.Any())
            {
                CrewCRMemoDetailsList = data.Select(x => new CrewCRMemoDetailsViewModel(x, NavigationContext)).ToList();
            }

        }
        private bool CanNavigateToAddEditCR(CrewCRMemoDetailsViewModel selectedItem)
        {
            return true;
        }

        /// <summary>
        /// Opens the centralised request dialog for the memo's crew and request ids when the
        /// permission key allows it; otherwise it shows an alert. A null memo does nothing.
        /// </summary>
        private void NavigateToAddEditCR(CrewCRMemoDetailsViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "AD620738-4393-4B5D-AE11-8A160A1942B6").Permission)
                {
                    VMService.ModuleNavigationService.Crew.NavigateToAddEditCentralisedRequestViewDialogView(this.NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam { CrewId = selectedItem.CrwId, CentralisedRequestId = selectedItem.CrqId });
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, "You do not have rights to view centralised requests.");
            }

        }
        /// <summary>
        /// Releases the grid provider and the row collection through their own Cleanup before
        /// nulling them. It then clears the cell, parameter, memos, command fields and mark-ready
        /// state, and calls the base last.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewApprovedAcceptanceGridView != null)
            {
                CrewApprovedAcceptanceGridView.Cleanup();
                CrewApprovedAcceptanceGridView = null;
            }

            if (CrewApprovedAcceptanceDetailsList != null)
            {
                CrewApprovedAcceptanceDetailsList.Cleanup();
                CrewApprovedAcceptanceDetailsList = null;
            }

            if (SelectedMobilisationCell != null)
            {
                SelectedMobilisationCell = null;
            }
            if (_navParameter != null)
            {
                _navParameter = null;
            }
            if (CrewCRMemoDetailsList != null)
            {
                CrewCRMemoDetailsList = null;
            }

            _navigateToChecklistDetailsCommand = null;
            _refreshCommand = null;
            _exportCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _addToStandardWorkingListCommand = null;
            _markAsReadyStatusCommand = null;
            // Clearing these drops the mark-ready payload and the reliever that were held across
            // dialog callbacks.
            _serviceDetailsToSave = null;
            _selectedApprovedAcceptanceCrewPoolDetails = null;
            _showCRMemosCommand = null;
            _openAddEditCRCommand = null;

            // Invalidates a shared currency lookup cache when the tab closes.
            CurrencyLookupCacheHelper.InvalidateCache();

            base.Cleanup();
        }

        #endregion
    }
}
