/*
 * Drives the garbage record book screen in one of four modes, chosen by the
 * EnvironmentalManagementParameter passed to RefreshAsync: approve, sign off, reopen and log view.
 * RefreshAsync sets the title and column flags, then loads the rows, a lock or open-event date,
 * the vessel header and the current user in parallel. GetGarbageEventDataList picks the record
 * status to fetch for the mode and attaches the matching selection handler to each loaded row.
 * Those handlers keep each selection an unbroken run of rows, either refusing a click that would
 * leave a gap or filling the gap, and they keep the counts and command states current. Approve
 * saves right away, after a confirmation for activated logbooks. Sign off and reopen first open
 * another view and finish only when a messenger message keyed on this instance's ID arrives, using
 * the request stored in _signOffRequest or _reopenRequest; each save broadcasts
 * RefreshEnvBrowsePage and closes the screen on success.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

    /// <summary>
    /// Relies on inherited members for ID, Title, NavigationContext, VMService, IsVesselView, the
    /// busy counter, the current cancellation token and CloseAfterSave. Each async load and save
    /// here brackets its service call with AddIsBusy and RemoveIsBusy.
    /// </summary>
    public class GarbageRecordBookActionsNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Tri-state guard. It is set to true only while the IsSignOffSelected setter is clearing
        /// rows, so OnSignOffSelectionChanged skips its ordering checks for those programmatic
        /// changes. Afterwards it is reset to null, never to false, and the handler only tests for
        /// != true.
        /// </summary>
        private bool? _isAllSignOffRecordUnselected;
        /// <summary>
        /// Built by Reopen before the reopen view opens, with an empty detail list. ReopenList
        /// fills it only when the comment message arrives, so ReopenList depends on Reopen having
        /// run first on this instance.
        /// </summary>
        private EnvironmentGarbageLogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff and kept until a bool arrives on the CompleteSignOff token. The save
        /// then sends this stored request rather than reading the selection again.
        /// </summary>
        private EnvironmentGarbageLogbookDetailRequest _signOffRequest;
        private bool _isForLogOrSignOff;
        private ProgressIndicator _progress;
        private int _detailCount;
        private User _loginBy;
        private EnvironmentalManagementParameter _envParameter;
        private bool _isSignOffSelected;
        private bool _isSignOffAllEnable;
        /// <summary>
        /// Start date of the last approve-selected row, maintained by OnApproveSelectionChanged and
        /// sent as the approval cut-off.
        /// </summary>
        private DateTime? _startDateTime;
        /// <summary>
        /// Filled by GetElectronicLogbookLockDate. For a logbook that is not activated, it becomes
        /// InactiveLogbookStartDate in the approve and reopen requests.
        /// </summary>
        private DateTime? _lastSignOffDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<EnvironmentGarbageLogbookResponseViewModel> _garbageEventDataList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The three counts are recomputed from row status and approve selection, both after each
        /// load and after each approve click.
        /// </summary>
        private int _approvalCount;
        private int _readyForApproval;
        private int _openCount;
        private bool _isApproverColumnVisible;
        private RelayCommand _signOffCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _approveCommand;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The title starts with the approve wording, and RefreshAsync replaces it once the mode is
        /// known.
        /// </summary>
        public GarbageRecordBookActionsNavigationViewModel()
            : base(title: "Log Book Approve - Garbage Record Book",
                   description: "Log Book Approve - Garbage Record Book",
                   icon: null)
        {
            // Messages sent to this instance's ID carry a record id and reload just that row. The
            // other two tokens resume a sign off or reopen started by SignOff or Reopen, and
            // Cleanup must unregister these same three pairs.
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Messenger.Default.Register<bool>(this, $"{ID}CompleteSignOff", CompleteSignOff);
            Messenger.Default.Register<string>(this, $"{ID}Reopen", ReopenList);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Only RefreshAsync sets this, and only to true for sign off and log view; it is never
        /// reset for other modes.
        /// </summary>
        public bool IsForLogOrSignOff
        {
            get
            {
                return _isForLogOrSignOff;
            }

            set
            {
                Set(() => IsForLogOrSignOff, ref _isForLogOrSignOff, value);
            }
        }

        /// <summary>
        /// Set by CreateProgess for a print export and cleared again by CleanupProgess.
        /// </summary>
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

        public int DetailCount
        {
            get
            {
                return _detailCount;
            }

            set
            {
                Set(() => DetailCount, ref _detailCount, value);
            }
        }

        /// <summary>
        /// Set on every refresh. Most methods here read it without a null check, so they expect
        /// RefreshAsync to have run first.
        /// </summary>
        public EnvironmentalManagementParameter EnvParameter
        {
            get
            {
                return _envParameter;
            }

            set
            {
                Set(() => EnvParameter, ref _envParameter, value);
            }
        }

        public bool IsSignOffSelected
        {
            get
            {
                return _isSignOffSelected;
            }

            set
            {
                // Set returns false when the value is unchanged, so writing the same value does
                // not touch the rows. OnSignOffSelectionChanged writes the backing field directly,
                // so it can show the select-all state without triggering this bulk change.
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    var isSelectAll = _isSignOffSelected;
                    // When clearing, the guard flag is raised so the per-row ordering checks do
                    // not revert these deselections, and rows are cleared from the latest start
                    // date down. Deleted rows and rows already updated are left as they are.
                    if (GarbageEventDataList != null && GarbageEventDataList.Any(x => !x.IsDeleted && !x.IsRecordUpdated) && !isSelectAll)
                    {
                        _isAllSignOffRecordUnselected = true;
                        GarbageEventDataList.Where(x => !x.IsDeleted && !x.IsRecordUpdated).OrderByDescending(z => z.StartDate).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (GarbageEventDataList != null && GarbageEventDataList.Any(x => !x.IsDeleted && !x.IsRecordUpdated) && isSelectAll)
                    {
                        // Selecting runs from the earliest start date up. When the list is in
                        // start-date order, every earlier eligible row is therefore already
                        // checked when a row reports its change, and the gap check in
                        // OnSignOffSelectionChanged passes without the guard.
                        GarbageEventDataList.Where(x => !x.IsDeleted && !x.IsRecordUpdated).OrderBy(z => z.StartDate).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }

                    // Reset on every path, including when no row was eligible.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        public bool IsSignOffAllEnable
        {
            get
            {
                return _isSignOffAllEnable;
            }

            set
            {
                Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value);
            }
        }

        public DateTime? StartDateTime
        {
            get
            {
                return _startDateTime;
            }

            set
            {
                Set(() => StartDateTime, ref _startDateTime, value);
                // A change of cut-off re-evaluates SignOffCommand through RaiseCommandChanges.
                RaiseCommandChanges();
            }
        }

        public DateTime? LastSignOffDate
        {
            get
            {
                return _lastSignOffDate;
            }

            set
            {
                Set(() => LastSignOffDate, ref _lastSignOffDate, value);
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
                // Both date setters refresh Print, Clear and Search. The backing command fields
                // stay null until their property is first read, which is why these checks test the
                // fields.
                if (_printCommand != null)
                {
                    _printCommand.RaiseCanExecuteChanged();
                }
                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }
                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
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
                if (_printCommand != null)
                {
                    _printCommand.RaiseCanExecuteChanged();
                }
                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }
                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Replaced wholesale on a full load and edited in place on a single-record reload.
        /// Selection handlers are attached per row in GetGarbageEventDataList.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentGarbageLogbookResponseViewModel> GarbageEventDataList
        {
            get
            {
                return _garbageEventDataList;
            }

            set
            {
                Set(() => GarbageEventDataList, ref _garbageEventDataList, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public int ApprovalCount
        {
            get
            {
                return _approvalCount;
            }

            set
            {
                Set(() => ApprovalCount, ref _approvalCount, value);
            }
        }

        public int ReadyForApproval
        {
            get
            {
                return _readyForApproval;
            }

            set
            {
                Set(() => ReadyForApproval, ref _readyForApproval, value);
            }
        }

        public int OpenCount
        {
            get
            {
                return _openCount;
            }

            set
            {
                Set(() => OpenCount, ref _openCount, value);
            }
        }

        public bool IsApproverColumnVisible
        {
            get
            {
                return _isApproverColumnVisible;
            }
            set
            {
                Set(() => IsApproverColumnVisible, ref _isApproverColumnVisible, value);
            }
        }

        #endregion Public Properties

        #region Private Commands

        public RelayCommand SignOffCommand
        {
            get
            {
                // Commands are created on first read. Code that reads these properties before
                // refreshing them creates them if needed, so their null checks do not skip.
                return _signOffCommand ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff));
            }
        }

        public RelayCommand ReopenCommand
        {
            get
            {
                return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));
            }
        }

        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }

        #endregion Private Commands

        #region Public Methods

        public async override Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;
            if (EnvParameter != null)
            {
                // The first true flag wins, in the order approve, log view, reopen, sign off; with
                // none of them set, the title is empty.
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - Garbage Record Book" : EnvParameter.IsForLogView ? "Log View - Garbage Record Book" : EnvParameter.IsForReopen ? "Log Book Reopen - Garbage Record Book" : EnvParameter.IsForSignOff ? "Log Book Sign Off - Garbage Record Book" : "";
                // The approver column is shown for sign off, reopen and log view, and hidden for
                // approve or when no mode flag is set.
                if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen || EnvParameter.IsForLogView)
                {
                    IsApproverColumnVisible = true;
                }
                else
                {
                    IsApproverColumnVisible = false;
                }
                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }

            // A fresh token is made for this refresh before any load starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The range comes from the parameter first. In log view,
            // GetElectronicLogbookSignOffDate may replace it, so that call is awaited before the
            // row load, which sends these dates in that mode.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;
            if (EnvParameter.IsForLogView)
            {
                await GetElectronicLogbookSignOffDate(token);
            }
            // The four remaining loads run concurrently and share the busy counter; none of them
            // reads a value another one writes.
            var loadTasks = new List<Task> {
                GetGarbageEventDataList(null, token),
                GetElectronicLogbookLockDate(token),
                GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier),
                GetLoginUser(token)
            };
            await Task.WhenAll(loadTasks);
        }

        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                // Asks for the lock date of Verified garbage records; in log view the shown range
                // then becomes the month ending on that date.
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Garbage)
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a returned date changes the range. Example: a lock date on the 20th gives
                // FromDate on the 20th of the previous month; AddMonths clamps the day, so a 31st
                // becomes the last day of a shorter previous month.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    // ToDate is assigned first, so FromDate is derived from the new value.
                    ToDate = response.LogbookLockDate;
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            // Called by the StartDateTime setter; it refreshes only SignOffCommand.
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void SearchEvent()
        {
            // Starts a full reload with the current token and does not await it. Only log view
            // sends FromDate and ToDate to the service, so in other modes a search reloads the
            // same status set.
            var loadTasks = GetGarbageEventDataList(null, GetCurrentCancellationToken());
        }

        private void Clear()
        {
            // Clearing both dates disables Search and Print and, through the setters, Clear
            // itself.
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            return FromDate.HasValue || ToDate.HasValue;
        }

        private async Task GetLoginUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Stores the session's current user; a cancellation is swallowed and leaves the
                // previous value.
                _loginBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void CompleteSignOff(bool obj)
        {
            // The bool payload is ignored. The save uses _signOffRequest built by SignOff, so this
            // message must follow a SignOff call on the same instance.
            var saveTask = SignOffAsync(_signOffRequest);
        }

        private void ReopenList(string comment)
        {
            // Runs when a comment arrives on the Reopen token. Each reopen-selected row gets that
            // comment and its Entity is appended to the request prepared by Reopen, then the save
            // starts without being awaited.
            if (CanReopen())
            {
                GarbageEventDataList.ToList().ForEach(x =>
                {
                    if (x.IsReopenSelected)
                    {
                        x.ReopenComment = comment;
                        _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                    }
                });

                var saveTask = ReopenAsync(_reopenRequest);
            }
        }

        private void RefreshList(string selectedId)
        {
            // A record id reloads only that row; an empty or whitespace id takes the full-reload
            // path in GetGarbageEventDataList.
            var loadTasks = GetGarbageEventDataList(selectedId, GetCurrentCancellationToken());
        }

        #region Command Methods

        #region Navigate Event

        private bool CanNavigateEditEvent()
        {
            // Edit needs a current row whose approve checkbox is enabled and that is not already
            // updated. View, below, drops the checkbox condition.
            return GarbageEventDataList != null && GarbageEventDataList.SelectedItem != null && GarbageEventDataList.SelectedItem.IsApproveCheckBoxEnable && !GarbageEventDataList.SelectedItem.IsRecordUpdated;
        }

        private void NavigateEditEvent()
        {
            if (CanNavigateEditEvent())
            {
                NavigateEventView(false, GarbageEventDataList.SelectedItem);
            }
        }

        private bool CanNavigateViewEvent()
        {
            return GarbageEventDataList != null && GarbageEventDataList.SelectedItem != null && !GarbageEventDataList.SelectedItem.IsRecordUpdated;
        }

        private void NavigateViewEvent()
        {
            if (CanNavigateViewEvent())
            {
                NavigateEventView(true, GarbageEventDataList.SelectedItem);
            }
        }

        private void NavigateEventView(bool viewMode, EnvironmentGarbageLogbookResponseViewModel selectedItem)
        {
            // Disposal records open the garbage add/edit view, and every other discharge type
            // opens the accidental or exceptional discharge view. Both get the same parameter,
            // with IsForApprove always true and ParentId set to this instance's ID, the token the
            // constructor registered RefreshList under.
            if (selectedItem.DischargeType == DischargeType.GarbageDisposed)
            {
                var parameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = EnvParameter.MenuItem,
                    VesselId = EnvParameter.MenuItem.Identifier,
                    WasteDischargeId = selectedItem.RecordId,
                    ParentId = ID,
                    IsViewMode = viewMode,
                    IsForApprove = true,
                };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditGarbage(NavigationContext, parameter);
            }
            else
            {
                var parameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = EnvParameter.MenuItem,
                    VesselId = EnvParameter.MenuItem.Identifier,
                    WasteDischargeId = selectedItem.RecordId,
                    ParentId = ID,
                    IsViewMode = viewMode,
                    IsForApprove = true,
                };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddAccidentalOrExceptionalDischargeView");
            }
        }

        #endregion Navigate Event

        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                // The request starts with Completed status; only the branch for a non-activated
                // logbook may change it.
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Completed),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Garbage)
                };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    // An activated logbook asks for its lock date. Otherwise the earliest open
                    // event date is fetched, with status Active in approve mode and Completed in
                    // reopen or any other mode. Either answer ends up in LastSignOffDate.
                    if (EnvParameter != null && EnvParameter.IsLogbookActivated)
                    {
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Active); ;
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Completed);
                        }
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentMinimumOpenEventDate(request, GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A missing date, or a call that was cancelled, leaves LastSignOffDate unchanged.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// Gets the vessel head detail.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void OnReopenSelectionChanged(EnvironmentGarbageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // A reopen selection always covers the latest records. Checking a row also checks
                // rows sharing its start date and each row after it in list order, and unchecking
                // a row clears its same-date rows and each row with an earlier start date. Rows
                // already updated are ignored.
                var isSelected = false;
                if (GarbageEventDataList != null && GarbageEventDataList.Any(x => !x.IsRecordUpdated))
                {
                    // Selecting entries for reopen
                    if (selectedItem.IsReopenSelected)
                    {
                        // Walks in list order. The first row that is the clicked one or shares its
                        // start date turns isSelected on, and every row after it is checked.
                        // Example: A on day 1, B and C on day 2, D on day 3; checking C checks B,
                        // C and D and leaves A.
                        GarbageEventDataList.Where(x => !x.IsRecordUpdated).ToList().ForEach(y =>
                        {
                            if ((y.IsReopenSelected && y.RecordId == selectedItem.RecordId) || y.StartDate == selectedItem.StartDate)
                            {
                                isSelected = true;
                                if (!y.IsReopenSelected && y.StartDate == selectedItem.StartDate && y.RecordId != selectedItem.RecordId)
                                {
                                    y.IsReopenSelected = true;
                                }
                            }
                            else if (isSelected)
                            {
                                y.IsReopenSelected = isSelected;
                            }
                        });
                    }
                    // Deselecting entries for reopen
                    else if (!selectedItem.IsReopenSelected)
                    {
                        var isUnSelected = false;
                        // Walks from the latest start date down, so once the clicked date is met
                        // every earlier row is cleared. Example: with B, C and D checked,
                        // unchecking C clears B and C and keeps D, while unchecking D clears all
                        // three.
                        GarbageEventDataList.Where(x => !x.IsRecordUpdated).OrderByDescending(z => z.StartDate).ToList().ForEach(y =>
                        {
                            if ((!y.IsReopenSelected && y.RecordId == selectedItem.RecordId) || y.StartDate == selectedItem.StartDate)
                            {
                                isUnSelected = true;
                                if (y.IsReopenSelected && y.StartDate == selectedItem.StartDate && y.RecordId != selectedItem.RecordId)
                                {
                                    y.IsReopenSelected = false;
                                }
                            }
                            else if (isUnSelected)
                            {
                                y.IsReopenSelected = false;
                            }
                        });
                    }

                }
                // Reopen is enabled only while at least one row is reopen-selected.
                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private void OnApproveSelectionChanged(EnvironmentGarbageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && GarbageEventDataList != null && GarbageEventDataList.Any())
            {
                var isSelected = false; // Is current item selected check variable
                var isBetweenUnSelected = false; // Check variable, if item unselected inbetween
                var isBetweenReopenSelected = false; // Check variable, if item unselected because of reopened item in between
                var isAfterSelected = false; // Check variable if item selected after unselected curren tem
                // Walks non-updated rows in list order. Before the clicked row is reached,
                // checking it is refused if any Active row is left unchecked or any row has
                // another status; after it, unchecking is refused while any row is still checked.
                // Example: A, B and C Active with only A checked; checking C trips
                // isBetweenUnSelected on B.
                GarbageEventDataList.Where(x => !x.IsRecordUpdated).ToList().ForEach(x =>
                {
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }

                    if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected && selectedItem.IsApproveSelected)
                    {
                        if (!x.IsApproveSelected && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenUnSelected = true;
                        }
                        if (x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenReopenSelected = true;
                        }
                    }

                    if (isSelected && !isAfterSelected && x.IsApproveSelected && !selectedItem.IsApproveSelected && x.RecordId != selectedItem.RecordId)
                    {
                        isAfterSelected = true;
                    }
                });

                // Either rule puts the clicked row back as it was. A row can therefore be checked
                // only when every earlier row is Active and checked, and can be unchecked only
                // when it is the last checked row.
                if ((isBetweenUnSelected || isBetweenReopenSelected) && selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }
                if (isAfterSelected && !selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }

            // StartDateTime becomes the start date of the last checked row in list order, counted
            // over all rows including updated ones. This is the cut-off shown in the confirm
            // dialog and sent by ApproveLogbook; with nothing checked, it is cleared.
            if (GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsApproveSelected))
            {
                // Set first selected start date to filter all after item
                StartDateTime = GarbageEventDataList.Where(x => x.IsApproveSelected).LastOrDefault().StartDate;
            }
            else
            {
                StartDateTime = null;
            }

            // The Any test only guards the Count, so both values are plain counts of Active rows,
            // checked and unchecked. Example: five Active rows with two checked give ApprovalCount
            // 2 and ReadyForApproval 3.
            ApprovalCount = GarbageEventDataList == null || GarbageEventDataList.Any(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.IsApproveSelected) == false ? 0 : GarbageEventDataList.Where(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.IsApproveSelected).Count();
            ReadyForApproval = GarbageEventDataList == null || GarbageEventDataList.Any(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && !x.IsApproveSelected) == false ? 0 : GarbageEventDataList.Where(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && !x.IsApproveSelected).Count();
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }

            if (EditEventCommand != null)
            {
                EditEventCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSignOff()
        {
            return GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsEventSelected);
        }

        private void SignOff()
        {

            if (GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsEventSelected))
            {
                // LogbookSignOffDate is the start date of the last checked row in list order,
                // which is the end of the run that OnSignOffSelectionChanged enforces. The detail
                // list holds every checked row's Entity.
                _signOffRequest = new EnvironmentGarbageLogbookDetailRequest();
                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.Garbage;
                _signOffRequest.LogbookSignOffDate = GarbageEventDataList.Where(x => x.IsEventSelected).LastOrDefault().StartDate;  // Set first selected start date to filter all after item;
                _signOffRequest.LogbookSignOffDetail = GarbageEventDataList.Where(x => x.IsEventSelected).Select(y => y.Entity).ToList();
                // Only the vessel view continues. It opens master verification with a cut-off of
                // the current time truncated to whole seconds, and the save happens only when a
                // bool later arrives on the CompleteSignOff token.
                if (IsVesselView)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(
                        NavigationContext,
                        new EnvironmentalManagementParameter()
                        {
                            ParentId = this.ID,
                            CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second)
                        });
                }
                else
                {
                    VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        /// <summary>
        /// Save detail
        /// </summary>
        /// <returns>
        /// </returns>
        private async Task SignOffAsync(EnvironmentGarbageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.SignOffEnvironmentalGarbageLogbook(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, which includes a cancelled call, skips the reports, the success
            // message and the close.
            if (response != null)
            {
                // sign report
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // Each record's start date is reduced to the first of its month, and a missing
                    // date becomes DateTime's default value; duplicates are then removed and the
                    // rest sorted. Example: records on the 10th and 25th of one month and the 5th
                    // of the next give two month starts.
                    var selectedMonths = request.LogbookSignOffDetail.Select(x => x.StartDate.HasValue ? new DateTime(x.StartDate.Value.Year, x.StartDate.Value.Month, 1) : new DateTime()).Distinct().OrderBy(y => y).ToList();
                    // The range runs from the earliest start date in the whole loaded list to the
                    // latest start date among the signed-off records.
                    // GenerateReportForVerifiedRecords then clips it to each month.
                    await GenerateReportForVerifiedRecords(GarbageEventDataList.Min(x => x.StartDate).Value, request.LogbookSignOffDetail.Max(x => x.StartDate), selectedMonths);
                }
                VMService.DialogService.AlertOnUI(MessageType.Success, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Garbage)} signed off successfully.");
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }


        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                // The report definition is fetched once, and its parameters are overwritten for
                // each month before that month's export.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.GarbageLogReport), GetCurrentCancellationToken());
                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    for (int i = 0; i < selectedMonths.Count(); i++)
                    {
                        DateTime monthStartDate = selectedMonths.ElementAt(i);
                        // Each window is clipped to the overall range: it starts at fromDate when
                        // that falls after the month start, and ends at the month's last minute or
                        // at toDate, whichever is earlier. Example: fromDate on the 10th at 08:00
                        // gives a first window from then to 23:59 on that month's last day.
                        DateTime minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        DateTime monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        DateTime maxDate = monthEndDate < toDate ? monthEndDate : toDate.Value;
                        // Parameters are matched by substring and the first matching branch wins;
                        // names that match none keep whatever value they already had.
                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@VesselId"))
                            {
                                reportParameter.ValueToSet = new List<object> { EnvParameter.MenuItem.Identifier };
                            }
                            else if (reportParameter.ParameterName.Contains("@FromDate"))
                            {
                                reportParameter.ValueToSet = new List<object> { minDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@ToDate"))
                            {
                                reportParameter.ValueToSet = new List<object> { maxDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@Status"))
                            {
                                reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified) };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                reportParameter.ValueToSet = new List<object> { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<object> { true };
                            }
                        }

                        // Exports run one after another, each stamped with its month's first day
                        // as FileCreationDate. A cancellation ends the loop early and is
                        // swallowed.
                        await VMService.DataService.VesselReporting.ExportVesselReportForMerge(
                            new Contracts.Custom.Reporting.MergeReportRequest()
                            {
                                ReportRequest = reportRequest,
                                AttributeType = VesselSpecificAttributeType.EnvironmentalLogbookGarbage,
                                FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                                LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Garbage),
                                DocumentCategory = DocumentCategory.GarbageLogbook,
                                SubModule = SubModule.EnvironmentManager
                            }, GetCurrentCancellationToken());
                    }
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanReopen()
        {
            return GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsReopenSelected);
        }

        private void Reopen()
        {

            if (GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsReopenSelected))
            {
                // The request is built now, but its detail list stays empty until ReopenList
                // receives the comment. LogbookSignOffDate is the start date of the first
                // reopen-selected row in list order, which is the earliest row of the run being
                // reopened.
                _reopenRequest = new EnvironmentGarbageLogbookDetailRequest();
                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.Garbage;
                _reopenRequest.LogbookSignOffDate = GarbageEventDataList.Where(x => x.IsReopenSelected).FirstOrDefault().StartDate;  // Set first selected start date to filter all after item;
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentGarbageLogbookResponse>();
                _reopenRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                // For a logbook that is not activated, the earliest open event date loaded into
                // LastSignOffDate is also sent; ApproveLogbook does the same.
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    _reopenRequest.InactiveLogbookStartDate = LastSignOffDate;
                }
                if (CanReopen())
                {
                    // The approve view opens in reopen mode with this instance's ID as ParentId,
                    // which is the same ID the Reopen token that ReopenList listens on is built
                    // from.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(
                        NavigationContext,
                        new EnvironmentalManagementParameter() { IsForReopen = true, ParentId = this.ID });
                }
            }
        }

        /// <summary>
        /// Save detail
        /// </summary>
        /// <returns>
        /// </returns>
        private async Task ReopenAsync(EnvironmentGarbageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ReopenEnvLogbookGarbage(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Same completion path as approve and sign off: a success alert, a
            // RefreshEnvBrowsePage broadcast, then the screen closes. A null response does none of
            // these.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Garbage)} reopened successfully.");
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        private bool CanApprove()
        {
            return GarbageEventDataList != null && GarbageEventDataList.Any(x => x.IsApproveSelected);
        }

        private void Approve()
        {
            // Activated logbooks ask first because the approval sets a cut-off at StartDateTime.
            // Only a true result continues; a false or null result does nothing.
            if(EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
                VMService.DialogService.Confirm($"Once approved, the cut-off date will be set to {StartDateTime}.This will prevent entries from being made prior to this date.\nClick Yes to continue.", result =>
                {
                    if (result.HasValue && result.Value)
                    {
                        ApproveLogbook();
                    }
                });
            }
            else
            {
                ApproveLogbook();
            }
        }

        private void ApproveLogbook()
        {
            // CanApprove is checked again here, which covers both the direct path and the
            // confirm-callback path.
            if (CanApprove())
            {
                var request = new EnvironmentGarbageLogbookDetailRequest();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.Garbage;
                request.LogbookSignOffDate = StartDateTime;
                request.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = LastSignOffDate;
                }
                // Every approve-selected row is sent, and LogbookSignOffDate carries the cut-off
                // held in StartDateTime.
                request.LogbookSignOffDetail = GarbageEventDataList.Where(x => x.IsApproveSelected).Select(y => y.Entity).ToList();
                // Started without awaiting, so ApproveLogbook returns before the save finishes.
                var saveTask = ApproveAsync(request);
            }
        }

        /// <summary>
        /// Save detail
        /// </summary>
        /// <returns>
        /// </returns>
        private async Task ApproveAsync(EnvironmentGarbageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ApproveEnvironmentalGarbageLogbook(request, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // The sentence about master review is added only for activated logbooks.
                VMService.DialogService.AlertOnUI(MessageType.Success, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Garbage)} approved successfully." + (EnvParameter != null && EnvParameter.IsLogbookActivated ? " Master will review and sign off these event(s)." : ""));
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Call on selected and unselected item to enable command button
        /// </summary>
        /// <param name="selectedItem"></param>
        private void OnSignOffSelectionChanged(EnvironmentGarbageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && GarbageEventDataList != null && GarbageEventDataList.Any(y => !y.IsDeleted))
            {
                var isSelected = false; // Is current item selected check variable
                var isBetweenUnSelected = false; // Check variable, if item unselected inbetween
                var isAfterSelected = false; // Check variable if item selected after unselected curren tem
                // The ordering checks are skipped while the select-all setter is clearing rows.
                // Otherwise, walking non-deleted, non-updated rows in list order, checking a row
                // is refused if any earlier row is unchecked, and unchecking is refused while any
                // later row is checked. Example: A, B and C with only A checked; checking C trips
                // the first rule on B, and C reverts.
                if (_isAllSignOffRecordUnselected != true)
                {
                    GarbageEventDataList.Where(x => !x.IsDeleted && !x.IsRecordUpdated).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }

                        if (!isSelected && !isBetweenUnSelected && selectedItem.IsEventSelected)
                        {
                            if (!x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenUnSelected = true;
                            }
                        }

                        if (isSelected && !isAfterSelected && !selectedItem.IsEventSelected)
                        {
                            if (x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isAfterSelected = true;
                            }
                        }
                    });
                }

                if (isBetweenUnSelected && selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("Cannot sign off this record as the previous one is still open.");
                    selectedItem.IsEventSelected = false;
                }
                if (isAfterSelected && !selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("There is record selected for sign off after current record.");
                    selectedItem.IsEventSelected = true;
                }
            }

            // The select-all box shows as checked when no eligible row is left unchecked, so a
            // non-empty list whose rows are all deleted or updated also shows as checked. The
            // backing field is written directly so the setter's bulk change is not triggered.
            if (GarbageEventDataList != null && GarbageEventDataList.Any() && !GarbageEventDataList.Any(x => !x.IsDeleted && !x.IsRecordUpdated && !x.IsEventSelected))
            {
                _isSignOffSelected = true;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            else
            {
                _isSignOffSelected = false;
                RaisePropertyChanged(() => IsSignOffSelected);
            }

            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSearch()
        {
            return FromDate.HasValue && ToDate.HasValue;
        }

        private bool CanPrint()
        {
            // Print needs both dates and at least one loaded row, although the report is filtered
            // by FromDate and ToDate rather than by the loaded rows.
            return FromDate.HasValue && ToDate.HasValue && GarbageEventDataList != null && GarbageEventDataList.Any();
        }

        private void Print()
        {
            var printTask = PrintLogReportAsync();
        }

        private async Task PrintLogReportAsync()
        {
            // Busy is raised before the token is replaced. It is released in finally together with
            // the progress indicator on every exit, including a cancellation and a missing report
            // definition.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.GarbageLogReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Uses the same parameter mapping as the monthly sign-off reports, but covers
                    // the screen's FromDate to ToDate range in a single export.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { EnvParameter.MenuItem.Identifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@Status"))
                        {
                            reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified) };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object> { true };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                    }
                    // The indicator exists only for this export. CleanupProgess can run twice,
                    // from ProgressComplete and from finally, and its null check turns the second
                    // call into a no-op.
                    CreateProgess();

                    var reportServices = new VesselReportServices();
                    await reportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion Command Methods

        private void CreateProgess()
        {
            // Creating and subscribing only when no indicator exists means repeated calls attach
            // the completion handler once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            this.CleanupProgess();
        }

        private async Task GetGarbageEventDataList(string selectedId, CancellationToken token)
        {
            EnvironmentGarbageLogbookRequest request;
            // A record id already in the list asks the service for that record alone. An id not in
            // the list falls back to the full-logbook request, and the response is later filtered
            // to that id, which adds the new record to the list.
            if (!string.IsNullOrWhiteSpace(selectedId) && GarbageEventDataList != null && GarbageEventDataList.Any(x => x.RecordId == selectedId))
            {
                request = new EnvironmentGarbageLogbookRequest()
                {
                    VesselId = this._envParameter.MenuItem.Identifier,
                    RecordId = selectedId,
                };
            }
            else
            {
                request = new EnvironmentGarbageLogbookRequest()
                {
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Garbage),
                    VesselId = this._envParameter.MenuItem.Identifier
                };
            }
            // Deleted records are fetched only for sign off and log view. By mode, sign off and
            // reopen fetch Completed, approve fetches Active, and log view fetches Verified within
            // FromDate to ToDate.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Completed);
            }
            else if (EnvParameter.IsForApprove)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Active);
            }
            else if (EnvParameter.IsForLogView)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
            }

            var response = new List<EnvironmentGarbageLogbookResponse>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentGarbageLogbookReport(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                // Only rows with the requested id are wrapped, and each one gets the selection
                // handler for the current mode; log view attaches none.
                var garbageDataList = new SpecialisedObservableCollection<EnvironmentGarbageLogbookResponseViewModel>(response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentGarbageLogbookResponseViewModel(x, NavigationContext)));
                garbageDataList.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.OnLogbookSignOffSelectionChanged += OnSignOffSelectionChanged;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.OnApproveSelectionChanged += OnApproveSelectionChanged;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.OnReopenSelectionChanged += OnReopenSelectionChanged;
                    }
                });
                if (GarbageEventDataList != null && GarbageEventDataList.Any() && garbageDataList != null)
                {
                    // The old copy of the row is dropped and cleaned up, and the list is rebuilt
                    // sorted by StartDate, which keeps the date order the selection rules depend on.
                    var removedEvents = GarbageEventDataList.Where(obj => obj.RecordId == selectedId).ToList();
                    GarbageEventDataList.RemoveRange(removedEvents);
                    removedEvents.ForEach(x => x.Cleanup());
                    garbageDataList.AddRange(GarbageEventDataList);
                    GarbageEventDataList.Clear();
                    GarbageEventDataList.AddRange(garbageDataList.OrderBy(x => x.StartDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // A full load replaces the collection, so handlers and the selected-item callback
                // go onto the new rows only. RaiseCommandChange then keeps Edit and View in step
                // with the current row.
                GarbageEventDataList = new SpecialisedObservableCollection<EnvironmentGarbageLogbookResponseViewModel>(response.Select(x => new EnvironmentGarbageLogbookResponseViewModel(x, NavigationContext)));
                GarbageEventDataList.OnSelectedItemChanged = RaiseCommandChange;
                GarbageEventDataList.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.OnLogbookSignOffSelectionChanged += OnSignOffSelectionChanged;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.OnApproveSelectionChanged += OnApproveSelectionChanged;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.OnReopenSelectionChanged += OnReopenSelectionChanged;
                    }
                });
            }
            else if (!string.IsNullOrWhiteSpace(selectedId) && GarbageEventDataList != null)
            {
                // A single-record refresh with no rows drops only that record. A cancelled one
                // keeps the list as it is.
                if (response != null)
                {
                    GarbageEventDataList.RemoveRange(GarbageEventDataList.Where(obj => obj.RecordId == selectedId).ToList());
                }
            }
            else
            {
                // Any remaining case, such as a full load with no rows, ends with a new empty
                // collection.
                GarbageEventDataList = new SpecialisedObservableCollection<EnvironmentGarbageLogbookResponseViewModel>(NavigationContext);
            }

            // Select-all is offered when any row exists. In sign-off mode, deleted rows do not
            // count, because the select-all setter skips them.
            IsSignOffAllEnable = GarbageEventDataList != null && GarbageEventDataList.Any();
            if (EnvParameter.IsForSignOff)
            {
                IsSignOffAllEnable = GarbageEventDataList != null && GarbageEventDataList.Any(y => !y.IsDeleted);
            }

            // Counts are recomputed after every load. OpenCount counts rows whose status is not
            // Active, and the two approval counts follow the same rule as in
            // OnApproveSelectionChanged.
            DetailCount = GarbageEventDataList != null && GarbageEventDataList.Any() ? GarbageEventDataList.Count() : 0;
            OpenCount = GarbageEventDataList == null || GarbageEventDataList.Any(x => x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Active)) == false ? 0 : GarbageEventDataList.Where(x => x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Active)).Count();
            ApprovalCount = GarbageEventDataList == null || GarbageEventDataList.Any(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.IsApproveSelected) == false ? 0 : GarbageEventDataList.Where(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && x.IsApproveSelected).Count();
            ReadyForApproval = GarbageEventDataList == null || GarbageEventDataList.Any(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && !x.IsApproveSelected) == false ? 0 : GarbageEventDataList.Where(x => x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Active) && !x.IsApproveSelected).Count();
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            // Edit also depends on the current row's approve checkbox state, so it is re-evaluated
            // after an approve-mode load.
            if (EnvParameter.IsForApprove && EditEventCommand != null)
            {
                EditEventCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseCommandChange(EnvironmentGarbageLogbookResponseViewModel obj)
        {
            // Both Can methods read GarbageEventDataList.SelectedItem, so a change of current row
            // re-evaluates them.
            if (EditEventCommand != null)
            {
                EditEventCommand.RaiseCanExecuteChanged();
            }
            if (ViewEventCommand != null)
            {
                ViewEventCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Private Methods

        /// <summary>
        /// called when disposing
        /// </summary>
        public override void Cleanup()
        {
            // Each unregister call uses the same message type, token and handler as the matching
            // register call in the constructor, so all three handlers are removed.
            Messenger.Default.Unregister<bool>(this, $"{ID}CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, $"{ID}Reopen", ReopenList);

            // Both child view models are cleaned and released before base.Cleanup runs.
            if (GarbageEventDataList != null)
            {
                GarbageEventDataList.Cleanup();
                GarbageEventDataList = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }

        #region Private Commands

        /// <summary>
        /// These command fields sit next to their properties. The date setters read the fields
        /// directly, so they refresh only commands that have already been created.
        /// </summary>
        RelayCommand _printCommand = null;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }
        RelayCommand _clearCommand = null;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }
        RelayCommand _searchCommand = null;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch));
            }
        }
        public RelayCommand _editEventCommand;
        /// <summary>
        /// Edit and View open the current row's event view, and RaiseCommandChange refreshes them
        /// when the current row changes.
        /// </summary>
        public RelayCommand EditEventCommand
        {
            get
            {
                return _editEventCommand ?? (_editEventCommand = new RelayCommand(NavigateEditEvent, CanNavigateEditEvent));
            }
        }
        public RelayCommand _viewEventCommand;
        public RelayCommand ViewEventCommand
        {
            get
            {
                return _viewEventCommand ?? (_viewEventCommand = new RelayCommand(NavigateViewEvent, CanNavigateViewEvent));
            }
        }

        #endregion Private Commands
    }
}
