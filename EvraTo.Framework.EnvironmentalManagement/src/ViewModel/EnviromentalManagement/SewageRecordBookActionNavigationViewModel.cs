/*
 * Drives a screen that lists the sewage record book rows for one vessel and lets the user sign
 * them off, approve them, reopen them or only view them, depending on which mode flag is set on
 * the EnvironmentalManagementParameter passed to RefreshAsync. RefreshAsync sets the title and the
 * date range and loads the vessel header first. It then fetches the rows, the lock or
 * earliest-open date and the current user together. FetchLogSignOffDetails builds one row view
 * model per response and attaches one selection handler chosen by mode. Those handlers enforce
 * ordering rules on which rows may be checked and then update the counters and command states.
 * Sign off and reopen store a request, open another view and submit the request when that view
 * answers over the Messenger; approve submits directly.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class SewageRecordBookActionNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set to true only while IsSignOffSelected is unchecking every row, and reset to null
        /// right after. SignOffSelected skips its order checks while it is true. It is never set to
        /// false here.
        /// </summary>
        private Boolean? _isAllSignOffRecordUnselected;
        /// <summary>
        /// Turned on by RefreshAsync when the parameter is for sign off or for log view.
        /// </summary>
        private Boolean _isForLogOrSignOff;
        private Boolean _isApproverVisible;
        /// <summary>
        /// Exists only while a print export runs: CreateProgess creates it and CleanupProgess drops
        /// it.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Built by Reopen with an empty detail list. ReopenList fills it and sends it once the
        /// reopen comment arrives over the Messenger, so it must survive that round trip.
        /// </summary>
        private EnvironmentSewageLogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff and submitted by CompleteSignOff when the verification view reports
        /// back over the Messenger.
        /// </summary>
        private EnvironmentSewageLogbookDetailRequest _signOffRequest;
        /// <summary>
        /// Holds the number of rows whose checkbox is visible, as recomputed after each fetch.
        /// </summary>
        private Int32 _detailCount;
        /// <summary>
        /// Filled by GetLoginUser during RefreshAsync.
        /// </summary>
        private User _loginBy;
        /// <summary>
        /// The parameter received by RefreshAsync. Its IsForSignOff, IsForApprove, IsForReopen and
        /// IsForLogView flags select the title, the request status, the row handler and the
        /// commands that apply.
        /// </summary>
        private EnvironmentalManagementParameter _envParameter;
        private Boolean _isSignOffSelected, _isSignOffAllEnable;
        /// <summary>
        /// _startDateTime is the start date of the last approve-selected row. _lastSignOffDate is
        /// the date loaded by GetElectronicLogbookLockDate. _fromDate and _toDate bound the
        /// log-view fetch and the printed report.
        /// </summary>
        private DateTime? _startDateTime, _lastSignOffDate, _fromDate, _toDate;
        /// <summary>
        /// The rows shown in the grid. FetchLogSignOffDetails either replaces this collection or
        /// edits it in place, and the selection handlers assume it is in start-date order.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentSewageLogbookResponseViewModel> _signOffEvents;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Counters recomputed by FetchLogSignOffDetails; ApproveSelected recomputes the approval
        /// pair after each approve click.
        /// </summary>
        private Int32 _approvalCount, _readyForApproval, _openCount;

        #endregion Fields

        #region Properties

        public Boolean IsForLogOrSignOff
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

        public Boolean IsApproverVisible
        {
            get
            {
                return _isApproverVisible;
            }
            set
            {
                Set(() => IsApproverVisible, ref _isApproverVisible, value);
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

        public Int32 DetailCount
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

        /// <summary>
        /// Select-all box for sign off. Checking it selects every visible, undeleted row in list
        /// order. Unchecking it clears those rows latest start date first, so no row is cleared
        /// while a later one is still selected. _isAllSignOffRecordUnselected is raised during the
        /// clearing so SignOffSelected does not apply its order checks.
        /// </summary>
        public Boolean IsSignOffSelected
        {
            get
            {
                return _isSignOffSelected;
            }
            set
            {
                // Set returns false when the value is unchanged, so the cascade runs only on a
                // real change.
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    var isSelectAll = _isSignOffSelected;
                    if (SignOffEvents != null &&
                        !isSelectAll &&
                        SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted))
                    {
                        _isAllSignOffRecordUnselected = true;
                        // With isSelectAll false, this clears each visible, undeleted row,
                        // starting from the latest start date.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).OrderByDescending(z => z.StartDate).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (SignOffEvents != null &&
                        SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted) &&
                        isSelectAll)
                    {
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    // Reset after either branch, so later single-row clicks go through the order
                    // checks again.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        public Boolean IsSignOffAllEnable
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
                // Only SignOffCommand is re-evaluated here (see RaiseCommandChanges), not
                // ApproveCommand.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Date-only and full views of StartDateTime for separate date and time pickers. Both
        /// setters write the whole value through to StartDateTime. Because StartDateTime's setter
        /// does not notify for them, ApproveSelected raises their change events by hand.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get
            {
                // Truncates to midnight, for example 5 Mar 14:30 gives 5 Mar 00:00. Null stays
                // null.
                return StartDateTime == null ? null : StartDateTime.Value.Date;
            }
            set
            {
                StartDateTime = value;
            }
        }

        public DateTime? StartOnlyTime
        {
            get
            {
                return StartDateTime;
            }
            set
            {
                StartDateTime = value;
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
                // The commands are created lazily by their getters, so each may still be null when
                // a date is first set. Print and Search both use CanPrint and Clear uses CanClear,
                // so all three depend on this date.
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
        /// The setter replaces the collection reference only; event handlers are attached per row
        /// in FetchLogSignOffDetails.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentSewageLogbookResponseViewModel> SignOffEvents
        {
            get
            {
                return _signOffEvents;
            }
            set
            {
                Set(() => SignOffEvents, ref _signOffEvents, value);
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

        public Int32 ApprovalCount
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

        public Int32 ReadyForApproval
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

        public Int32 OpenCount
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

        #endregion Properties

        #region Commands

        private RelayCommand _signOffCommand;

        private RelayCommand _reopenCommand;

        private RelayCommand _approveCommand;

        private RelayCommand _printCommand;

        private RelayCommand _clearCommand;

        private RelayCommand _searchCommand;

        public RelayCommand SignOffCommand
        {
            get
            {
                // Created on first read, and the same instance is then kept. Property setters that
                // raise CanExecuteChanged go through the backing fields for that reason.
                return _signOffCommand
                    ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff));
            }
        }

        public RelayCommand ReopenCommand
        {
            get
            {
                return _reopenCommand
                    ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));
            }
        }

        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand
                    ?? (_approveCommand = new RelayCommand(Approve, CanApprove));
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand
                    ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        /// <summary>
        /// Search reuses CanPrint, so it is enabled only when both FromDate and ToDate are set.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint));
            }
        }

        public RelayCommand<EnvironmentSewageLogbookResponseViewModel> _editEventCommand;

        public RelayCommand<EnvironmentSewageLogbookResponseViewModel> EditEventCommand
        {
            get
            {
                return _editEventCommand
                    ?? (_editEventCommand = new RelayCommand<EnvironmentSewageLogbookResponseViewModel>(NavigateEditEvent));
            }
        }

        public RelayCommand<EnvironmentSewageLogbookResponseViewModel> _viewEventCommand;

        public RelayCommand<EnvironmentSewageLogbookResponseViewModel> ViewEventCommand
        {
            get
            {
                return _viewEventCommand
                    ?? (_viewEventCommand = new RelayCommand<EnvironmentSewageLogbookResponseViewModel>(NavigateViewEvent));
            }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Registers three Messenger handlers keyed by tokens built from ID. A bool on the
        /// CompleteSignOff token submits the stored sign-off. A string on the plain token refreshes
        /// one record or the whole list. A string on the Reopen token carries the reopen comment.
        /// Cleanup unregisters the same three.
        /// </summary>
        public SewageRecordBookActionNavigationViewModel() : base("Log Book Approve - Sewage Record Book", "Log Book Approve - Sewage Record Book")
        {
            Messenger.Default.Register<Boolean>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Register<String>(this, this.ID, RefreshList);
            Messenger.Default.Register<String>(this, this.ID + "Reopen", ReopenList);
        }

        #endregion Constructors

        #region Overrides

        public override async Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;
            if (EnvParameter != null)
            {
                // The flags are tested in this order and the first one that is set decides the
                // title. When none is set, the title and description become empty.
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - Sewage Record Book" : EnvParameter.IsForLogView ? "Log View - Sewage Record Book" : EnvParameter.IsForReopen ? "Log Book Reopen - Sewage Record Book" : EnvParameter.IsForSignOff ? "Log Book Sign Off - Sewage Record Book" : "";
                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }

            // Cancels any load still running from an earlier refresh and creates the token shared
            // by the calls below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The range from the parameter is applied first; in log view
            // GetElectronicLogbookSignOffDate may replace it below.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;
            // Awaited before the row fetch, because FetchLogSignOffDetails and the report
            // parameters read VgtId from VesselHeaderDetail.VesselDetail.
            await GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier);
            if (EnvParameter.IsForLogView)
            {
                await GetElectronicLogbookSignOffDate(token);
            }

            // These three run concurrently. The row fetch sees the date range already settled
            // above.
            await Task.WhenAll(FetchLogSignOffDetails(null, token), GetElectronicLogbookLockDate(token), GetLoginUser(token));
        }

        /// <summary>
        /// Asks the service for the lock date of signed-off sewage records for the vessel. When a
        /// date comes back it becomes ToDate, and FromDate is set one month earlier: a lock date of
        /// 15 March gives 15 February to 15 March. A blank vessel identifier, an empty response or
        /// a cancelled call leaves both dates unchanged.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail() { VesselId = this.EnvParameter.MenuItem.Identifier, StatusId = EnvironmentalStatus.SignedOff.GetKeyValue(), LogbookTypeId = EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue() };
                EnvironmentalLogbookDetail response = null;
                // The busy count is raised here, and the finally block lowers it again, also when
                // the call is cancelled.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Do not handle
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    this.ToDate = response.LogbookLockDate;
                    this.FromDate = this.ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Only SignOffCommand is refreshed here. The approve, reopen and print commands are
        /// refreshed by their own handlers.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SignOffCommand != null)
            {
                this.SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Starts a full reload with no selected record and does not await it. In log view the
        /// request picks up the current FromDate and ToDate.
        /// </summary>
        private void SearchEvent()
        {
            var data = FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Each setter re-evaluates Print, Search and Clear, so clearing both dates disables all
        /// three.
        /// </summary>
        private void Clear()
        {
            FromDate = null;
            ToDate = null;
        }

        private Boolean CanClear()
        {
            return FromDate != null || ToDate != null;
        }

        /// <summary>
        /// Loads the current user into _loginBy. The finally block keeps the busy count balanced
        /// when the call is cancelled.
        /// </summary>
        private async Task GetLoginUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                this._loginBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                //Do not handle
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion Overrides

        #region Public Overrides

        /// <summary>
        /// Called when the verification view answers. The bool payload is not read; the request
        /// stored by SignOff is submitted without awaiting.
        /// </summary>
        private void CompleteSignOff(Boolean obj)
        {
            var data = SignOffAsync(_signOffRequest);
        }
        /// <summary>
        /// Receives the reopen comment. It stamps the comment on every visible row that is selected
        /// for reopen and appends their entities to the request built by Reopen, then submits that
        /// request without awaiting. When no visible row is selected, nothing is sent.
        /// </summary>
        private void ReopenList(string comment)
        {
            if (CanReopen())
            {
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
                {
                    if (x.IsReopenSelected)
                    {
                        x.ReopenComment = comment;
                        this._reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                    }
                });
                var data = ReopenAsync(_reopenRequest);
            }
        }
        /// <summary>
        /// A non-empty id refreshes only that record when it is already listed. An empty id reloads
        /// the whole list.
        /// </summary>
        private void RefreshList(string selectedId)
        {
            var data = FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }

        private void NavigateEditEvent(EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }

        private void NavigateViewEvent(EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// Opens the black or grey water event editor for a row, read-only when viewMode is true.
        /// IsForApprove is always true and IsEditMode always false here, and ParentId carries this
        /// view's ID.
        /// </summary>
        private void NavigateEventView(bool viewMode, EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            var param = new EnvironmentalManagementParameter
            {
                MenuItem = EnvParameter.MenuItem,
                VesselId = EnvParameter.MenuItem.Identifier,
                WasteDischargeId = selectedItem.RecordId,
                DischargedType = selectedItem.DischargeType ?? DischargeType.BlackOrGreyWaterDischarge,
                ParentId = this.ID,
                IsViewMode = viewMode,
                IsForApprove = true,
                IsEditMode = false
            };

            // Rows without a discharge type build the parameter but do not navigate anywhere.
            if (selectedItem.DischargeType != null)
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, param, "AddEditSewageBlackGreyWaterEventView");
            }
        }

        /// <summary>
        /// Loads the date stored in LastSignOffDate. For an activated logbook it asks for the lock
        /// date of Reopen records. Otherwise it asks for the earliest open event date, with status
        /// Approved in approve mode and Reopen in reopen mode. Reopen and ApproveLogbook copy the
        /// result into InactiveLogbookStartDate when the logbook is not activated.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail() { VesselId = this.EnvParameter.MenuItem.Identifier, StatusId = EnvironmentalStatus.Reopen.GetKeyValue(), LogbookTypeId = EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue() };
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    if (this.EnvParameter != null && this.EnvParameter.IsLogbookActivated)
                    {
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (this.EnvParameter != null && this.EnvParameter.IsForApprove)
                        {
                            request.StatusId = EnvironmentalStatus.Approved.GetKeyValue();
                        }
                        else if (this.EnvParameter != null && this.EnvParameter.IsForReopen)
                        {
                            request.StatusId = EnvironmentalStatus.Reopen.GetKeyValue();
                        }

                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentMinimumOpenEventDate(request, GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                    //Do not handle
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A missing date or a cancelled call keeps the previous LastSignOffDate.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    this.LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// Creates the header view model on first use and reuses it on later refreshes, only
        /// changing the vessel id before it reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads rows for the current mode, then either replaces the whole list or refreshes one
        /// record in place, and afterwards recomputes the select-all state, the counters and print
        /// enablement. The request carries a RecordId only when selectedId is already listed. For
        /// any non-empty selectedId the response is filtered to that id before merging.
        /// </summary>
        private async Task FetchLogSignOffDetails(String selectedId, CancellationToken token)
        {

            EnvironmentSewageLogbookRequest request;

            // Sending the record id makes the service return only that record's rows, which are
            // merged into the existing list below.
            if (!String.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId))
            {
                request = new EnvironmentSewageLogbookRequest()
                {
                    VesselId = _envParameter.MenuItem.Identifier,
                    RecordId = selectedId,
                    LogbookTypeId = EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue(),
                    VgtId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.VgtId : null
                };
            }
            else
            {
                request = new EnvironmentSewageLogbookRequest()
                {
                    LogbookTypeId = EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue(),
                    VesselId = _envParameter.MenuItem.Identifier,
                    VgtId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.VgtId : null
                };
            }

            // Sign off and log view also ask for deleted records. Those rows stay in the list, but
            // the selection rules skip them through IsDeleted.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            // Status filter per mode: sign off and reopen use Reopen, approve uses Approved, and
            // log view uses SignedOff plus the date range. Sign off is tested first, so it wins if
            // both it and log view are set.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EnvironmentalStatus.Reopen.GetKeyValue();
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForApprove)
            {
                request.Status = EnvironmentalStatus.Approved.GetKeyValue();
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForLogView)
            {
                request.Status = EnvironmentalStatus.SignedOff.GetKeyValue();
                request.FromDate = FromDate;
                request.ToDate = ToDate;
                request.ForPrint = false;
            }

            List<EnvironmentSewageLogbookResponse> response = null;
            AddIsBusy();
            try
            {
                // Uses the token passed in, so a newer refresh that replaced the token can cancel
                // this call.
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentSewageLogbookReport(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do not handle
            }
            finally
            {
                RemoveIsBusy();
            }

            // Single-record refresh with rows returned: only the rows for that id are turned into
            // view models and merged into the existing list.
            if (response != null && response.Any() && !String.IsNullOrWhiteSpace(selectedId))
            {
                var signOffEvents = new SpecialisedObservableCollection<EnvironmentSewageLogbookResponseViewModel>(response.Where(y => y.RecordId == selectedId).
                    Select(x => new EnvironmentSewageLogbookResponseViewModel(x, NavigationContext, false)));

                // Each new row gets exactly one handler chosen by mode. Log view attaches none, so
                // its rows have no selection rules.
                signOffEvents.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.IsSelectionChanged += SignOffSelected;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.IsApproveChanged += ApproveSelected;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.IsReopenChanged += ReopenSelected;
                    }
                });

                if (SignOffEvents != null && SignOffEvents.Any() && signOffEvents != null)
                {
                    // The old copy of the record is removed first, and the remaining rows are
                    // merged with the fresh one. Only the removed copy is cleaned up, and the
                    // merged set is added back in start-date order. The order rules in the
                    // selection handlers rely on that order.
                    var removedEvents = SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList();
                    SignOffEvents.RemoveRange(removedEvents);
                    removedEvents.ForEach(x => x.Cleanup());
                    signOffEvents.AddRange(SignOffEvents);
                    SignOffEvents.Clear();
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.StartDate));
                }
            }
            else if (response != null && response.Any() && String.IsNullOrWhiteSpace(selectedId))
            {
                // Full reload: a new collection is built from every returned row, and handlers are
                // attached the same way as for a single record.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentSewageLogbookResponseViewModel>(response.
                    Select(x => new EnvironmentSewageLogbookResponseViewModel(x, NavigationContext, false)));

                SignOffEvents.ToList().ForEach(x =>
                {
                    if (EnvParameter.IsForSignOff)
                    {
                        x.IsSelectionChanged += SignOffSelected;
                    }
                    else if (EnvParameter.IsForApprove)
                    {
                        x.IsApproveChanged += ApproveSelected;
                    }
                    else if (EnvParameter.IsForReopen)
                    {
                        x.IsReopenChanged += ReopenSelected;
                    }
                });
            }
            else if (!String.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null)
            {
                // A single-record refresh with no rows drops only that record. A cancelled one
                // keeps the list as it is.
                if (response != null)
                {
                    SignOffEvents.RemoveRange(SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList());
                }
            }
            else
            {
                // Empty or cancelled full reloads, and single-record refreshes when no list exists
                // yet, end with an empty collection.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentSewageLogbookResponseViewModel>(NavigationContext);
            }

            // Select-all is enabled when any row exists. In sign-off mode it is enabled only when
            // some visible, undeleted row exists.
            IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any();

            if (EnvParameter.IsForSignOff)
            {
                IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted);
            }

            // Counts rows with a visible checkbox. OpenCount takes those not in Approved status,
            // and ApprovalCount and ReadyForApproval split the Approved ones by approve selection.
            // Each Any test only yields zero for the empty case. Example: visible rows Approved
            // selected, Approved unselected and Reopen give 3, 1, 1 and 1.
            DetailCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible);
            OpenCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EnvironmentalStatus.Approved.GetKeyValue()) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId != EnvironmentalStatus.Approved.GetKeyValue());
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && !x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && !x.IsApproveSelected);

            // Print depends only on the dates, but it is re-evaluated after every load.
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps the reopen selection a run of the latest records. Checking a row also checks every
        /// row after it in list order and any row with the same start date. Unchecking a row also
        /// unchecks every row with an earlier start date. Example with A, B and C on 1, 2 and 3
        /// Jan: checking B also checks C; then unchecking B clears A and B and leaves C.
        /// </summary>
        private void ReopenSelected(EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                var isSelected = false;
                if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted))
                {
                    if (selectedItem.IsReopenSelected)
                    {
                        SignOffEvents.Where(y => y.IsCheckBoxVisible && !y.IsDeleted).ToList().ForEach(y =>
                        {
                            // The && binds tighter than ||, so the test reads (selected and same
                            // record) or same start date. Once it matches, every later row in the
                            // pass is checked.
                            if (y.IsReopenSelected && y.RecordId == selectedItem.RecordId || y.StartDate == selectedItem.StartDate)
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
                    else if (!selectedItem.IsReopenSelected)
                    {
                        var isUnSelected = false;
                        // Walks latest first, so after the match only rows with earlier start
                        // dates follow, and those are cleared.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.IsDeleted).OrderByDescending(z => z.StartDate).ToList().ForEach(y =>
                        {
                            if (!y.IsReopenSelected && y.RecordId == selectedItem.RecordId || y.StartDate == selectedItem.StartDate)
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

                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Keeps the approve selection a run at the start of the list. In list order, a row may be
        /// checked only when every earlier visible, undeleted row is in Approved status and already
        /// checked. A row may be unchecked only when no later row is checked. A rejected click is
        /// undone after an alert.
        /// </summary>
        private void ApproveSelected(EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted))
            {
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isBetweenReopenSelected = false;
                var isAfterSelected = false;
                SignOffEvents.Where(y => y.IsCheckBoxVisible && !y.IsDeleted).ToList().ForEach(x =>
                {
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }

                    // Scans only rows before the clicked one, and only when the click is a check.
                    // An unchecked Approved row or any row not in Approved status sets the
                    // matching flag.
                    if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected && x.IsCheckBoxVisible && selectedItem.IsApproveSelected)
                    {
                        if (!x.IsApproveSelected && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenUnSelected = true;
                        }

                        if (x.StatusId != EnvironmentalStatus.Approved.GetKeyValue() && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenReopenSelected = true;
                        }
                    }

                    // Scans the clicked row and the rows after it, and only when the click is an
                    // uncheck. Any later checked row blocks the uncheck.
                    if (isSelected && !isAfterSelected && x.IsCheckBoxVisible && x.IsApproveSelected && !selectedItem.IsApproveSelected && x.RecordId != selectedItem.RecordId)
                    {
                        isAfterSelected = true;
                    }
                });


                // Example: rows R1 Approved unchecked and R2 Approved. Checking R2 finds R1
                // unchecked before it, so R2 is unchecked again after the alert.
                if (isBetweenUnSelected && selectedItem.IsApproveSelected || isBetweenReopenSelected && selectedItem.IsApproveSelected)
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

            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                // The cut-off becomes the start date of the last checked row in list order.
                // Approve quotes it in its confirmation and ApproveLogbook sends it as
                // LogbookSignOffDate.
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted).LastOrDefault().StartDate;
            }
            else
            {
                StartDateTime = null;
            }

            // Raised by hand because the StartDateTime setter does not notify for these derived
            // properties.
            this.RaisePropertyChanged(() => StartOnlyDate);
            this.RaisePropertyChanged(() => StartOnlyTime);
            // Recomputed after every approve click, so the counters follow the selection without a
            // reload.
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && !x.IsDeleted && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && !x.IsDeleted && !x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnvironmentalStatus.Approved.GetKeyValue() && !x.IsApproveSelected);
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Public Overrides

        #region Private Methods

        /// <summary>
        /// Enabled when at least one visible row is selected for sign off.
        /// </summary>
        private Boolean CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Stores the sign-off request with the start date of the last selected row in list order
        /// and the entities of all selected rows. It then opens master verification with a cut-off
        /// of the current local time. Outside vessel view an alert is shown instead, and the stored
        /// request is not sent.
        /// </summary>
        private void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentSewageLogbookDetailRequest();
                _signOffRequest.VesselId = this.EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.SewageRecordBook;
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().StartDate;
                _signOffRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).ToList();
                if (IsVesselView)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(NavigationContext, new EnvironmentalManagementParameter()
                    { ParentId = this.ID, CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) });
                }
                else
                {
                    VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        /// <summary>
        /// Submits the request with a fresh token. On any non-null response it generates the
        /// monthly closing reports, informs the user, tells browse pages to refresh and closes the
        /// view. A cancelled call leaves the view open without a message.
        /// </summary>
        private async Task SignOffAsync(EnvironmentSewageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<Boolean> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.SignOffEnvironmentalSewageLogbook(request, true, token);
            }
            catch (OperationCanceledException)
            {
                //Do Not Handle
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // First day of each distinct month among the signed-off rows, sorted, where a
                    // row without a start date maps to the default DateTime. Example: rows on 28
                    // Jan, 3 Feb and 20 Feb give 1 Jan and 1 Feb.
                    var selectedMonths = request.LogbookSignOffDetail.Select(x => x.StartDate.HasValue ? new DateTime(x.StartDate.Value.Year, x.StartDate.Value.Month, 1) : new DateTime()).Distinct().OrderBy(y => y).ToList();
                    // The range runs from the earliest start date in the whole list to the latest
                    // start date among the signed-off rows.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.StartDate), request.LogbookSignOffDetail.Max(x => x.StartDate), selectedMonths);
                }

                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} signed off successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.SewageRecordBook)));
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Loads the SRB logbook report definition once. For each month it fills the parameters
        /// with that month clipped to the given range and exports it as a PDF historic closing
        /// report dated to the month's first day. The same request object is overwritten on each
        /// pass, so the exports run one after another.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SRBLogbook.GetKeyValue(), GetCurrentCancellationToken());
                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    for (var i = 0; i < selectedMonths.Count; i++)
                    {
                        var monthStartDate = selectedMonths.ElementAt(i);
                        // Example: fromDate 10 Jan 08:00, toDate 20 Feb 12:00 and months 1 Jan and
                        // 1 Feb give 10 Jan 08:00 to 31 Jan 23:59, then 1 Feb 00:00 to 20 Feb
                        // 12:00. A null fromDate leaves the month start as it is.
                        var minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        // The end of the month is the next month's start minus one minute, for
                        // example 31 Jan 23:59.
                        var monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        var maxDate = monthEndDate < toDate ? monthEndDate : toDate.Value;
                        // Parameters are matched by a substring of their name, and the first
                        // matching branch wins. Parameters that match no branch keep whatever
                        // value the loaded definition gave them.
                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@VesselId"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { this.EnvParameter.MenuItem.Identifier };
                            }
                            else if (reportParameter.ParameterName.Contains("@FromDate"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { minDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@ToDate"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { maxDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@Status"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { EnvironmentalStatus.SignedOff.GetKeyValue() };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { true };
                            }

                            else if (reportParameter.ParameterName.Contains("@ForPrint"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { false };
                            }
                            else if (reportParameter.ParameterName.Contains("@VgtId"))
                            {
                                reportParameter.ValueToSet = new List<Object>() { (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.VgtId : (long?)null ) };
                            }
                        }
                        // Each month is exported as its own closing document before the next
                        // month's parameters are written.
                        await this.VMService.DataService.VesselReporting.ExportVesselReportForMerge(new MergeReportRequest()
                        {
                            ReportRequest = reportRequest,
                            AttributeType = VesselSpecificAttributeType.SewageRecordBook_ClosingReport,
                            FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                            LogbookTypeId = EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue(),
                            DocumentCategory = DocumentCategory.HistoricDoc,
                            SubModule = SubModule.VslReports
                        }, GetCurrentCancellationToken());
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //Do not handle
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Enabled when at least one visible row is selected for reopen, deleted or not.
        /// </summary>
        private Boolean CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Builds the reopen request with the start date of the first selected, undeleted row in
        /// list order and an empty detail list. ReopenList adds the rows once the comment arrives.
        /// For an inactive logbook the request also carries LastSignOffDate. The approve view is
        /// then opened in reopen mode with this view as parent.
        /// </summary>
        private void Reopen()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                _reopenRequest = new EnvironmentSewageLogbookDetailRequest();
                _reopenRequest.VesselId = this.EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.SewageRecordBook;
                _reopenRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted).FirstOrDefault().StartDate;
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentSewageLogbookResponse>();
                _reopenRequest.IsLogbookActivated = this.EnvParameter != null && this.EnvParameter.IsLogbookActivated;
                if (this.EnvParameter != null && !this.EnvParameter.IsLogbookActivated)
                {
                    this._reopenRequest.InactiveLogbookStartDate = this.LastSignOffDate;
                }

                if (CanReopen())
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(NavigationContext, new EnvironmentalManagementParameter()
                    {
                        IsForReopen = true,
                        ParentId = this.ID
                    });
                }
            }
        }

        /// <summary>
        /// Submits the reopen request with a fresh token. On a non-null response it informs the
        /// user, refreshes the browse pages and closes the view. A cancelled call does nothing
        /// further.
        /// </summary>
        private async Task ReopenAsync(EnvironmentSewageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<Boolean> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ReopenEnvLogbookSewage(request, true, token);
            }
            catch (OperationCanceledException)
            {
                //Do Not Handle
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} reopened successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.SewageRecordBook)));
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Enabled when at least one visible row is selected for approval.
        /// </summary>
        private Boolean CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// For an activated logbook it first asks for confirmation, quoting StartDateTime as the
        /// new cut-off. Inactive logbooks approve without asking.
        /// </summary>
        private void Approve()
        {
            if(this.EnvParameter != null && this.EnvParameter.IsLogbookActivated)
            {
                VMService.DialogService.Confirm($"Once approved, the cut-off date will be set to {StartDateTime}.This will prevent entries from being made prior to this date.\nClick Yes to continue.", result =>
                {
                    // The dialog result is nullable, and both null and false stop the approval.
                    if (result != null && result == true)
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

        /// <summary>
        /// Sends the visible, undeleted approve-selected rows, with StartDateTime as the sign-off
        /// date. For an inactive logbook the request also carries LastSignOffDate as the start
        /// date.
        /// </summary>
        private void ApproveLogbook()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                EnvironmentSewageLogbookDetailRequest request = new EnvironmentSewageLogbookDetailRequest();
                request.VesselId = this.EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.SewageRecordBook;
                request.LogbookSignOffDate = StartDateTime;
                request.IsLogbookActivated = this.EnvParameter != null && this.EnvParameter.IsLogbookActivated;
                if (this.EnvParameter != null && !this.EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = this.LastSignOffDate;
                }

                request.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.IsDeleted).Select(y => y.Entity).ToList();
                // Not awaited; ApproveAsync reports the outcome and closes the view on success.
                var data = ApproveAsync(request);
            }
        }

        private async Task ApproveAsync(EnvironmentSewageLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<Boolean> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ApproveEnvironmentalSewageLogbook(request, true, token);
            }
            catch (OperationCanceledException)
            {
                //Do Not Handle
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // For an activated logbook the message adds that the Master still has to sign off.
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} approved successfully." + (this.EnvParameter != null && this.EnvParameter.IsLogbookActivated ? " Master will review and sign off these event(s)." : ""), EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.SewageRecordBook)));
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Keeps the sign-off selection a run at the start of the list. A row may be checked only
        /// when every earlier visible, undeleted row is checked. A row may be unchecked only when
        /// no later row is checked. A rejected click is undone after an alert. The checks are
        /// skipped while IsSignOffSelected clears all rows.
        /// </summary>
        private void SignOffSelected(EnvironmentSewageLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && !y.IsDeleted))
            {
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isAfterSelected = false;
                if(_isAllSignOffRecordUnselected != true)
                {
                    SignOffEvents.Where(y => y.IsCheckBoxVisible && !y.IsDeleted).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }

                        // Before the clicked row, any unchecked row blocks a check. Example: with
                        // A unchecked, checking B is undone.
                        if (!isSelected && !isBetweenUnSelected && x.IsCheckBoxVisible && selectedItem.IsEventSelected)
                        {
                            if (!x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenUnSelected = true;
                            }
                        }

                        if (isSelected && !isAfterSelected && x.IsCheckBoxVisible && !selectedItem.IsEventSelected)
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

            // The select-all box shows checked when no visible, undeleted row is left unchecked.
            // That includes the case where rows exist but none of them is selectable.
            if (SignOffEvents != null && SignOffEvents.Any() && !SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.IsDeleted && !x.IsEventSelected))
            {
                // Sets the backing field and raises the change directly instead of using the
                // IsSignOffSelected setter, so the select-all cascade does not run again.
                _isSignOffSelected = true;
                this.RaisePropertyChanged(() => IsSignOffSelected);
            }
            else
            {
                _isSignOffSelected = false;
                this.RaisePropertyChanged(() => IsSignOffSelected);
            }

            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Printing needs both ends of the range. Clear empties them, and log view may fill them
        /// from the lock date.
        /// </summary>
        private Boolean CanPrint()
        {
            return FromDate != null && ToDate != null;
        }

        private void Print()
        {
            var data = PrintLogReportAsync();
        }

        /// <summary>
        /// Fills the SRB report parameters from the vessel, FromDate, ToDate and SignedOff status,
        /// and exports a PDF with a progress indicator. When the report definition is not found, it
        /// shows a warning instead.
        /// </summary>
        private async Task PrintLogReportAsync()
        {
            AddIsBusy();
            // Replaces any running operation's token. The finally block removes the busy count and
            // the progress indicator whether the export finished, failed or was cancelled.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SRBLogbook.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { this.EnvParameter.MenuItem.Identifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { FromDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { ToDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@Status"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { EnvironmentalStatus.SignedOff.GetKeyValue() };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { true };
                        }
                        else if (reportParameter.ParameterName.Contains("@ForPrint"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { false };
                        }
                        else if (reportParameter.ParameterName.Contains("@VgtId"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.VgtId : (long?)null) };
                        }
                    }
                    // Creates the indicator just before the export. Its completion event and the
                    // finally block both clean it up, and the null check makes the second call do
                    // nothing.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //Do Not Handle
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Reuses an indicator that already exists and subscribes the completion handler only once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so a finished indicator does not keep a
        /// handler pointing at this view.
        /// </summary>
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
            CleanupProgess();
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Unregisters the same three token and handler pairs as the constructor, so the Messenger
        /// stops calling this instance. It then cleans up the row collection and clears it before
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Boolean>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<String>(this, this.ID, RefreshList);
            Messenger.Default.Unregister<String>(this, this.ID + "Reopen", ReopenList);

            if (SignOffEvents != null)
            {
                SignOffEvents.Cleanup();
                SignOffEvents = null;
            }
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
