/*
 * Shows the HOB report rows for one selected group. Refresh takes the group from the chosen
 * hierarchy item and loads the report statuses from the CrewHOB service. It then builds a status
 * dropdown headed by a synthetic "All Status" entry and fetches the group's vessel report rows for
 * the selected statuses. Each dropdown item calls OnStatusSelectionChanged, which keeps "All
 * Status" in step with the real statuses and refreshes the Search and Clear commands. Search
 * reloads rows with the current selection, while Clear restores the service's default statuses and
 * empties the rows. Each Refresh takes a new cancellation token, so a newer group selection
 * abandons an older load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    /// <summary>
    /// View model for the HOB Report Manager start page.
    /// </summary>
    public class HOBReportManagerStartItemHOBGroupViewModel : DetailViewModel<UserVesselHierarchyItem>
    {
        #region Private Fields

        /// <summary>
        /// Set only by Refresh, from a hierarchy item with a non-blank identifier; CanSearch
        /// requires it and every request carries it.
        /// </summary>
        private string _hobGroupId;
        /// <summary>
        /// Supplied by the constructor; NavigateToVesselReportDetails hands it the entity of the
        /// chosen row.
        /// </summary>
        private Action<HobReportsVesselDetailsResponse> _navigateVesselReportDetailsView;
        private string _hobGroupName;
        private SpecialisedObservableCollection<SearchableDropDownItem> _statusList;
        private HobReportsVesselDetailsCollectionViewModel _groupReportVesselDetailsList;
        /// <summary>
        /// Identifiers of the statuses the service marked as default when the list was last built;
        /// Clear reselects exactly these.
        /// </summary>
        private List<string> _defaultSelectedStatusList;
        private RelayCommand<object> _onGroupChangeCommand;
        /// <summary>
        /// While true, OnStatusSelectionChanged does nothing, so the IsSelected changes it makes
        /// itself are not handled again as new input.
        /// </summary>
        private bool _skipOnSelectedChanged = false;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<HobReportsVesselDetailsResponseViewModel> _navigateToVesselReportDetailsCommand;
        /// <summary>
        /// Starts true and is changed only by OnGridGroupingChanged.
        /// </summary>
        private bool _showReportDetails = true;
        /// <summary>
        /// Holds the grid last passed to OnGroupChangeCommand.
        /// </summary>
        private Telerik.Windows.Controls.RadGridView _hobGrid = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set Show Report Details field details.
        /// </summary>
        public bool ShowReportDetails
        {
            get { return _showReportDetails; }
            set { Set(() => ShowReportDetails, ref _showReportDetails, value); }
        }

        /// <summary>
        /// Gets or sets HOBGroupName label.
        /// </summary>
        public string HOBGroupName
        {
            get => _hobGroupName;
            set => Set(() => HOBGroupName, ref _hobGroupName, value);
        }

        /// <summary>
        /// Gets or sets status list.
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> StatusList
        {
            get => _statusList;
            set => Set(() => StatusList, ref _statusList, value);
        }

        /// <summary>
        /// Gets or sets report status collection.
        /// </summary>
        public HobReportsVesselDetailsCollectionViewModel GroupReportVesselDetailsList
        {
            get => _groupReportVesselDetailsList;
            set
            {
                Set(
                    () => GroupReportVesselDetailsList,
                    ref _groupReportVesselDetailsList,
                    value);
            }
        }

        /// <summary>
        /// Get OnGroupChanged command details.
        /// </summary>
        public RelayCommand<object> OnGroupChangeCommand
        {
            get
            {
                return _onGroupChangeCommand
                          ?? (_onGroupChangeCommand = new RelayCommand<object>(OnGridGroupingChanged));
            }
        }
        /// <summary>
        /// Handles the GroupChanged event of the grid.
        /// </summary>
        /// <param name="obj">The grid.</param>
        private void OnGridGroupingChanged(object obj)
        {
            _hobGrid = obj as Telerik.Windows.Controls.RadGridView;
            List<ColumnGroupDescriptor> groupDescriptors = new List<ColumnGroupDescriptor>();
            if (_hobGrid.GroupDescriptors != null)
            {
                var gvCollection = _hobGrid.GroupDescriptors;

                foreach (var filterItem in gvCollection)
                {

                    groupDescriptors.Add(filterItem as ColumnGroupDescriptor);

                }

                // ShowReportDetails becomes true only when one active grouping is labelled
                // "Report". Grouping by "Vessel" alone gives false, and grouping by "Vessel" and
                // "Report" gives true. When no grouping remains, the value is left unchanged.
                if (groupDescriptors != null && groupDescriptors.Any())
                    ShowReportDetails = groupDescriptors.Any(
                        x => x.DisplayContent.ToString() == "Report");
            }
        }
        /// <summary>
        /// Get search command details.
        /// </summary>
        public RelayCommand SearchCommand
        {
            // Enabled only while CanSearch holds; RaiseCommandChanges makes the UI ask again.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        /// <summary>
        /// Get clear command details.
        /// </summary>
        public RelayCommand ClearCommand
        {
            // Has no CanExecute check, so it is always enabled.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        /// <summary>
        /// Get navigate to the vesel report details command.
        /// </summary>
        public RelayCommand<HobReportsVesselDetailsResponseViewModel> NavigateToVesselReportDetailsCommand
        {
            get
            {
                return _navigateToVesselReportDetailsCommand
                       ?? (_navigateToVesselReportDetailsCommand = new RelayCommand<HobReportsVesselDetailsResponseViewModel>(
                               NavigateToVesselReportDetails));
            }
        }

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="HOBReportManagerStartItemHOBGroupViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">Navigation context.</param>
        /// <param name="navigateVesselReportDetailsView">Vesel view model instance</param>
        public HOBReportManagerStartItemHOBGroupViewModel(
            INavigationContext navigationContext,
            Action<HobReportsVesselDetailsResponse> navigateVesselReportDetailsView)
            : base(navigationContext)
        {
            // This instance is kept for the view model's life; Search and Refresh only replace its
            // Request and reload it.
            GroupReportVesselDetailsList = new HobReportsVesselDetailsCollectionViewModel(NavigationContext);
            _navigateVesselReportDetailsView = navigateVesselReportDetailsView;
        }

        #endregion

        #region Methods


        /// <summary>
        /// Navigate to the vessel report details view
        /// </summary>
        /// <param name="hobReportsVesselDetails">Hob report vessel detail.</param>
        private void NavigateToVesselReportDetails(HobReportsVesselDetailsResponseViewModel hobReportsVesselDetails)
        {
            // Does nothing when there is no callback, no row, or a row without an entity.
            if (_navigateVesselReportDetailsView != null && hobReportsVesselDetails != null && hobReportsVesselDetails.Entity != null)
            {
                _navigateVesselReportDetailsView(hobReportsVesselDetails.Entity);
            }
        }
        /// <summary>
        /// Gets request for collection.
        /// </summary>
        /// <returns>Hob collection request.</returns>
        private HobReportsVesselDetailsRequest GetRequestForHOBCollection()
        {
            HobReportsVesselDetailsRequest contract = new HobReportsVesselDetailsRequest();
            // Either a comma-joined list of ids or null when nothing is selected.
            contract.ReportStatusIds = GetSelectedStatusesFromStatusList();
            contract.HobGroupId = _hobGroupId;
            // hob item will be 1800 at a time
            contract.PageNumber = 1;
            // Only page 1 is asked for here and no later page is requested.
            contract.PageSize = 1800;
            return contract;
        }
        /// <summary>
        /// Get Status list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>The task loading the status list.</returns>
        private async Task GetStatusList(CancellationToken token)
        {
            List<HOBReportStatus> statusList = null;
            // Paired with RemoveIsBusy in the finally block, so the busy state is released on
            // success, on cancellation and on any other exception.
            AddIsBusy();

            try
            {
                statusList = await VMService.DataService.CrewHOBService.GetHOBReportStatusList(token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled load leaves StatusList as it was.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Skipped after a cancellation, so the newer load decides the list.
            SetStatusList(statusList);
        }
        /// <summary>
        /// Sets the status list.
        /// </summary>
        /// <param name="statusList">The status list.</param>
        private void SetStatusList(List<HOBReportStatus> statusList)
        {
            // The old list is cleaned up first. If the service returns null or no statuses,
            // StatusList stays null, which disables Search and gives requests no status ids.
            if (StatusList != null)
            {
                StatusList.Cleanup();
                StatusList = null;
            }

            if (statusList != null && statusList.Any())
            {
                // The "All Status" entry comes first and uses that same string for all three
                // texts. Its callback passes that string, so OnStatusSelectionChanged can tell it
                // apart from the real statuses.
                StatusList = new SpecialisedObservableCollection<SearchableDropDownItem>
                             {
                                 new SearchableDropDownItem(() => OnStatusSelectionChanged("All Status"))
                                 {
                                     Identifier = "All Status",
                                     Description = "All Status",
                                     LongDescription = "All Status"
                                 }
                             };

                // One item per service status, preselected when HRS_DEFAULT is true; a null
                // HRS_DEFAULT counts as not selected.
                StatusList.AddRange(statusList.Select(
                                             status => new SearchableDropDownItem(() => OnStatusSelectionChanged(status.HRS_ID))
                                                       {
                                                           Identifier = status.HRS_ID,
                                                           Description = status.HRS_NAME,
                                                           LongDescription = status.HRS_NAME,
                                                           IsSelected = status.HRS_DEFAULT.GetValueOrDefault()
                                                       }));

                // Captured before OnStatusSelectionChanged runs, while "All Status" is still
                // unselected, so it holds only the service defaults.
                _defaultSelectedStatusList = StatusList.Where(x => x.IsSelected)
                    .Select(x => x.Identifier).ToList();
                // Called without an id, so the last branch runs: "All Status" is ticked only if
                // every real status is a default, and SelectedItemCount is set.
                OnStatusSelectionChanged();
            }
        }
        /// <summary>
        /// Status selection changed
        /// </summary>
        /// <param name="statusId">The status id.</param>
        private void OnStatusSelectionChanged(string statusId = null)
        {
            if (StatusList != null && StatusList.Any()
                && !_skipOnSelectedChanged)
            {
                // The "All Status" entry is found by its Description, not its Identifier.
                SearchableDropDownItem allItem = StatusList.FirstOrDefault(x => Equals(x.Description, "All Status"));

                // Ticking "All Status" selects every item. The count leaves out the synthetic
                // entry, so four statuses plus "All Status" gives a count of 4.
                if (allItem != null && allItem.IsSelected && Equals(statusId, "All Status"))
                {
                    _skipOnSelectedChanged = true;
                    StatusList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = StatusList.Count() - 1;
                }
                else if (allItem != null && !allItem.IsSelected && Equals(statusId, "All Status"))
                {
                    // Unticking "All Status" clears every item and sets the count to 0.
                    _skipOnSelectedChanged = true;
                    StatusList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = 0;
                }
                else if (!Equals(statusId, "All Status"))
                {
                    // For any other change, including a null id, "All Status" is ticked only when
                    // real statuses exist and all are ticked. Three of four ticked gives "All
                    // Status" unticked and a count of 3. All four ticked gives 5 − 1 = 4.
                    var rest = StatusList.Where(x => !Equals(x.Description, "All Status")).ToList();
                    _skipOnSelectedChanged = true;
                    allItem.IsSelected = rest.Any() && rest.All(x => x.IsSelected);
                    _skipOnSelectedChanged = false;
                    StatusList.SelectedItemCount = allItem.IsSelected ? StatusList.Count() - 1 : StatusList.Count(x => x.IsSelected);
                }

                // The command states depend on the selection, so they are refreshed after every
                // handled change.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets the selected status ids.
        /// </summary>
        /// <returns>The selected status ids.</returns>
        private string GetSelectedStatusesFromStatusList()
        {
            // Returns null when nothing is selected. Otherwise it joins the selected identifiers,
            // leaving out "All Status": with A, B and "All Status" selected it returns "A,B".
            return StatusList == null || StatusList.All(x => !x.IsSelected)
                           ? null
                           : string.Join(",", StatusList.Where(
                                             x => x.IsSelected
                                                  && !string.Equals(x.Identifier, "All Status"))
                                         .Select(x => x.Identifier));
        }

        /// <summary>
        /// Raise the commands.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // The commands are created lazily, so only those already created are notified.
            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();

            if (_clearCommand != null)
                _clearCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Determines whether the search can be run.
        /// </summary>
        /// <returns>True when a group and at least one status are selected.</returns>
        private bool CanSearch()
        {
            // Any selected item counts here, including the "All Status" entry.
            return !String.IsNullOrWhiteSpace(_hobGroupId)
                   && GroupReportVesselDetailsList != null
                   && StatusList != null
                   && StatusList.Any(status => status.IsSelected);
        }

        /// <summary>
        /// Search the grid.
        /// </summary>
        public async void Search()
        {
            // The request is built from the current selection before reloading. The rows are reset
            // first, so RefreshItems loads with the new criteria into an empty collection.
            if (CanSearch())
            {
                GroupReportVesselDetailsList.Request = GetRequestForHOBCollection();
                GroupReportVesselDetailsList.Reset();
                await GroupReportVesselDetailsList.RefreshItems();
                GroupReportVesselDetailsList.Refresh();
            }
        }

        /// <summary>
        /// Clear the search criteria.
        /// </summary>
        private void Clear()
        {
            if (StatusList != null && StatusList.Any())
            {
                // All items are cleared and then only the defaults are reselected. "All Status" is
                // never among the defaults, so it ends up unselected.
                StatusList.ForEach(status => status.IsSelected = false);
                StatusList.ForEach(
                    status =>
                    {
                        if (_defaultSelectedStatusList != null && _defaultSelectedStatusList.Any(x => x == status.Identifier))
                            status.IsSelected = true;
                    });
                StatusList.SelectedItemCount = StatusList.Where(x => x.IsSelected).Count();
            }

            // The result rows and their selected count are emptied but not reloaded; a later
            // Search or Refresh fills them again.
            if (GroupReportVesselDetailsList != null)
            {
                GroupReportVesselDetailsList.Reset();
                GroupReportVesselDetailsList.SelectedItemCount = 0;
            }

            // The selection just changed, so Search and Clear are re-evaluated.
            RaiseCommandChanges();
        }
        /// <summary>
        /// User selection changed and the details must be refreshed.
        /// </summary>
        /// <param name="parameter">The selected item.</param>
        public override async void Refresh(object parameter)
        {
            UserVesselHierarchyItem details = parameter as UserVesselHierarchyItem;

            // A parameter that is not a hierarchy item, or that has a blank identifier, keeps the
            // previous group, so the last group is reloaded.
            if (details != null && details.Entity != null && !string.IsNullOrWhiteSpace(details.Entity.Identifier))
            {
                _hobGroupId = details.Entity.Identifier;
                HOBGroupName = details.Entity.DisplayText;
            }

            // Until a group has been set, nothing is loaded and only the base Refresh runs.
            if (!String.IsNullOrWhiteSpace(_hobGroupId))
            {
                // Creating the new token cancels the previous load's, so a slower earlier status
                // load cannot overwrite this one.
                CancellationToken token = CreateCurrentCancelationToken();

                // update status list
                await GetStatusList(token);

                // GetStatusList returns quietly when cancelled, so the token is checked here. This
                // stops a superseded Refresh before it fetches rows for the old group.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // update report detail list
                if (GroupReportVesselDetailsList != null && GroupReportVesselDetailsList.Any())
                {
                    // Unlike Search, the rows are reset only when some already exist.
                    GroupReportVesselDetailsList.Reset();
                }

                // Built after the status list was replaced, so it uses the new group's default
                // statuses.
                GroupReportVesselDetailsList.Request = GetRequestForHOBCollection();
                await GroupReportVesselDetailsList.RefreshItems();
                GroupReportVesselDetailsList.Refresh();
            }

            // Reached unless a newer Refresh cancelled this one during the status load.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans the report view model.
        /// </summary>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, bypassing the property setters, so no
            // change notifications are raised during cleanup.
            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }

            if (_groupReportVesselDetailsList != null)
            {
                // The rows are emptied before the reference is dropped.
                _groupReportVesselDetailsList.Clear();
                _groupReportVesselDetailsList = null;
            }

            if (_defaultSelectedStatusList != null)
            {
                _defaultSelectedStatusList.Clear();
                _defaultSelectedStatusList = null;
            }

            _navigateToVesselReportDetailsCommand = null;

            if (_navigateVesselReportDetailsView != null)
            {
                // Each delegate in the invocation list is removed before the field is nulled.
                foreach (Action<HobReportsVesselDetailsResponse> handler in _navigateVesselReportDetailsView.GetInvocationList())
                {
                    _navigateVesselReportDetailsView -= handler;
                }

                _navigateVesselReportDetailsView = null;
            }

            // The getters would build new commands if the commands were read again after cleanup.
            _searchCommand = null;
            _clearCommand = null;
            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
