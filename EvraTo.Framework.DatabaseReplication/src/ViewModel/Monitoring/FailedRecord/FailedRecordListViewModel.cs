/*
 * Drives a screen that searches replication failed records (conflicts) by site, table, status,
 * dates, SQL error code, operation type and retry-exceeded flag, on either the hub or the vessel
 * side. Initialise builds the two lookup controls, the filter wrapper, the result collection and
 * the option lists, then SetOnHubDetails resets the filters and starts an asynchronous status-list
 * load whose task is kept in _statusListFillTask. Each change on CurrentFilter re-evaluates the
 * search command. A search pushes the filter's entity into FailedRecordList and refreshes it, and
 * the refresh's completion decides whether the pending columns show. Refresh with navigation data
 * preselects a site, waits for the status load, picks the Failed status and searches; Cleanup
 * unhooks the search-text handlers and releases the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.DatabaseReplication.Lookups;
using EvraTo.Framework.DatabaseReplication.Data;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord
{
    public class FailedRecordListViewModel : BaseNavigationViewModel
    {
        #region Field Members

        /// <summary>
        /// Starts true, so a vessel search asks for pending conflicts unless the user changes it.
        /// </summary>
        private bool _isPendingConflict = true;
        private bool _isOnHub;
        /// <summary>
        /// Starts true and is recomputed by FailedRecordRefreshCompleted after each list refresh.
        /// </summary>
        private bool _showPendingColumns = true;
        /// <summary>
        /// Holds the latest status-list load started by SetOnHubDetails, so
        /// SelectFailedStatusAndSearchAsync can await it before choosing a status.
        /// </summary>
        private Task _statusListFillTask;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value indicating if user selected conflict on vessel or hub.
        /// </summary>
        public bool IsOnHub
        {
            get
            {
                return _isOnHub;
            }

            set
            {
                // MvvmLight's Set returns true only when the value actually changed, so assigning
                // the current value does not clear the filters or reload statuses.
                if (Set(() => IsOnHub, ref _isOnHub, value))
                {
                    SetOnHubDetails();
                }
            }
        }

        private TableNameLookupControlViewModel _tableNameLookupControl;
        public TableNameLookupControlViewModel TableNameLookupControl
        {
            get
            {
                return _tableNameLookupControl;
            }

            set
            {
                Set(() => TableNameLookupControl, ref _tableNameLookupControl, value);
            }
        }

        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;

        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get
            {
                return _siteListLookupControl;
            }

            set
            {
                Set(() => SiteListLookupControl, ref _siteListLookupControl, value);
            }
        }

        private SpecialisedObservableCollection<Lookup> _statusList;

        public SpecialisedObservableCollection<Lookup> StatusList
        {
            get
            {
                return _statusList;
            }

            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        private List<FailedRecordType> _operationList;

        public List<FailedRecordType> OperationList
        {
            get
            {
                return _operationList;
            }

            set
            {
                Set(() => OperationList, ref _operationList, value);
            }
        }

        private FailedRecordCollectionViewModel _failedRecordList;

        public FailedRecordCollectionViewModel FailedRecordList
        {
            get
            {
                return _failedRecordList;
            }

            set
            {
                Set(() => FailedRecordList, ref _failedRecordList, value);
            }
        }

        private FailedRecordFilterViewModelWrapper _currentFilter;

        public FailedRecordFilterViewModelWrapper CurrentFilter
        {
            get
            {
                return _currentFilter;
            }

            set
            {
                Set(() => CurrentFilter, ref _currentFilter, value);
            }
        }

        private string _siteListSearchText;

        public string SiteListSearchText
        {
            get
            {
                return _siteListSearchText;
            }

            set
            {
                Set(() => SiteListSearchText, ref _siteListSearchText, value);
            }
        }

        private string _tableNameSearchText;
        public string TableNameSearchText
        {
            get
            {
                return _tableNameSearchText;
            }

            set
            {
                Set(() => TableNameSearchText, ref _tableNameSearchText, value);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if user is Pending Conflict.
        /// </summary>
        public bool IsPendingConflict
        {
            get
            {
                return _isPendingConflict;
            }

            set
            {
                Set(() => IsPendingConflict, ref _isPendingConflict, value);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if the pending columns are shown.
        /// </summary>
        public bool ShowPendingColumns
        {
            get
            {
                return _showPendingColumns;
            }

            set
            {
                Set(() => ShowPendingColumns, ref _showPendingColumns, value);
            }
        }

        private SpecialisedObservableCollection<ConflictRetryExceed> _retryExceedList;

        public SpecialisedObservableCollection<ConflictRetryExceed> RetryExceedList
        {
            get
            {
                return _retryExceedList;
            }

            set
            {
                Set(() => RetryExceedList, ref _retryExceedList, value);
            }
        }

        private RelayCommand _searchFailedRecordCommand;

        /// <summary>
        /// Gets the search Conflict command.
        /// </summary>
        public RelayCommand SearchFailedRecordCommand
        {
            get
            {
                // Created lazily on first access; CanSearchFailedRecords is its can-execute check,
                // re-queried through RaiseCommandChanges.
                return _searchFailedRecordCommand ?? (_searchFailedRecordCommand = new RelayCommand(SearchFailedRecordsDetails, CanSearchFailedRecords));
            }
        }

        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets the Clear Command
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the FailedRecordListViewModel
        /// </summary>
        public FailedRecordListViewModel()
            : base("Conflicts", "Conflicts", new ResourceIcon("ConflictRecords"))
        {
            // The rules only run later, at validation time; they read the lookup controls, which
            // exist only after Initialise.
            AddValidationRules();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs when FailedRecordList reports a finished refresh. Pending columns show on the hub
        /// whatever the pending flag is, and on a vessel only for a pending search; a vessel search
        /// with IsPendingConflict false hides them.
        /// </summary>
        private void FailedRecordRefreshCompleted()
        {
            if (IsOnHub)
            {
                ShowPendingColumns = true;
            }
            else if (IsPendingConflict)
            {
                ShowPendingColumns = true;
            }
            else if (!IsPendingConflict)
            {
                ShowPendingColumns = false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Add validation rule for the text
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule is keyed by the property name and returns an error text or null. Text
            // typed into the site box without picking an item fails, so Validate() blocks the
            // search until an item is chosen or the text is cleared.
            ValidationRules.Add(GetPropertyName(() => SiteListSearchText), () =>
            {
                ////Check If user has entered text in text box, but not select any item from site lookup control
                if (SiteListLookupControl.SelectedItem == null && !string.IsNullOrEmpty(SiteListSearchText))
                {
                    return "Select valid site or clear input";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => TableNameSearchText), () =>
            {
                ////Check If user has entered text in text box, but not select any item from tablename lookup control
                if (TableNameLookupControl.SelectedItem == null && !string.IsNullOrEmpty(TableNameSearchText))
                {
                    return "Select valid table name or clear input";
                }
                return null;
            });
        }

        /// <summary>
        /// Table Name Lookup Control Selected Item Changed
        /// </summary>
        /// <param name="selectedTable">Selected Table</param>
        private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
        {
            if (CurrentFilter != null)
            {
                // A cleared selection arrives as null and sets TableId to null, removing the table
                // from the filter.
                CurrentFilter.TableId = selectedTable?.TableId;

            }
            // Clearing the text after a selection keeps the table-name validation rule from
            // reporting an error for the text the lookup just consumed.
            TableNameSearchText = null;
        }

        private void TableNameCurrentSearchTextChanged(string searchText)
        {
            if (TableNameLookupControl != null)
            {
                // Copies the control's current search text into the bound property so the
                // validation rule above can compare it against the selection.
                TableNameSearchText = TableNameLookupControl.CurrentTextSearch;
            }
        }

        /// <summary>
        /// Site List Lookup Control Selected Item Changed
        /// </summary>
        /// <param name="selectedSite">Selected Site</param>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            // The filter's SiteId takes the site's SiteNo, not its SiteId; a null item or entity
            // clears it.
            CurrentFilter.SiteId = (selectedSite != null && selectedSite.Entity != null) ? selectedSite.Entity.SiteNo : null;
            SiteListSearchText = null;
        }

        private void SiteCurrentSearchTextChanged(string searchText)
        {
            if (SiteListLookupControl != null)
            {
                SiteListSearchText = SiteListLookupControl.CurrentTextSearch;
            }
        }

        /// <summary>
        /// set On Hub Details
        /// </summary>
        private void SetOnHubDetails()
        {
            // Clearing runs first so that results, selections and filter values from the other
            // side do not carry over.
            ClearFilters();
            CurrentFilter.IsOnHub = IsOnHub;

            ////Always show pending records on Hub
            IsPendingConflict = true;
            // Tells the result collection which side is shown, the reverse of IsOnHub.
            FailedRecordList.IsOnVesselSelected = !IsOnHub;

            if (StatusList != null)
            {
                // Old entries are removed before the new load so statuses from the two sides never
                // mix; FillStatusListAsync appends to this same collection.
                StatusList.Clear();
            }

            // Not awaited here; the task is stored so a later Refresh can wait for the list. The
            // hub loads with flag "O", a vessel with "V".
            _statusListFillTask = IsOnHub ? FillStatusListAsync("O") : FillStatusListAsync("V");
        }

        /// <summary>
        /// Clear Filters
        /// </summary>
        private void ClearFilters()
        {
            if (CurrentFilter != null)
            {
                CurrentFilter.ResetSearchFilter();
            }

            // Only resets the result list when it already holds items.
            if (FailedRecordList != null && FailedRecordList.Any())
            {
                FailedRecordList.Reset();
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
            }

            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.SelectedItem = null;
            }
        }

        /// <summary>
        /// Clear Details
        /// </summary>
        private void ClearDetails()
        {
            // ClearFilters only drops selections; here the lookups are also cleared, TableId is
            // nulled and both search texts are emptied. This runs after the lookups are cleared so
            // the validation rules find no stray text.
            ClearFilters();

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Clear();
            }

            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.Clear();
            }

            if (CurrentFilter != null)
            {
                CurrentFilter.TableId = null;
            }

            SiteListSearchText = null;
            TableNameSearchText = null;
        }

        /// <summary>
        /// Current Filter property change delegate
        /// </summary>
        /// <param name="sender">Sender invoking delegate</param>
        /// <param name="evenetArgument">Property changed event argument</param>
        private void CurrentFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs evenetArgument)
        {
            // When FromDate is cleared while ToDate is still set, ToDate is cleared too. That
            // assignment raises this handler again with PropertyName ToDate, which fails this
            // test, so there is no loop.
            if (evenetArgument.PropertyName == GetPropertyName(() => CurrentFilter.FromDate) && (CurrentFilter.FromDate == null && CurrentFilter.ToDate != null))
            {
                CurrentFilter.ToDate = null;
            }

            // Every filter change re-queries whether the search command may run.
            RaiseCommandChanges();
        }

        /// <summary>
        /// True when the filter exists and at least one criterion is set. The date clause holds
        /// whenever FromDate is set, so ToDate alone does not enable a search. The type and
        /// retry-exceeded clauses count as set when their ToString text is not blank.
        /// </summary>
        bool CanSearchFailedRecords()
        {
            if (CurrentFilter != null && ( //// Atleast one filter should be selected to search from database
                  !string.IsNullOrWhiteSpace(CurrentFilter.SiteId) // Site No 
                  || CurrentFilter.FailedRecordStatusId != null // Failed Recored Status
                  || (CurrentFilter.TableId != null || !string.IsNullOrWhiteSpace(CurrentFilter.PrimaryKeyValue)) // TableId,Primary Key
                  // Failed Reocrds from date
                  || (CurrentFilter.FromDate != null || (CurrentFilter.FromDate != null && CurrentFilter.ToDate != null))
                  // Failed Records SQL Error Code
                  || !string.IsNullOrWhiteSpace(CurrentFilter.SqlErrorCode)
                  ////FailedRecordTypeId
                  || !string.IsNullOrWhiteSpace(CurrentFilter.FailedRecordTypeId.ToString())
                  ////RetryExceededRecords
                  || !string.IsNullOrWhiteSpace(CurrentFilter.ConflictRetryExceed.ToString())))
            {
                return true;
            }

            return false;
        }

        void SearchFailedRecordsDetails()
        {
            // The can-execute check is repeated because this also runs from
            // SelectFailedStatusAndSearchAsync, outside the command; Validate() applies the lookup
            // text rules.
            if (CanSearchFailedRecords() && Validate())
            {
                if (FailedRecordList != null)
                {
                    FailedRecordList.Reset();
                }
                else
                {
                    // The list can be null after Cleanup or if it was never created, so a fresh
                    // one is built before use.
                    FailedRecordList = new FailedRecordCollectionViewModel(NavigationContext, null);
                }

                FailedRecordList.IsOnVesselSelected = !IsOnHub;

                if (IsOnHub)
                {
                    // The hub ignores the pending/other split and sends null. A vessel sends
                    // Pending or Other from IsPendingConflict.
                    CurrentFilter.Entity.ConflictPendingOrOther = null;
                }
                else
                {
                    CurrentFilter.Entity.ConflictPendingOrOther = IsPendingConflict ? ConflictPendingOrOther.Pending : ConflictPendingOrOther.Other;
                }

                // Filters are handed over before Refresh so the reload uses the criteria just set.
                FailedRecordList.SetFilters(CurrentFilter.Entity);
                FailedRecordList.Refresh();
            }
        }

        /// <summary>
        /// Fills the failed record status list for the vessel or office side
        /// </summary>
        private async Task FillStatusListAsync(string type)
        {
            // The previous token is released and a new one created before the call, and the new
            // token is passed to the lookup request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // StatusId is fixed; VesOrOfficeFlag is the "O" or "V" passed in by SetOnHubDetails.
            LookupTableDataRequest request = new LookupTableDataRequest()
            {
                StatusId = 2,
                VesOrOfficeFlag = type
            };

            List<Lookup> statusTempList = null;

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is undone on
            // success, cancellation or any other exception.
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and leaves statusTempList null, so nothing is
                // added. Any other exception propagates after the finally and is held in the
                // stored task.
                statusTempList = await VMService.DataService.ReplicationCoreAPI.GetLookupTableData(request, token);
            }
            catch (OperationCanceledException)
            {
                ////Same operation is performed by more than one user. Cancel silently
            }
            finally
            {
                RemoveIsBusy();
            }

            // StatusList is checked again because Cleanup may have set it to null while the call
            // was awaited.
            if (statusTempList != null && StatusList != null)
            {
                StatusList.AddRange(statusTempList);
            }
        }

        /// <summary>
        /// Waits for the status list to be filled, then selects the Failed status and searches
        /// </summary>
        private async Task SelectFailedStatusAndSearchAsync()
        {
            // Waits for the load started by the latest SetOnHubDetails, if any, so the Failed
            // status can be found in the list.
            if (_statusListFillTask != null)
            {
                await _statusListFillTask;
            }

            // Cleanup may have run during the wait, leaving these null.
            if (CurrentFilter == null || StatusList == null)
            {
                return;
            }

            // Selects the first status whose Identifier equals the key value of
            // FailedRecordStatus.Failed, or null when none matches. The search below can still run
            // on the other criteria.
            CurrentFilter.SelectedFailedRecordStatus = StatusList.FirstOrDefault(x => object.Equals(x.Identifier, FailedRecordStatus.Failed.GetKeyValue()));

            SearchFailedRecordsDetails();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Refresh Failed Records
        /// </summary>
        /// <param name="parameter">Dictionary Object containing navigation Data</param>
        protected override void Refresh(object parameter)
        {
            // A null parameter leaves the screen as it is. Otherwise the parameter must be a
            // Dictionary<string, object> holding an int under "SiteId"; a different type, a
            // missing key or a non-int value throws at the lookup or cast below.
            if (parameter != null)
            {
                // ClearDetails empties the previous search first. If IsOnHub was true, setting it
                // false then runs SetOnHubDetails, which clears again and starts a vessel status
                // load. If it was already false, the earlier load task stays the one awaited.
                ClearDetails();
                ////Always show pending records For selected vessel
                IsOnHub = false;
                IsPendingConflict = true;

                Dictionary<string, object> navigationData = parameter as Dictionary<string, object>;
                int siteId = (int)navigationData["SiteId"];
                // VesselName and VesselId are optional; a missing key or a non-string value gives
                // null.
                string vesselname = navigationData.ContainsKey("VesselName") ? navigationData["VesselName"] as string : null;
                string vesselId = navigationData.ContainsKey("VesselId") ? navigationData["VesselId"] as string : null;

                if (SiteListLookupControl != null)
                {
                    // A synthetic item built from the navigation values is set as the site
                    // selection; SiteNo comes from VesselId.
                    SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteDetail>()
                    {
                        Entity = new SiteDetail()
                        {
                            SiteId = siteId,
                            SiteName = vesselname,
                            SiteNo = vesselId
                        }
                    };
                }

                // "UnProcessedFailedRecords" sets the retry-exceeded filter to Yes. Another
                // section name leaves that filter untouched here, and no section name clears it.
                if (navigationData.ContainsKey("SectionName"))
                {
                    string section = navigationData["SectionName"] as string;

                    if (section != null && section == "UnProcessedFailedRecords")
                    {
                        CurrentFilter.ConflictRetryExceed = ConflictRetryExceed.Yes;
                    }
                }
                else
                {
                    CurrentFilter.ConflictRetryExceed = null;
                }

                // The list is filled asynchronously after a view switch, so the Failed status is
                // picked and the search run once that fill has finished.
                _ = SelectFailedStatusAndSearchAsync();
            }
        }

        #endregion

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed. RaiseCanExecuteChanged makes
            // bound controls re-run CanSearchFailedRecords before the base raises its own
            // commands.
            if (SearchFailedRecordCommand != null)
            {
                SearchFailedRecordCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Order matters: SetOnHubDetails, called last, dereferences CurrentFilter and
        /// FailedRecordList without null checks. StatusList must exist before the load finishes or
        /// its results are dropped.
        /// </summary>
        protected override void Initialise()
        {
            // The selection callbacks are passed in at construction; the search-text events are
            // subscribed separately and unsubscribed again in Cleanup.
            TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);

            TableNameLookupControl.OnCurrentSearchTextChanged += TableNameCurrentSearchTextChanged;

            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);

            SiteListLookupControl.OnCurrentSearchTextChanged += SiteCurrentSearchTextChanged;

            FailedRecordList = new FailedRecordCollectionViewModel(NavigationContext, null);
            // Only this instance gets the refresh-complete handler that updates
            // ShowPendingColumns.
            FailedRecordList.OnRefreshComplete += FailedRecordRefreshCompleted;

            CurrentFilter = new FailedRecordFilterViewModelWrapper(new FailedRecordFilter(), NavigationContext, false)
            {
                IsOnHub = false
            };
            CurrentFilter.PropertyChanged += CurrentFilter_PropertyChanged;

            RetryExceedList = new SpecialisedObservableCollection<ConflictRetryExceed>();

            // Lists every value of ConflictRetryExceed, in the enum's order.
            foreach (var item in Enum.GetValues(typeof(ConflictRetryExceed)))
            {
                RetryExceedList.Add((ConflictRetryExceed)item);
            }

            // The operation choices are Data and Schema only.
            OperationList = new List<FailedRecordType>();
            OperationList.Add(FailedRecordType.Data);
            OperationList.Add(FailedRecordType.Schema);

            StatusList = new SpecialisedObservableCollection<Lookup>();

            ////Show conflicts records on Vessel by default
            SetOnHubDetails();
        }

        /// <summary>
        /// Cleanup after on deactivation
        /// </summary>
        public override void Cleanup()
        {
            // Items are cleaned before the collection itself, then the reference is dropped.
            if (FailedRecordList != null)
            {
                FailedRecordList.CleanupItems();
                FailedRecordList.Cleanup();
                FailedRecordList = null;
            }

            if (SiteListLookupControl != null)
            {
                // The search-text handlers are unhooked before the controls are cleaned so no late
                // event reaches this view model.
                SiteListLookupControl.OnCurrentSearchTextChanged -= SiteCurrentSearchTextChanged;
                SiteListLookupControl.CleanupItems();
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.OnCurrentSearchTextChanged -= TableNameCurrentSearchTextChanged;
                TableNameLookupControl.Cleanup();
                TableNameLookupControl = null;
            }

            if (OperationList != null)
            {
                OperationList.Clear();
                OperationList = null;
            }

            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (CurrentFilter != null)
            {
                CurrentFilter.Cleanup();
                CurrentFilter = null;
            }

            if (RetryExceedList != null)
            {
                RetryExceedList.Cleanup();
                RetryExceedList = null;
            }

            // Nulling the backing fields makes the command getters build new commands if they are
            // read again.
            _searchFailedRecordCommand = null;
            _clearCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
    }
}
