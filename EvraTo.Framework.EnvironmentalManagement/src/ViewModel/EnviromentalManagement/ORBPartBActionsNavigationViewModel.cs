/*
 * Drives an ORB Part II logbook screen that works in one of four modes, picked by flags on the
 * EnvironmentalManagementParameter given to RefreshAsync: approve, sign off, reopen or log view.
 * RefreshAsync sets the title and date range, then loads the records, a lock date, the vessel
 * header and the current user in parallel. Per-row change handlers keep the ticked rows in
 * SignOffEvents contiguous in list order and update the counts and the cut-off date. Approve calls
 * the service directly, while sign off and reopen first open another view and resume when it
 * answers through Messenger on tokens built from ID. Print exports a PDF for FromDate to ToDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class ORBPartBActionsNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Tri-state guard. It is true only while the IsSignOffSelected setter is unticking every
        /// row. SignOffSelected skips its ordering checks while it is true, so unticking in bulk
        /// raises no alerts. It is reset to null afterwards, and SignOffSelected treats null like
        /// false.
        /// </summary>
        private bool? _isAllSignOffRecordUnselected;
        private bool _isForLogOrSignOff;
        /// <summary>
        /// Exposed for binding only; no method shown here reads or writes it.
        /// </summary>
        private bool _isApproverVisible;
        /// <summary>
        /// Created by CreateProgess just before a print export and released by CleanupProgess,
        /// either when the export finishes or when the indicator reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Built by Reopen with an empty detail list. ReopenList then fills that list once the
        /// reopen view sends back its comment, and hands the request to ReopenAsync.
        /// </summary>
        private EnvironmentORBPartBLogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff and kept until the master verification view answers on ID +
        /// "CompleteSignOff". CompleteSignOff then passes it to SignOffAsync.
        /// </summary>
        private EnvironmentORBPartBLogbookDetailRequest _signOffRequest;
        /// <summary>
        /// Number of rows with a visible checkbox, recomputed at the end of every
        /// FetchLogSignOffDetails call.
        /// </summary>
        private int _detailCount;
        /// <summary>
        /// Discharge event definitions taken from the parameter's SharedObject. NavigateEventView
        /// uses them to find the event view for a row's discharge type.
        /// </summary>
        private List<EnvironmentLogbookDischargeEvent> _eventTypeList;
        /// <summary>
        /// Filled by GetLoginUser during RefreshAsync.
        /// </summary>
        private User _loginBy;
        private EnvironmentalManagementParameter _envParameter;
        private bool _isSignOffSelected;
        private bool _isSignOffAllEnable;
        /// <summary>
        /// In approve mode, ApproveSelected sets this to the LogbookDate of the last ticked live
        /// row. ApproveLogbook sends it as the sign-off date, and Approve shows it in its
        /// confirmation text.
        /// </summary>
        private DateTime? _startDateTime;
        /// <summary>
        /// Set from the service date read by GetElectronicLogbookLockDate. For a logbook that is
        /// not activated, it is sent as InactiveLogbookStartDate in approve and reopen requests.
        /// </summary>
        private DateTime? _lastSignOffDate;
        /// <summary>
        /// FromDate and ToDate bound the log-view query and the print report. Both must be set for
        /// Print and Search to be enabled.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Rows shown in the grid. It is replaced as a whole on a full reload, and rebuilt in place
        /// when a single record is refreshed.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel> _signOffEvents;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// ApprovalCount, ReadyForApproval and OpenCount are recomputed after each fetch;
        /// ApproveSelected also recomputes ApprovalCount and ReadyForApproval. See the comments at
        /// those sites for what each one counts.
        /// </summary>
        private int _approvalCount;
        private int _readyForApproval;
        private int _openCount;
        private bool _isIncludeCoverPage;
        private string _instructionMessage;
        /// <summary>
        /// Command fields are created lazily by their public getters. Setters that refresh them
        /// check the fields for null so that the getters do not create them early.
        /// </summary>
        private RelayCommand _signOffCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _printCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;
        #endregion      
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is for log or sign off.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is for log or sign off; otherwise, <c>false</c>.
        /// </value>
        public bool IsForLogOrSignOff
        {
            get { return _isForLogOrSignOff; }
            set { Set(() => IsForLogOrSignOff, ref _isForLogOrSignOff, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is approver visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is approver visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsApproverVisible
        {
            get { return _isApproverVisible; }
            set { Set(() => IsApproverVisible, ref _isApproverVisible, value); }
        }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>
        /// The progress.
        /// </value>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public int DetailCount
        {
            get { return _detailCount; }
            set { Set(() => DetailCount, ref _detailCount, value); }
        }

        /// <summary>
        /// Gets or sets the Environment parameter.
        /// </summary>
        /// <value>
        /// The Environment parameter.
        /// </value>
        public EnvironmentalManagementParameter EnvParameter
        {
            get { return _envParameter; }
            set { Set(() => EnvParameter, ref _envParameter, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sign off selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is sign off selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSignOffSelected
        {
            get
            {
                return _isSignOffSelected;
            }
            set
            {
                // MvvmLight's Set returns true only when the value really changed. Re-setting the
                // same value therefore does not re-tick or untick every row.
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    var isSelectAll = _isSignOffSelected;
                    // Unticking the header checkbox. Only rows with a visible checkbox that are
                    // not deleted count; a null DeletedRecord counts as not deleted. The guard
                    // flag is raised first so that SignOffSelected does not object to each row in
                    // turn. The rows are unticked from the newest LogbookDateForReport to the
                    // oldest.
                    if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)) && !isSelectAll)
                    {
                        _isAllSignOffRecordUnselected = true;
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)).OrderByDescending(z => z.LogbookDateForReport).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)) && isSelectAll)
                    {
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    // Cleared whichever branch ran, so later single-row changes are checked by
                    // SignOffSelected again.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        public bool IsSignOffAllEnable
        {
            get { return _isSignOffAllEnable; }
            set
            {
                Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value);
            }
        }

        /// <summary>
        /// Gets or sets the start date time.
        /// </summary>
        /// <value>
        /// The start date time.
        /// </value>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                Set(() => StartDateTime, ref _startDateTime, value);
                // A new start date can change whether sign off is allowed, so the sign-off command
                // is asked to re-evaluate.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Date-only view of StartDateTime for a date picker. The getter drops the time, so 14:30
        /// on a day reads as 00:00 of that day. The setter stores the given value unchanged, so the
        /// time picker and the date picker write the same field.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime == null ? null : StartDateTime.Value.Date; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Time-picker view of the same StartDateTime; it reads and writes the full value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get { return StartDateTime; }
            set { StartDateTime = value; }
        }

        public DateTime? LastSignOffDate
        {
            get { return _lastSignOffDate; }
            set { Set(() => LastSignOffDate, ref _lastSignOffDate, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Changing either end of the range re-evaluates Print, Clear and Search. Print and
                // Search need both dates, and Clear needs at least one.
                Set(() => FromDate, ref _fromDate, value);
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
            get { return _toDate; }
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
        /// Sign Off Events.
        /// </summary>
        /// <value>
        /// Sign Off Events.
        /// </value>
        public SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel> SignOffEvents
        {
            get { return _signOffEvents; }
            set { Set(() => SignOffEvents, ref _signOffEvents, value); }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the approval count.
        /// </summary>
        /// <value>
        /// The approval count.
        /// </value>
        public int ApprovalCount
        {
            get { return _approvalCount; }
            set { Set(() => ApprovalCount, ref _approvalCount, value); }
        }

        /// <summary>
        /// Gets or sets the ready for approval.
        /// </summary>
        /// <value>
        /// The ready for approval.
        /// </value>
        public int ReadyForApproval
        {
            get { return _readyForApproval; }
            set { Set(() => ReadyForApproval, ref _readyForApproval, value); }
        }

        /// <summary>
        /// Gets or sets the open count.
        /// </summary>
        /// <value>
        /// The open count.
        /// </value>
        public int OpenCount
        {
            get { return _openCount; }
            set { Set(() => OpenCount, ref _openCount, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is include cover page.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is include cover page; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncludeCoverPage
        {
            get { return _isIncludeCoverPage; }
            set { Set(() => IsIncludeCoverPage, ref _isIncludeCoverPage, value); }
        }

        /// <summary>
        /// Gets or sets the instruction message.
        /// </summary>
        /// <value>
        /// The instruction message.
        /// </value>
        public string InstructionMessage
        {
            get { return _instructionMessage; }
            set { Set(() => InstructionMessage, ref _instructionMessage, value); }
        }

        #endregion

        public RelayCommand SignOffCommand
        {
            // The command is created on first access, with CanSignOff as its enable test.
            get { return _signOffCommand ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff)); }
        }

        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); }
        }

        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove)); }
        }

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        public RelayCommand SearchCommand
        {
            // Search shares CanPrint as its enable test, so searching also needs both FromDate and
            // ToDate.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint)); }
        }

        /// <summary>
        /// No enable test is given, so the command is always enabled. NavigateEditEvent ignores a
        /// null row.
        /// </summary>
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> _editEventCommand;

        /// <summary>
        /// Gets the navigate edit event command.
        /// </summary>
        /// <value>
        /// The navigate edit event command.
        /// </value>
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> EditEventCommand
        {
            get
            {
                // Opens the selected row's event view in edit mode through NavigateEventView.
                return _editEventCommand ?? (_editEventCommand = new RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel>(NavigateEditEvent));
            }
        }

        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> _viewEventCommand;
        /// <summary>
        /// Gets the navigate view event command.
        /// </summary>
        /// <value>
        /// The navigate view event command.
        /// </value>
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> ViewEventCommand
        {
            get
            {
                // Opens the selected row's event view read-only through NavigateEventView.
                return _viewEventCommand ?? (_viewEventCommand = new RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel>(NavigateViewEvent));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ORBPartBActionsNavigationViewModel"/> class.
        /// </summary>
        public ORBPartBActionsNavigationViewModel()
            : base("Log Book Approve - ORB Part II", "Log Book Approve - ORB Part II", null)
        {
            // The three MvvmLight tokens are built from this instance's ID, so only views given
            // this ID as ParentId reach these handlers. ID + "CompleteSignOff" resumes sign off,
            // ID on its own refreshes one record, and ID + "Reopen" carries the reopen comment.
            // Cleanup must unregister the same token and handler pairs.
            Messenger.Default.Register<bool>(this,
                                             ID + "CompleteSignOff",
                                             CompleteSignOff);
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Messenger.Default.Register<string>(this, ID + "Reopen", ReopenList);
        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;
            if (EnvParameter != null)
            {
                // The first true flag wins, in the order approve, log view, reopen, sign off. With
                // no flag set, the title and description are empty.
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - ORB Part II" :
                                                              EnvParameter.IsForLogView ? "Log View - ORB Part II" :
                                                              EnvParameter.IsForReopen ? "Log Book Reopen - ORB Part II" :
                                                              EnvParameter.IsForSignOff ? "Log Book Sign Off - ORB Part II" : "";
                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    // This flag is only ever set to true here; it is not reset when a later
                    // refresh uses another mode.
                    IsForLogOrSignOff = true;
                }
            }
            // When the caller shares a list of discharge event definitions, it is kept for later
            // navigation to event views.
            if (EnvParameter.SharedObject != null && EnvParameter.SharedObject is List<EnvironmentLogbookDischargeEvent>)
            {
                _eventTypeList = EnvParameter.SharedObject as List<EnvironmentLogbookDischargeEvent>;
            }

            // Any earlier load still running is cancelled before a new token is issued for this
            // refresh.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The parameter supplies the initial range. In log view,
            // GetElectronicLogbookSignOffDate may replace it before the records are fetched.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;
            if (EnvParameter.IsForLogView)
            {
                // This call is awaited on its own before the parallel loads, because
                // FetchLogSignOffDetails reads FromDate and ToDate in log-view mode and must see
                // the range derived from the lock date.
                await GetElectronicLogbookSignOffDate(token);
            }
            // These four loads do not depend on each other and run at the same time; each one
            // manages its own busy count.
            await Task.WhenAll(FetchLogSignOffDetails(null, token), GetElectronicLogbookLockDate(token), GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier), GetLoginUser(token));

            // Label text for the print option that IsIncludeCoverPage controls.
            InstructionMessage = "Include Instructions As Per IMO In Print Report";
        }

        /// <summary>
        /// Used only in log view. It asks the service for the lock date of the signed-off ORB Part
        /// II logbook of the vessel and, if there is one, shows the month that ends on it.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.SignOff),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OrbPartB)
                };

                // Response stays null if the call is cancelled, in which case the date range is
                // left unchanged.
                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    response =
                        await
                        VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request,
                                                                                               GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The range ends at the lock date and starts one calendar month earlier. AddMonths
                // clamps the day, so a lock date on the 31st of a month after a 30-day month gives
                // a start on the 30th.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ToDate = response.LogbookLockDate;
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Only the sign-off command depends on StartDateTime, so only that command is refreshed
        /// here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        private void SearchEvent()
        {
            // A null record ID asks for a full reload that uses the current filters. The task is
            // not awaited, so the command returns at once.
            var task = FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        private void Clear()
        {
            // Both setters re-evaluate the commands, which disables Print, Search and Clear.
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            return FromDate != null || ToDate != null;
        }

        /// <summary>
        /// Stores the current session user in _loginBy. A cancelled call leaves the field
        /// unchanged.
        /// </summary>
        private async Task GetLoginUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _loginBy = await VMService.UserSessionData.GetCurrentUser();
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
        /// The bool payload is ignored. The request prepared by SignOff before navigating away is
        /// what gets sent.
        /// </summary>
        private void CompleteSignOff(bool obj)
        {
            var task = SignOffAsync(_signOffRequest);
        }

        /// <summary>
        /// Runs when the reopen view sends its comment on ID + "Reopen". Each ticked visible row
        /// receives the comment and its Entity is appended to the request that Reopen built. The
        /// request is then sent, as long as at least one row is still ticked.
        /// </summary>
        private void ReopenList(string comment)
        {
            if (CanReopen() && SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible))
            {
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
                    {
                        if (x.IsReopenSelected)
                        {
                            x.ReopenComment = comment;
                            _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                        }
                    });
                var task = ReopenAsync(_reopenRequest);
            }
        }

        /// <summary>
        /// Sent on this view's ID, for example by an event view opened with ParentId = ID. Only
        /// that record is reloaded, and it is merged into the list.
        /// </summary>
        private void RefreshList(string selectedId)
        {
            var task = FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }

        private void NavigateEditEvent(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }

        private void NavigateViewEvent(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// The row's discharge type is matched to a definition by comparing DischargeEventCode as a
        /// string with the key value of the enum. The event view opens only when a definition
        /// matches and has a view name; otherwise nothing happens.
        /// </summary>
        private void NavigateEventView(bool viewMode, EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            EnvironmentLogbookDischargeEventViewModel dischargeEvent = null;
            if (_eventTypeList != null && selectedItem != null && selectedItem.DischargeType != null && _eventTypeList.Any(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(selectedItem.DischargeType.Value)))
            {
                dischargeEvent = new EnvironmentLogbookDischargeEventViewModel(
                                    _eventTypeList.FirstOrDefault(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(selectedItem.DischargeType.Value)), this.NavigationContext, false);
            }

            // The parameter always marks the child as opened for approval, and passes this ID as
            // ParentId so the child can send a refresh for the record. Without a matched
            // definition, the discharge type defaults to OWS, port and sea both default to
            // applicable, and the quantity calculation defaults to 0.
            var parameter = new EnvironmentalManagementParameter()
            {
                MenuItem = EnvParameter.MenuItem,
                VesselId = EnvParameter.MenuItem.Identifier,
                WasteDischargeId = selectedItem.RecordId,
                DischargedType = selectedItem.DischargeType == null ? DischargeType.OWS : selectedItem.DischargeType.Value,
                SharedObject = dischargeEvent,
                ParentId = ID,
                IsViewMode = viewMode,
                IsForApprove = true,
                IsEditMode = !viewMode,
                ApplicableForPort = dischargeEvent != null ? dischargeEvent.ApplicableForPort : true,
                ApplicableForSea = dischargeEvent != null ? dischargeEvent.ApplicableForSea : true,
                QuantityCalculation = dischargeEvent != null && dischargeEvent.QuantityCalculation.HasValue ? dischargeEvent.QuantityCalculation.Value : 0
            };

            if (dischargeEvent != null && !string.IsNullOrWhiteSpace(dischargeEvent.ViewName))
            {
                parameter.DischargedTypeId = dischargeEvent.DischargeEventId;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, dischargeEvent.ViewName);
            }
        }

        /// <summary>
        /// Fills LastSignOffDate. For an activated logbook it reads the lock date of records in
        /// Verify status. Otherwise it reads the earliest open event date: with status Open in
        /// approve mode, with Verify in reopen mode, and with the initial Verify status in any
        /// other mode.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                var request = new EnvironmentalLogbookDetail()
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verify),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OrbPartB)
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    if (EnvParameter != null && EnvParameter.IsLogbookActivated)
                    {
                        response =
                            await
                            VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request,
                                                                                                   GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verify);
                        }
                        response =
                            await
                            VMService.DataService.VesselEnvManService.GetEnvironmentMinimumOpenEventDate(request,
                                                                                                   GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Left unchanged when the call was cancelled or returned no date.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// The header view model is created once and reused on later refreshes; only its vessel ID
        /// changes before it reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Fetch log book details.
        /// </summary>
        private async Task FetchLogSignOffDetails(string selectedId, CancellationToken token)
        {
            // A record is loaded on its own only when selectedId is not blank and already appears
            // in the list. Otherwise every record matching the mode filters is requested.
            EnvironmentORBPartBLogbookReportRequest request;
            if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId))
            {
                request = new EnvironmentORBPartBLogbookReportRequest
                {
                    VesselId = _envParameter.MenuItem.Identifier,
                    RecordId = selectedId
                };
            }
            else
            {
                request = new EnvironmentORBPartBLogbookReportRequest
                {
                    VesselId = _envParameter.MenuItem.Identifier
                };
            }

            // Sign-off and log-view modes also ask for deleted records, so they can be shown.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            // The status filter depends on the mode. Sign off and reopen read Verify records, and
            // approve reads Open records. Log view reads signed-off records inside FromDate and
            // ToDate, with ForPrint set.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verify);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForApprove)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForLogView)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.SignOff);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
                request.ForPrint = true;
            }

            // A cancelled call leaves the response null, and the list is then left untouched. The
            // counts below are still recomputed.
            List<EnvironmentORBPartBLogbookReportResponse> response = null;
            AddIsBusy();
            try
            {
                response =
                        await
                        VMService.DataService.VesselEnvManService.
                        GetEnvironmentORBPartBLogbookReport(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Single-record merge: only response rows whose ID matches selectedId are wrapped.
            // Each new row gets the one change handler that fits the mode.
            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                var signOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel>(
                    response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentORBPartBLogbookReportResponseViewModel(x, NavigationContext, false)));
                signOffEvents.ToList().ForEach(
                    x =>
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
                
                // The old rows with this ID are removed and cleaned up. The remaining rows are
                // appended to the new ones, and the whole list is refilled ordered by LogbookDate.
                // Clear and AddRange keep the same collection instance, so bindings to
                // SignOffEvents are not replaced.
                if (SignOffEvents != null && SignOffEvents.Any()
                    && signOffEvents != null)
                {
                    var replacedEvents = new SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel>(
                        SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList());
                    SignOffEvents.RemoveRange(replacedEvents);
                    signOffEvents.AddRange(SignOffEvents);
                    replacedEvents.CleanupItems();
                    SignOffEvents.Clear();
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.LogbookDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // Full reload: a new collection replaces SignOffEvents. Each row is wired to
                // exactly one handler, which depends on the mode; rows in log view get none.
                SignOffEvents =
                    new SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel>(
                        response.Select(x => new EnvironmentORBPartBLogbookReportResponseViewModel(x, NavigationContext, false)));
                SignOffEvents.ToList().ForEach(
                    x =>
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

            // The header checkbox needs at least one row. In sign-off mode it also needs a visible
            // row that is not deleted.
            IsSignOffAllEnable =
                SignOffEvents != null && SignOffEvents.Any();
            if (EnvParameter.IsForSignOff)
            {
                IsSignOffAllEnable =
                SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && (y.DeletedRecord.HasValue ? !y.DeletedRecord.Value : true));
            }
            // Worked example: five visible rows, three of them Open with one ticked for approval
            // and two in another status. This gives DetailCount 5, OpenCount 2 (visible rows whose
            // status is not Open), ApprovalCount 1 and ReadyForApproval 2. Deleted rows are
            // included in these counts.
            DetailCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible);
            OpenCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Open)) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Open));
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected);
            // The fetch may have changed what print depends on, so print is re-evaluated.
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps the reopen selection as one run, checking only visible, non-deleted rows. Ticking
        /// a row also ticks rows with the same LogbookDate and every row after it in list order.
        /// Unticking a row also unticks rows with the same LogbookDate and every older row. With
        /// rows A, B, C and D in date order, ticking B ticks B, C and D; then unticking C unticks C
        /// and B, and D stays ticked.
        /// </summary>
        private void ReopenSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                var isSelected = false;
                if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
                {
                    if (selectedItem.IsReopenSelected)
                    {
                        // Walks in list order. isSelected becomes true at the changed row or at
                        // the first row sharing its LogbookDate, and every later row is then
                        // ticked.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).ToList().
                            ForEach(
                                y =>
                                {
                                    if ((y.IsReopenSelected && y.RecordId == selectedItem.RecordId) || (selectedItem.LogbookDate == y.LogbookDate))
                                    {
                                        isSelected = true;
                                        if (!y.IsReopenSelected && selectedItem.LogbookDate == y.LogbookDate && y.RecordId != selectedItem.RecordId)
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
                        // Walks from the newest LogbookDate down. isUnSelected becomes true at the
                        // changed row or at a row sharing its date, and every older row is then
                        // unticked.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).OrderByDescending(z => z.LogbookDate).ToList().ForEach(
                           y =>
                           {
                               if ((!y.IsReopenSelected && y.RecordId == selectedItem.RecordId) || (selectedItem.LogbookDate == y.LogbookDate))
                               {
                                   isUnSelected = true;
                                   if (y.IsReopenSelected && selectedItem.LogbookDate == y.LogbookDate && y.RecordId != selectedItem.RecordId)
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

                // Whether reopen is enabled depends on the ticks just changed.
                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Approval ticks must form an unbroken run from the top of the list. Rows are walked in
        /// list order, and isSelected turns true at the changed row. Before that row, an unticked
        /// Open row or a row in another status blocks ticking it. After it, a row that is still
        /// ticked blocks unticking it. Example: R1 Open ticked, R2 Open unticked; ticking R3 finds
        /// the gap at R2, raises the alert and unticks R3 again.
        /// </summary>
        private void ApproveSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isBetweenReopenSelected = false;
                var isAfterSelected = false;
                SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).ToList().
                    ForEach(
                        x =>
                        {
                            if (x.RecordId == selectedItem.RecordId)
                            {
                                isSelected = true;
                            }

                            if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected
                                    && x.IsCheckBoxVisible && selectedItem.IsApproveSelected)
                            {
                                if (!x.IsApproveSelected && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.RecordId != selectedItem.RecordId)
                                {
                                    isBetweenUnSelected = true;
                                }
                                if (x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.RecordId != selectedItem.RecordId)
                                {
                                    isBetweenReopenSelected = true;
                                }
                            }

                            if (isSelected && !isAfterSelected && x.IsCheckBoxVisible
                                    && x.IsApproveSelected && !selectedItem.IsApproveSelected && x.RecordId != selectedItem.RecordId)
                            {
                                isAfterSelected = true;
                            }
                        });

                // Reverses the user's tick and explains why.
                if ((isBetweenUnSelected || isBetweenReopenSelected) && selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }

                // Restores the tick, since a later row still relies on this one being approved.
                if (isAfterSelected && !selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }

            // The cut-off is the LogbookDate of the last ticked live row in list order, and
            // becomes null when nothing is ticked. This runs even for a null row, so the date
            // always matches the current ticks.
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).LastOrDefault().LogbookDate;
            }
            else
            {
                StartDateTime = null;
            }
            // StartOnlyDate and StartOnlyTime are computed from StartDateTime, whose setter raises
            // only its own change, so their changes are raised here.
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);
            
            // Only the approval counts change here. DetailCount and OpenCount do not depend on
            // approval ticks.
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.DeletedRecord.GetValueOrDefault() && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.DeletedRecord.GetValueOrDefault() && !x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected);
            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
        }

        #region Sign Off

        /// <summary>
        /// Enabled when any visible row is ticked for sign off.
        /// </summary>
        private bool CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// The sign-off date is the LogbookDate of the last ticked visible row in list order, and
        /// all ticked rows go as details. Nothing is sent yet. In vessel view, the master
        /// verification view opens with this ID as ParentId, and sign off resumes in
        /// CompleteSignOff when it answers. Outside vessel view, only an alert is shown.
        /// </summary>
        private void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentORBPartBLogbookDetailRequest();
                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.OrbPartB;
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().LogbookDate;
                _signOffRequest.LogbookSignOffDetail =
                    SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).
                        ToList();

                if (IsVesselView)
                {
                    // Building the date from its parts drops the milliseconds of the current time,
                    // so the cut-off is exact to the second.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(NavigationContext, new EnvironmentalManagementParameter()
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

        private async Task SignOffAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            // Any earlier request is cancelled, and this call gets a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response =
                await VMService.DataService.VesselEnvManService.SignOffEnvironmentalORBPartBLogbook(request, true, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the call was cancelled. The view then stays open and shows no
            // message.
            if (response != null)
            {
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // The report months are the first day of each month in which a signed-off
                    // entry's LogbookDateForReport falls, without repeats, oldest first. Entries
                    // dated the 5th and 20th of one month and the 3rd of the next give two month
                    // starts. An entry with no date maps to default(DateTime).
                    var selectedMonths = request.LogbookSignOffDetail
                        .Select(x => x.LogbookDateForReport.HasValue
                            ? new DateTime(x.LogbookDateForReport.Value.Year, x.LogbookDateForReport.Value.Month, 1)
                            : default(DateTime))
                        .Distinct()
                        .OrderBy(y => y)
                        .ToList();
                    // The range starts at the earliest report date among all rows in the list, and
                    // ends at the latest report date among the signed-off entries.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.LogbookDateForReport).Value,
                                                           request.LogbookSignOffDetail.Max(x => x.LogbookDateForReport),
                                                           selectedMonths);
                }

                VMService.DialogService.AlertOnUI(MessageType.Message,
                                                     string.Format("{0} signed off successfully.",
                                                                   EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OrbPartB)));
                // Asks any browse page listening on this token to reload, then closes this view.
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }
        #endregion

        #region Reopen

        /// <summary>
        /// Produces one PDF of the ORB Part II report per month and stores each as a logbook
        /// document filed under the first day of that month. The month window is clipped to
        /// fromDate and toDate. Example: fromDate the 10th at 08:00 of month M, toDate the 15th at
        /// 12:00 of M+1. M covers the 10th 08:00 to the last day of M at 23:59, and M+1 covers its
        /// 1st at 00:00 to the 15th 12:00.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ORB_PART_II), GetCurrentCancellationToken());
                if(reportRequest!=null && selectedMonths!=null && selectedMonths.Any())
                {
                    // The same report definition is reused for every month; only its parameter
                    // values change between exports.
                    reportRequest.ReportFormat =  ReportExportTypes.PDF;
                    for (var i = 0; i < selectedMonths.Count; i++)
                    {
                        var monthStartDate = selectedMonths.ElementAt(i);
                        var minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        // The month ends one minute before the next month starts, so the report
                        // window stops at 23:59 of the month's last day.
                        var monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        var maxDate = monthEndDate < toDate ? monthEndDate : toDate.Value;
                        // Parameters are matched by substring in declaration order, so a name is
                        // set by the first branch whose text it contains. The values select
                        // signed-off records, deleted ones included, in print form, with no
                        // single-record filter.
                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@VesselId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { EnvParameter.MenuItem.Identifier };
                            }
                            else if (reportParameter.ParameterName.Contains("@FromDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { minDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@ToDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { maxDate };
                            }
                            else if (reportParameter.ParameterName.Contains("@Status"))
                            {
                                reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.SignOff) };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<object>() { true };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@ForPrint"))
                            {
                                reportParameter.ValueToSet = new List<object>() { true };
                            }
                        }
                        // Exports run one after another, since each one awaits the last.
                        await VMService.DataService.VesselReporting.ExportVesselReportForMerge(new MergeReportRequest()
                        {
                            ReportRequest = reportRequest,
                            AttributeType = VesselSpecificAttributeType.LogbookDocuments,
                            FileCreationDate = new DateTime(monthStartDate.Year,monthStartDate.Month,1),
                            LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OrbPartB),
                            DocumentCategory = DocumentCategory.MaritimeAffairs,
                            SubModule = SubModule.EnvironmentalManagement
                        }, GetCurrentCancellationToken());
                    }
                }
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
        /// Enabled when any visible row is ticked for reopen; deleted rows are not excluded here.
        /// </summary>
        private bool CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Prepares the request but does not send it. The sign-off date is the first ticked live
        /// row in list order, which is where reopening starts. The details stay empty until
        /// ReopenList fills them. The approve view then opens in reopen mode, and it answers on ID
        /// + "Reopen" with a comment.
        /// </summary>
        private void Reopen()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                _reopenRequest = new EnvironmentORBPartBLogbookDetailRequest();
                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.OrbPartB;
                _reopenRequest.LogbookSignOffDate = SignOffEvents.FirstOrDefault(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).LogbookDate;
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentORBPartBLogbookReportResponse>();

                // For a logbook that is not activated, the earliest open date read at refresh is
                // also sent.
                _reopenRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    _reopenRequest.InactiveLogbookStartDate = LastSignOffDate;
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
        /// Same token handling as SignOffAsync. On success it shows a message, refreshes the browse
        /// page and closes this view. A cancelled call does nothing further.
        /// </summary>
        private async Task ReopenAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response =
                await VMService.DataService.VesselEnvManService.ReopenEnvLogbookORBPartB(request, true, token);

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
                VMService.DialogService.AlertOnUI(MessageType.Message,
                                                     string.Format("{0} reopened successfully.",
                                                                   EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OrbPartB)));
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }
        #endregion

        #region Approve
        /// <summary>
        /// Enabled when any visible row is ticked for approval.
        /// </summary>
        private bool CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// An activated logbook needs the user to confirm the cut-off date held in StartDateTime.
        /// Only an explicit Yes, a non-null true, goes on; a dismissed dialog does not. A logbook
        /// that is not activated is approved without asking.
        /// </summary>
        private void Approve()
        {
            if (EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
                VMService.DialogService.Confirm(
                    string.Format("Once approved, the cut-off date will be set to {0}." +
                                "This will prevent entries from being made prior to this date.\n" +
                                "Click Yes to continue.", StartDateTime),
                    (result) =>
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

        /// <summary>
        /// The request carries StartDateTime as the sign-off date and the ticked live rows as
        /// details. The send is not awaited, so the command returns at once.
        /// </summary>
        private void ApproveLogbook()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                var request = new EnvironmentORBPartBLogbookDetailRequest();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.OrbPartB;
                request.LogbookSignOffDate = StartDateTime;
                request.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = LastSignOffDate;
                }
                request.LogbookSignOffDetail =
                SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).
                    Select(y => y.Entity).ToList();
                var task = ApproveAsync(request);
            }
        }

        /// <summary>
        /// Same token handling as the other updates. The success text also mentions master review
        /// when the logbook is activated.
        /// </summary>
        private async Task ApproveAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response =
                await VMService.DataService.VesselEnvManService.ApproveEnvironmentalORBPartBLogbook(request, true, token);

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
                VMService.DialogService.AlertOnUI(MessageType.Message,
                                                     string.Format("{0} approved successfully." + ((EnvParameter != null && EnvParameter.IsLogbookActivated) ? " Master will review and sign off these event(s)." : ""),
                                                                   EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.OrbPartB)));
                Messenger.Default.Send<bool>(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }
        #endregion

        #region Sign Off Selected

        /// <summary>
        /// Applies the same unbroken-run rule to sign-off ticks as ApproveSelected, but without any
        /// status check. The changed row cannot be ticked while an earlier visible row is unticked,
        /// and cannot be unticked while a later one is ticked. The whole check is skipped while the
        /// header checkbox is unticking every row.
        /// </summary>
        private void SignOffSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && (y.DeletedRecord.HasValue ? !y.DeletedRecord.Value : true)))
            {
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isAfterSelected = false;

                if (!(_isAllSignOffRecordUnselected == true))
                {
                    SignOffEvents.Where(y => y.IsCheckBoxVisible && (y.DeletedRecord.HasValue ? !y.DeletedRecord.Value : true)).ToList().
                    ForEach(
                        (x) =>
                        {
                            if (x.RecordId == selectedItem.RecordId)
                            {
                                isSelected = true;
                            }

                            if (!isSelected && !isBetweenUnSelected
                                    && x.IsCheckBoxVisible && selectedItem.IsEventSelected)
                            {
                                if (!x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                                {
                                    isBetweenUnSelected = true;
                                }
                            }

                            if (isSelected && !isAfterSelected && x.IsCheckBoxVisible
                                    && !selectedItem.IsEventSelected)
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
            // Keeps the header checkbox in step. It is ticked when the list has rows and no
            // visible, non-deleted row is left unticked. The field is written directly, and the
            // change raised by hand, so the setter does not re-tick or untick every row. A list
            // whose rows are all hidden or deleted also counts as ticked.
            if (SignOffEvents != null && SignOffEvents.Any() && !SignOffEvents.Any(x => x.IsCheckBoxVisible &&
                                                      (x.DeletedRecord.HasValue ? !x.DeletedRecord.Value : true) &&
                                                        !x.IsEventSelected))
            {
                _isSignOffSelected = true;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            else
            {
                _isSignOffSelected = false;
                RaisePropertyChanged(() => IsSignOffSelected);
            }

            // Enables or disables sign off to match the new ticks.
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Print

        /// <summary>
        /// Can print the report.
        /// </summary>
        /// <returns></returns>
        private bool CanPrint()
        {
            // Both ends of the range are required; Search uses the same test.
            return FromDate.HasValue && ToDate.HasValue;
        }

        /// <summary>
        /// Navigate to Print Preview.
        /// </summary>
        private void Print()
        {
            // The export runs in the background; the command does not wait for it.
            var task = PrintLogReportAsync();
        }

        /// <summary>
        /// Exports the verified-record report for the FromDate to ToDate range as a PDF, showing
        /// progress while it runs. The IncludeInstructions parameter, matched without the @ prefix,
        /// takes IsIncludeCoverPage. The busy count is raised before the token is made, and it is
        /// lowered in finally together with the progress cleanup, whatever the outcome.
        /// </summary>
        private async Task PrintLogReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ORBPartBVerifiedRecord), token);
                if(reportRequest!=null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { EnvParameter.MenuItem.Identifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@Status"))
                        {
                            reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.SignOff) };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@ForPrint"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                        else if (reportParameter.ParameterName.Contains("IncludeInstructions"))
                        {
                            reportParameter.ValueToSet = new List<object>() { IsIncludeCoverPage };
                        }
                    }
                    // The indicator has to exist before the export starts, because the export
                    // reports into it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Shown when no report definition is found under this name.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        #region Local methods
        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // An existing indicator is reused; a new one is subscribed to so that it can release
            // itself on completion.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Cleanups the progess.
        /// </summary>
        private void CleanupProgess()
        {
            // The handler is removed before the indicator is dropped, so the indicator holds no
            // link back to this view model. The null check makes a second call, from finally after
            // completion, do nothing.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Progresses the indicator on progress complete.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Releases the indicator once the export reports that it is complete.
            CleanupProgess();
        }

        #endregion

        /// <summary>
        /// Perform memory cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Undoes the three registrations made in the constructor, using the same token and
            // handler pairs so that no message reaches this instance afterwards.
            Messenger.Default.Unregister<bool>(this,
                                               ID + "CompleteSignOff",
                                               CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, ID + "Reopen", ReopenList);

            // The rows and the header are cleaned up before being dropped, so their own resources
            // are released.
            if (SignOffEvents != null)
            {
                SignOffEvents.Cleanup();
                SignOffEvents = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            // The command fields are cleared; if they are used again, their getters build new
            // commands.
            _signOffCommand = null;
            _reopenCommand = null;
            _printCommand = null;
            _clearCommand = null;
            _searchCommand = null;
            _editEventCommand = null;
            _viewEventCommand = null;

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
