/*
 * Drives a water ballast logbook screen in one of four modes: sign off, approve, reopen or log
 * view, chosen by the flags on the EnvironmentalManagementParameter given to RefreshAsync.
 * RefreshAsync loads the rows for that mode's status into SignOffEvents, along with a lock or
 * earliest-open date, the vessel header and the current user. Each row gets the single selection
 * handler for the mode, and that handler keeps ticks in an unbroken run in list order. Sign off
 * and reopen leave through another view and resume through Messenger callbacks keyed on ID, using
 * the request kept in _signOffRequest or _reopenRequest; approve submits directly. A successful
 * sign off, reopen or approve refreshes the browse page and closes the view, and sign off also
 * exports one PDF per month touched, while Print exports the FromDate–ToDate range.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.EnvironmentalManagement;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class WaterBallastActionsNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Three-state flag read by SignOffSelected with "!= true": it is true only during the bulk
        /// untick in IsSignOffSelected and otherwise null, and no shown code sets it to false.
        /// </summary>
        bool? _isAllSignOffRecordUnselected;
        /// <summary>
        /// Set to true in RefreshAsync for sign-off and log-view modes; nothing shown sets it back,
        /// so it keeps that value for the life of the instance.
        /// </summary>
        private bool _isForLogOrSignOff;
        private bool _isApproverVisible;
        /// <summary>
        /// Backs the Progress property; it exists only while a print export runs and is dropped by
        /// CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Built by Reopen just before navigating to the comment view. ReopenList later fills its
        /// detail list and submits it, so it must exist by the time that callback arrives.
        /// </summary>
        private EnvironmentORBPartBLogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff before navigating to master verification and submitted unchanged by
        /// CompleteSignOff once the messenger reports back.
        /// </summary>
        private EnvironmentORBPartBLogbookDetailRequest _signOffRequest;
        /// <summary>
        /// Backs DetailCount, the number of rows whose checkbox is visible after the last fetch.
        /// </summary>
        private int _detailCount;
        /// <summary>
        /// Catalogue of discharge event types taken from EnvParameter.SharedObject.
        /// NavigateEventView matches a row to an entry by comparing DischargeEventCode text with
        /// the key of the row's DischargeType.
        /// </summary>
        private List<EnvironmentLogbookDischargeEvent> _eventTypeList;
        /// <summary>
        /// Filled by GetLoginUser during RefreshAsync.
        /// </summary>
        private User _loginBy;
        private EnvironmentalManagementParameter _envParameter;
        /// <summary>
        /// Backs the header select-all checkbox. SignOffSelected writes it directly so that the
        /// bulk action in the setter does not run.
        /// </summary>
        private bool _isSignOffSelected;
        private bool _isSignOffAllEnable;
        private DateTime? _startDateTime;
        private DateTime? _lastSignOffDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel> _signOffEvents;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Backing fields for the counters shown in the header; FetchLogSignOffDetails and
        /// ApproveSelected recompute them.
        /// </summary>
        private int _approvalCount;
        private int _readyForApproval;
        private int _openCount;
        private bool _isIncludeCoverPage;
        private string _instructionMessage;
        #endregion

        #region Properties
        /// <summary>
        /// Bound flag that is true in sign-off and log-view modes.
        /// </summary>
        public bool IsForLogOrSignOff
        {
            get { return _isForLogOrSignOff; }
            set { Set(() => IsForLogOrSignOff, ref _isForLogOrSignOff, value); }
        }

        public bool IsApproverVisible
        {
            get { return _isApproverVisible; }
            set { Set(() => IsApproverVisible, ref _isApproverVisible, value); }
        }

        /// <summary>
        /// Progress object handed to the report export in PrintLogReportAsync; it is null whenever
        /// no print is running.
        /// </summary>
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

        public EnvironmentalManagementParameter EnvParameter
        {
            get { return _envParameter; }
            set { Set(() => EnvParameter, ref _envParameter, value); }
        }

        /// <summary>
        /// Select-all for sign off. MVVM Light's Set returns true only when the value actually
        /// changes, so assigning the current value again does nothing to the rows.
        /// </summary>
        public bool IsSignOffSelected
        {
            get { return _isSignOffSelected; }
            set
            {
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    // The new value is captured once so that both branches apply the same state to
                    // every row.
                    var isSelectAll = _isSignOffSelected;
                    // Untick branch: it runs only when at least one row is visible and not
                    // deleted, and the header is being cleared.
                    if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && (x.DeletedRecord == null || x.DeletedRecord == false)) && !isSelectAll)
                    {
                        _isAllSignOffRecordUnselected = true;
                        // Rows are cleared newest first so that each untick leaves no later row
                        // ticked. _isAllSignOffRecordUnselected also suppresses the order checks
                        // in SignOffSelected while this runs.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (x.DeletedRecord == null || x.DeletedRecord == false)).OrderByDescending(z => z.LogbookDateForReport).ToList().ForEach(y =>
                        {
                            y.IsEventSelected = isSelectAll;
                        });
                    }
                    else if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && (x.DeletedRecord == null || x.DeletedRecord == false)) && isSelectAll)
                    {
                        // Tick branch: rows are set in list order, so when a row's change reaches
                        // SignOffSelected, every earlier row is already ticked and the "previous
                        // one is still open" check does not trip.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (x.DeletedRecord == null || x.DeletedRecord == false)).ToList().ForEach(y =>
                        {
                            y.IsEventSelected = isSelectAll;
                        });
                    }

                    // The flag is reset to null, not false, so it only reads as true during the
                    // bulk untick above.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        /// <summary>
        /// Enables the select-all checkbox; FetchLogSignOffDetails sets it after each load.
        /// </summary>
        public bool IsSignOffAllEnable
        {
            get { return _isSignOffAllEnable; }
            set { Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value); }
        }

        /// <summary>
        /// Cut-off date for approval, set by ApproveSelected to the LogbookDate of the last ticked
        /// row and sent by ApproveLogbook as LogbookSignOffDate.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                Set(() => StartDateTime, ref _startDateTime, value);
                // Re-evaluates SignOffCommand after each change through the override of
                // RaiseCommandChanges.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Date-only view of StartDateTime for a date picker. The setter stores the value as given,
        /// so a bare date also replaces the time part.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime?.Date; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Time view of StartDateTime; it reads and writes the full value, date included.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get { return StartDateTime; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Closed lock date or earliest open-event date loaded by GetElectronicLogbookLockDate.
        /// Reopen and ApproveLogbook send it as InactiveLogbookStartDate for logbooks that are not
        /// activated.
        /// </summary>
        public DateTime? LastSignOffDate
        {
            get { return _lastSignOffDate; }
            set
            {
                Set(() => LastSignOffDate, ref _lastSignOffDate, value);
            }
        }

        /// <summary>
        /// Filter start for log view and printing. Print, Clear and Search all depend on it, so its
        /// setter re-evaluates all three.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // The command fields are created lazily and nulled by Cleanup, so each is checked
                // before raising.
                if (_printCommand != null)
                    _printCommand.RaiseCanExecuteChanged();
                if (_clearCommand != null)
                    _clearCommand.RaiseCanExecuteChanged();
                if (_searchCommand != null)
                    _searchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Filter end; its setter mirrors FromDate and refreshes the same three commands.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                if (_printCommand != null)
                    _printCommand.RaiseCanExecuteChanged();
                if (_clearCommand != null)
                    _clearCommand.RaiseCanExecuteChanged();
                if (_searchCommand != null)
                    _searchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Rows shown in the grid. A full fetch replaces the whole collection, while a single-row
        /// refresh edits it in place.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel> SignOffEvents
        {
            get { return _signOffEvents; }
            set { Set(() => SignOffEvents, ref _signOffEvents, value); }
        }

        /// <summary>
        /// Created on first use by GetVesselHeaderDetail and reused on later refreshes.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Number of verified, selectable rows ticked for approval.
        /// </summary>
        public int ApprovalCount
        {
            get { return _approvalCount; }
            set
            {
                Set(() => ApprovalCount, ref _approvalCount, value);
            }
        }

        /// <summary>
        /// Number of verified, selectable rows not ticked for approval.
        /// </summary>
        public int ReadyForApproval
        {
            get { return _readyForApproval; }
            set
            {
                Set(() => ReadyForApproval, ref _readyForApproval, value);
            }
        }

        /// <summary>
        /// Number of selectable rows whose status is not Verified.
        /// </summary>
        public int OpenCount
        {
            get { return _openCount; }
            set
            {
                Set(() => OpenCount, ref _openCount, value);
            }
        }

        /// <summary>
        /// Sent as the IncludeInstructions report parameter when printing.
        /// </summary>
        public bool IsIncludeCoverPage
        {
            get { return _isIncludeCoverPage; }
            set
            {
                Set(() => IsIncludeCoverPage, ref _isIncludeCoverPage, value);
            }
        }

        /// <summary>
        /// Label text set at the end of RefreshAsync.
        /// </summary>
        public string InstructionMessage
        {
            get { return _instructionMessage; }
            set
            {
                Set(() => InstructionMessage, ref _instructionMessage, value);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Lazily created sign-off command, enabled while any visible row is ticked for sign off.
        /// </summary>
        RelayCommand _signOffCommand;
        public RelayCommand SignOffCommand
        {
            get { return _signOffCommand ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff)); }
        }

        /// <summary>
        /// Lazily created reopen command, enabled while any visible row is ticked for reopen.
        /// </summary>
        RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); }
        }

        /// <summary>
        /// Lazily created approve command, enabled while any visible row is ticked for approval.
        /// </summary>
        RelayCommand _approveCommand;
        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove)); }
        }

        /// <summary>
        /// Lazily created print command, enabled only when both FromDate and ToDate are set.
        /// </summary>
        RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
        }

        /// <summary>
        /// Lazily created clear command, enabled while either date is set.
        /// </summary>
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Search shares CanPrint, so it needs both dates set.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint)); }
        }

        /// <summary>
        /// Opens the selected row in edit mode. It has no CanExecute, so it is always enabled, and
        /// a null row is ignored in NavigateEditEvent.
        /// </summary>
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> _editEventCommand;
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> EditEventCommand
        {
            get { return _editEventCommand ?? (_editEventCommand = new RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel>(NavigateEditEvent)); }
        }

        /// <summary>
        /// Opens the selected row read-only through the same path as edit.
        /// </summary>
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> _viewEventCommand;
        public RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel> ViewEventCommand
        {
            get { return _viewEventCommand ?? (_viewEventCommand = new RelayCommand<EnvironmentORBPartBLogbookReportResponseViewModel>(NavigateViewEvent)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base title and description default to the approve wording until RefreshAsync sets
        /// them for the actual mode.
        /// </summary>
        public WaterBallastActionsNavigationViewModel()
            : base("Log Book Approve - Water Ballast", "Log Book Approve - Water Ballast")
        {
            //Navigation Messenger Callbacks
            Messenger.Default.Register<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            // A string on the bare ID carries a record id, so the row list refreshes and only that
            // row is re-fetched when it is already loaded.
            Messenger.Default.Register<string>(this, ID, RefreshList);
            // A string on ID + "Reopen" is the comment typed in the reopen view, and ReopenList
            // uses it to finish the reopen.
            Messenger.Default.Register<string>(this, ID + "Reopen", ReopenList);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Entry point for each navigation. It sets the mode from the parameter, then loads rows,
        /// dates, the vessel header and the user, and sets the print instruction label last.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // The "as" cast yields null for any other parameter type, in which case the mode flags
            // are not applied.
            EnvParameter = parameter as EnvironmentalManagementParameter;

            if (EnvParameter != null)
            {
                // The first true flag picks the title, so approve takes priority over log view,
                // log view over reopen, and reopen over sign off. For example, a parameter with
                // both IsForApprove and IsForSignOff gets the approve title. No flag gives an
                // empty title.
                Title = Description = EnvParameter.IsForApprove
                    ? "Log Book Approve - Water Ballast"
                    : EnvParameter.IsForLogView
                    ? "Log View - Water Ballast"
                    : EnvParameter.IsForReopen
                    ? "Log Book Reopen - Water Ballast"
                    : EnvParameter.IsForSignOff
                    ? "Log Book Sign Off - Water Ballast"
                    : "";

                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }

            // The event type list is needed to open edit and view screens. Without it,
            // NavigateEventView finds no type and does not navigate.
            if (EnvParameter.SharedObject != null && EnvParameter.SharedObject is List<EnvironmentLogbookDischargeEvent>)
            {
                // The list is replaced only when SharedObject holds this exact list type;
                // otherwise any earlier list is kept.
                _eventTypeList = (EnvParameter.SharedObject as List<EnvironmentLogbookDischargeEvent>);
            }

            // Any request still running from a previous refresh is cancelled before the new loads
            // start.
            ReleaseCurrentCancelationToken();
            // This token is passed to the parallel loads below.
            var token = CreateCurrentCancelationToken();

            // Setting the dates also re-evaluates Print, Clear and Search.
            FromDate = EnvParameter.FromDate;
            // In log view these values can be overridden by the lock-date lookup that follows.
            ToDate = EnvParameter.ToDate;

            // Log view first moves the filter to the month ending at the last closed date, so the
            // fetch that follows uses that range.
            if (EnvParameter.IsForLogView)
            {
                await GetElectronicLogbookSignOffDate(token);
            }

            // The four loads run concurrently. Each one brackets its own AddIsBusy and
            // RemoveIsBusy, so the busy state lasts until the last one finishes. The vessel header
            // load takes no token.
            await Task.WhenAll(
                        FetchLogSignOffDetails(null, token),
                        GetElectronicLogbookLockDate(token),
                        GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier), GetLoginUser(token));

            InstructionMessage = "Include Instructions As Per IMO In Print Report";
        }

        /// <summary>
        /// Looks up the Closed lock date of the Part B logbook for the vessel and, when one is
        /// found, moves the log-view filter to the month before it.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            // With no vessel id, nothing is requested and the dates from the parameter stay as
            // they are.
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Closed),
                    LogbookTypeId = EnumsHelper.GetKeyValue<EnvironmentalManagerLogbookType>(EnvironmentalManagerLogbookType.PartBORB),
                };

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed, leaving response null, so the dates are
                    // not touched.
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate != null)
                {
                    ToDate = response.LogbookLockDate;
                    // The range is the one month up to the lock date. For example, a lock date of
                    // 15 May gives 15 April to 15 May.
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Override called from the StartDateTime setter; only SignOffCommand is refreshed here,
        /// and the other commands are refreshed where their own inputs change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SignOffCommand != null)
                SignOffCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Full reload with the current date filter. It is started without being awaited, so the
        /// command returns before the rows arrive.
        /// </summary>
        private void SearchEvent()
        {
            FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Each setter re-evaluates the commands, so after this Clear disables itself along with
        /// Print and Search.
        /// </summary>
        private void Clear()
        {
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            return FromDate != null || ToDate != null;
        }

        /// <summary>
        /// Loads the signed-in user into _loginBy. A cancellation leaves the field unchanged.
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
        /// This is the messenger callback after master verification. It signs off using the request
        /// SignOff built before navigating away, so SignOff must run first.
        /// </summary>
        private void CompleteSignOff(bool obj)
        {
            // The bool payload is ignored. The stored request is submitted without being awaited.
            SignOffAsync(_signOffRequest);
        }

        /// <summary>
        /// This is the callback from the reopen comment view. The comment is copied onto every
        /// ticked row and the rows are added to the request prepared in Reopen, which must already
        /// exist.
        /// </summary>
        private void ReopenList(string comment)
        {
            // Nothing happens unless some visible row is ticked for reopen.
            if (CanReopen())
            {
                // Only rows with a visible checkbox are considered; the deleted filter used in
                // Reopen is not applied here.
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
                {
                    if (x.IsReopenSelected)
                    {
                        x.ReopenComment = comment;
                        _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                    }
                });

                // Submission is not awaited; ReopenAsync shows the result and closes the view.
                ReopenAsync(_reopenRequest);
            }
        }

        /// <summary>
        /// A selectedId that matches a loaded row triggers a single-row refresh; any other value,
        /// including null or empty, reloads the whole list.
        /// </summary>
        private void RefreshList(string selectedId)
        {
            FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }
        /// <summary>
        /// Edit entry point from EditEventCommand.
        /// </summary>
        private void NavigateEditEvent(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }

        /// <summary>
        /// Read-only entry point from ViewEventCommand.
        /// </summary>
        private void NavigateViewEvent(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// Builds the parameter for the event editor and navigates only when the row's discharge
        /// type maps to a known event type. The viewMode flag sets IsViewMode and its inverse
        /// IsEditMode.
        /// </summary>
        private void NavigateEventView(bool viewMode, EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            EnvironmentLogbookDischargeEventViewModel selectedEventType = null;
            // The match converts both sides to text: the list entry's DischargeEventCode through
            // ToString and the row's DischargeType through its enum key value.
            if (_eventTypeList != null && selectedItem != null && selectedItem.DischargeType != null && _eventTypeList.Any(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(selectedItem.DischargeType.Value)))
            {
                // FirstOrDefault uses the same predicate as the Any above, so it finds an entry
                // here.
                selectedEventType = new EnvironmentLogbookDischargeEventViewModel(_eventTypeList.FirstOrDefault(x => x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(selectedItem.DischargeType.Value)), NavigationContext, false);

            }

            // ParentId carries this view's ID. IsForApprove is set in every case, and when no
            // event type matched, port and sea default to true and QuantityCalculation defaults to
            // 0.
            var p = new EnvironmentalManagementParameter
            {
                MenuItem = EnvParameter.MenuItem,
                VesselId = EnvParameter.MenuItem.Identifier,
                WasteDischargeId = selectedItem.RecordId,
                DischargedType = selectedItem.DischargeType ?? DischargeType.OrbPartBEvent,
                SharedObject = selectedEventType,
                ParentId = ID,
                IsViewMode = viewMode,
                IsForApprove = true,
                IsEditMode = !viewMode,
                ApplicableForPort = selectedEventType != null ? selectedEventType.ApplicableForPort : true,
                ApplicableForSea = selectedEventType != null ? selectedEventType.ApplicableForSea : true,
                QuantityCalculation = selectedEventType != null && selectedEventType.QuantityCalculation.HasValue ? selectedEventType.QuantityCalculation.Value : 0
            };

            // Navigation happens only when a matching event type with a view name was found.
            // Otherwise the click does nothing.
            if (selectedEventType != null && !string.IsNullOrWhiteSpace(selectedEventType.ViewName))
            {
                // The event id is only known once a type is matched, so it is set here rather than
                // in the initializer.
                p.DischargedTypeId = selectedEventType.DischargeEventId;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, p, selectedEventType.ViewName);
            }
        }

        /// <summary>
        /// Fills LastSignOffDate for the current mode. The request starts with status SignedOff,
        /// and sign-off and log-view modes on an inactive logbook keep that status for the minimum
        /// open-event query.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // A blank vessel id skips the lookup, leaving LastSignOffDate as it was.
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = EnvParameter.MenuItem.Identifier,
                    StatusId = EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.SignedOff),
                    LogbookTypeId = EnumsHelper.GetKeyValue<EnvironmentalManagerLogbookType>(EnvironmentalManagerLogbookType.PartBORB),
                };

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    // An activated logbook reads the sign-off lock date. Otherwise the date is the
                    // earliest open event in the mode's status: Verified when approving, SignedOff
                    // when reopening.
                    if (EnvParameter != null && EnvParameter.IsLogbookActivated)
                    {
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            // Approve mode looks for the earliest event still in Verified status.
                            request.StatusId = EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Verified);
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            // Reopen mode looks for the earliest event in SignedOff status.
                            request.StatusId = EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.SignedOff);
                        }

                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentMinimumOpenEventDate(request, GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response or date leaves the previous LastSignOffDate in place.
                if (response != null && response.LogbookLockDate != null)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// Points the header at the vessel and reloads it. The busy counter wraps the reload
        /// directly, with no try or finally.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // ID is passed so the header is tied to this view.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads rows for the current mode and either replaces the list or refreshes one row. It
        /// then recomputes select-all, the counters and Print.
        /// </summary>
        private async Task FetchLogSignOffDetails(string selectedId, CancellationToken token)
        {
            EnvironmentORBPartBLogbookReportRequest request;
            // RecordId is sent only when that record is already in the list; otherwise the whole
            // list is requested and later treated as a full reload.
            if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId))
                request = new EnvironmentORBPartBLogbookReportRequest { VesselId = _envParameter.MenuItem.Identifier, RecordId = selectedId };
            else
                request = new EnvironmentORBPartBLogbookReportRequest { VesselId = _envParameter.MenuItem.Identifier };

            // Sign-off and log-view modes also receive deleted rows, which the selection rules
            // then skip.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            // Sign-off and reopen both list SignedOff rows, and approve lists Verified rows. None
            // of these three modes applies the date filter.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                //Signoff & Reopen
                request.Status = EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.SignedOff);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForApprove)
            {
                //Verified
                request.Status = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForLogView)
            {
                // Log view lists Closed rows inside the FromDate–ToDate range, formatted for
                // print.
                request.Status = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Closed);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
                request.ForPrint = true;
            }

            List<EnvironmentORBPartBLogbookReportResponse> response = null;
            AddIsBusy();
            try
            {
                // This fetch uses the token passed in, unlike the lock-date lookups, which read
                // the current token.
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentWaterBallastLogbookReport(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // This branch runs when the server returns rows for a specific selectedId.
            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                // Single-row refresh: only the re-fetched record is rebuilt and given handlers.
                // The old copy is then swapped out and the list is re-sorted by LogbookDate, so
                // the order-based selection rules still hold.
                SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel> signOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel>(response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentORBPartBLogbookReportResponseViewModel(x, NavigationContext, false)));

                // Handlers follow the same priority as the title: sign off before approve before
                // reopen.
                signOffEvents.ToList().ForEach(x => {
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

                // If SignOffEvents is empty or null, a single-row refresh leaves the list
                // unchanged.
                if (SignOffEvents != null && SignOffEvents.Any() && signOffEvents != null)
                {
                    // The old copies of the record are removed and cleaned up before the new copy
                    // is merged in.
                    var removedEvents = SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList();
                    SignOffEvents.RemoveRange(removedEvents);
                    removedEvents.ForEach(x => x.Cleanup());
                    // The surviving old rows are moved into the new collection before the original
                    // collection is cleared; only the replaced row is cleaned up.
                    signOffEvents.AddRange(SignOffEvents);
                    SignOffEvents.Clear();
                    // The final order is ascending LogbookDate, which ReopenSelected,
                    // ApproveSelected and SignOffSelected all rely on as list order.
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.LogbookDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // Only the handler for the current mode is attached, so a row raises into at most
                // one of SignOffSelected, ApproveSelected or ReopenSelected.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartBLogbookReportResponseViewModel>(response.Select(x => new EnvironmentORBPartBLogbookReportResponseViewModel(x, NavigationContext, false)));

                SignOffEvents.ToList().ForEach(x => {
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
            // Default rule: any row at all enables select-all.
            IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any();
            if (EnvParameter.IsForSignOff)
            {
                // In sign-off mode, select-all is enabled only if at least one selectable row is
                // not deleted. In other modes any row at all enables it.
                IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible == true && (y.DeletedRecord != null ? (bool)!y.DeletedRecord : true));
            }

            // An empty or null list gives zero for every counter, not an exception.
            DetailCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true);
            // Example: four selectable rows, one Verified and three SignedOff, gives an OpenCount
            // of 3.
            OpenCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified)) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true && x.StatusId != EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified));
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected);
            // ReadyForApproval counts verified, selectable rows not yet ticked for approval.
            // ApprovalCount counts those that are ticked.
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected == false);

            // Print depends on the dates, which log view may have changed, so it is re-evaluated
            // after each load.
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handler for a row's reopen tick. It extends or trims the ticked set so that reopen
        /// always covers a run reaching the newest row, then re-evaluates ReopenCommand.
        /// </summary>
        private void ReopenSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                var isSelected = false;

                // Hidden and deleted rows take no part in the adjustment.
                if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false))
                {
                    // Ticking walks rows in list order, which is ascending LogbookDate. Example:
                    // for A on 1 May, B on 2 May and C on 3 May, ticking B leaves A alone, matches
                    // B, and then ticks C because isSelected is already true.
                    if (selectedItem.IsReopenSelected)
                    {
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false).ToList().ForEach(y =>
                        {
                            // With a row just ticked, any row sharing its LogbookDate is ticked,
                            // and every row after the first match in list order is ticked as well.
                            // Reopen therefore always covers a tail of the log with no gaps.
                            if (y.IsReopenSelected && y.RecordId == selectedItem.RecordId || (selectedItem.LogbookDate == y.LogbookDate))
                            {
                                isSelected = true;
                                // Rows on the same LogbookDate as the selected row are ticked with
                                // it, even when they come before it in the list.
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
                        // Example: with A, B and C ticked, unticking B walks C, B, A. C comes
                        // before the match and stays ticked, B matches, and A after it is cleared,
                        // leaving only C.
                        var isUnSelected = false;
                        // For an untick, rows are walked newest first. Same-date rows and every
                        // earlier row in the descending walk (which are the later-dated ones) are
                        // cleared, so the reopened set stays a tail.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false).OrderByDescending(z => z.LogbookDate).ToList().ForEach(y =>
                        {
                            if (!y.IsReopenSelected && y.RecordId == selectedItem.RecordId || (selectedItem.LogbookDate == y.LogbookDate))
                            {
                                isUnSelected = true;
                                // Same-date rows are cleared together with the selected row.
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

                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Handler for a row's approve tick. It refuses a tick that would leave a gap before the
        /// row and refuses an untick that would leave a later row ticked, and in each case it
        /// alerts and restores the box. It then recomputes the cut-off date and counters.
        /// </summary>
        private void ApproveSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && y.DeletedRecord.GetValueOrDefault() == false))
            {
                // isBetweenUnSelected marks an earlier Verified row that is still unticked, and
                // isBetweenReopenSelected marks an earlier row that is not Verified at all.
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isBetweenReopenSelected = false;
                var isAfterSelected = false;

                SignOffEvents.Where(y => y.IsCheckBoxVisible && y.DeletedRecord.GetValueOrDefault() == false).ToList().ForEach(x =>
                {
                    // Finding the selected row stops the earlier-row checks from that point on.
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }
                    // The earlier-row checks run only when the selected row has just been ticked.
                    if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected && x.IsCheckBoxVisible && selectedItem.IsApproveSelected)
                    {
                        if (!x.IsApproveSelected && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified)
                        && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenUnSelected = true;
                        }

                        if (x.StatusId != EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified)
                        && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenReopenSelected = true;
                        }
                    }

                    // The later-row check runs only when the selected row has just been unticked.
                    if (isSelected && !isAfterSelected && x.IsCheckBoxVisible && x.IsApproveSelected && !selectedItem.IsApproveSelected
                        && x.RecordId != selectedItem.RecordId)
                    {
                        isAfterSelected = true;
                    }
                });

                // Example: for A, B and C all Verified with none ticked, ticking C finds A
                // unticked before it, so the alert shows and C is unticked again.
                if ((isBetweenUnSelected || isBetweenReopenSelected) && selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }

                // Example: with A and B ticked, unticking A finds B still ticked after it, so the
                // alert shows and A is ticked again.
                if (isAfterSelected && !selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }

            // The cut-off shown to the user and sent as LogbookSignOffDate is the LogbookDate of
            // the last ticked live row in list order. It is null when nothing is ticked.
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false))
            {
                // With rows in ascending date order, this is the newest ticked row. Example: ticks
                // on 1 May and 2 May give a StartDateTime of 2 May.
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false).LastOrDefault().LogbookDate;
            }
            else
            {
                StartDateTime = null;
            }

            // Only StartDateTime raises its own change. The two views derived from it must be
            // raised here, or the date and time pickers keep their old values.
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);

            // Deleted rows are excluded only from the "any" guard, not from the count itself. A
            // mix of deleted and live rows can therefore count deleted ones as well.
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected && x.DeletedRecord.GetValueOrDefault() == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected == true);
            // ReadyForApproval uses the same split as ApprovalCount: the "any" guard skips deleted
            // rows, but the count does not.
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected == false && x.DeletedRecord.GetValueOrDefault() == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible == true && x.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Verified) && x.IsApproveSelected == false);

            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled while any visible row is ticked for sign off; deleted rows are not excluded
        /// here.
        /// </summary>
        private bool CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Prepares _signOffRequest from the ticked rows and, on a vessel view, opens master
        /// verification. The actual submission happens later in CompleteSignOff.
        /// </summary>
        private void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentORBPartBLogbookDetailRequest();

                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.PartBORB;
                // The sign-off date is the LogbookDate of the last ticked row in list order.
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().LogbookDate;
                // The detail list carries the underlying entity of each ticked row, in list order.
                _signOffRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).ToList();

                // IsVesselView decides the path. Outside a vessel view the request is still built
                // and kept, but only the alert is shown.
                if (IsVesselView)
                {
                    EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.IEnvironmentalManagementNavigation nav = VMService.ModuleNavigationService.EnvironmentalManagement;
                    // The cut-off is the current local time truncated to whole seconds.
                    nav.NavigateToMasterVerificationNavigationView(NavigationContext, new EnvironmentalManagementParameter { ParentId = ID, CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) });
                }
                else
                {
                    VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        /// <summary>
        /// Submits a sign-off request and, on success, exports monthly reports, shows a message,
        /// refreshes the browse page and closes the view.
        /// </summary>
        private async Task SignOffAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            // The earlier token is released first, so any load still running is cancelled before
            // the sign off starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.SignOffEnvironmentalORBPartBLogbook(request, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, in which case no report, message or close
            // follows.
            if (response != null)
            {
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // Each signed-off record is bucketed to the first day of its month, so one PDF
                    // is produced per month touched. Records without a report date fall into
                    // DateTime.MinValue.
                    List<DateTime> selectedMonths = request.LogbookSignOffDetail.Select(x =>
                    {
                        // Example: report dates of 5 March, 28 March and 2 April give the months 1
                        // March and 1 April.
                        return x.LogbookDateForReport != null
                        ? new DateTime(x.LogbookDateForReport.Value.Year, x.LogbookDateForReport.Value.Month,
                        1) : new DateTime();
                    }).Distinct().OrderBy(y => y).ToList();

                    // The lower bound is the earliest report date over the whole list, while the
                    // upper bound is the latest over the signed-off records only.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.LogbookDateForReport), request.LogbookSignOffDetail.Max(x => x.LogbookDateForReport), selectedMonths);
                }

                // The logbook type's description fills the message.
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} signed off successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.PartBORB)));

                // Broadcasts true on the "RefreshEnvBrowsePage" token so any listening browse page
                // reloads.
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Exports one PDF of Closed records per month in selectedMonths, clipping the first and
        /// last months to fromDate and toDate, and files each one against the vessel.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                // The report definition is looked up by the water ballast actions report key. If
                // it is not found, nothing is exported.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EnvironmentalWBActions), GetCurrentCancellationToken());
                // An empty month list or a missing definition skips exporting without any message.
                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    for (int i = 0; i < selectedMonths.Count; i++)
                    {
                        DateTime monthStartDate = selectedMonths.ElementAt(i);
                        // The first and last months are clipped to the overall range. For example,
                        // a fromDate of 10 March and a toDate of 20 April give one report for
                        // 10–31 March and one for 1–20 April.
                        var minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        // The month end is one minute before the next month starts. For March that
                        // is 31 March 23:59.
                        DateTime monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        var maxDate = monthEndDate < toDate ? monthEndDate : toDate.Value;

                        // The same ReportLight instance is reused for every month. Each pass
                        // overwrites the date parameters before export, so the loop must stay
                        // sequential.
                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            // Parameters are matched by substring, and the first matching branch
                            // wins. Names matching none of the listed tokens are left with their
                            // existing values.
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
                                // Monthly exports always request Closed records and include
                                // deleted ones.
                                reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed) };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<object> { true };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                // A null RecordId asks for every record in the date range, not
                                // just one.
                                reportParameter.ValueToSet = new List<object> { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@ForPrint"))
                            {
                                reportParameter.ValueToSet = new List<object> { true };
                            }
                        }

                        // Each file is stamped with the first of its month, which ties the stored
                        // PDF to that month against the vessel.
                        await VMService.DataService.VesselReporting.ExportVesselReportForMerge(new MergeReportRequest
                        {
                            ReportRequest = reportRequest,
                            AttributeType = VesselSpecificAttributeType.MLC_discharge_monitoring_and_control_logs,
                            FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                            LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.PartBORB),
                            DocumentCategory = DocumentCategory.EnvironmentalLogbook,
                            SubModule = SubModule.ElectronicLogBook,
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
        /// Enabled while any visible row is ticked for reopen.
        /// </summary>
        private bool CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Prepares _reopenRequest from the ticked live rows and navigates to the comment view.
        /// ReopenList later adds the rows and submits the request.
        /// </summary>
        private void Reopen()
        {

            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false))
            {
                _reopenRequest = new EnvironmentORBPartBLogbookDetailRequest();

                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.PartBORB;
                // The reopen date is the first ticked live row in list order, which is the start
                // of the reopened tail.
                _reopenRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsReopenSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false).FirstOrDefault().LogbookDate;
                // The list starts empty; ReopenList fills it once the comment is known.
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentORBPartBLogbookReportResponse>();
                _reopenRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;

                // For a logbook that is not activated, the server is given the earliest open-event
                // date loaded into LastSignOffDate.
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    _reopenRequest.InactiveLogbookStartDate = LastSignOffDate;
                }

                if (CanReopen())
                {
                    // The comment view is opened in reopen mode with this view's ID as parent. The
                    // reply is expected on ID + "Reopen", where ReopenList listens.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(NavigationContext, new EnvironmentalManagementParameter { IsForReopen = true, ParentId = ID });
                }
            }
        }

        /// <summary>
        /// Submits the reopen and, on success, shows a message, refreshes the browse page and
        /// closes the view.
        /// </summary>
        private async Task ReopenAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            // Releasing the earlier token cancels any load still running before the reopen starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ReopenEnvLogbookORBPartB(request, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, so the view stays open with no message.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} reopened successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.PartBORB)));

                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Enabled while any visible row is ticked for approval.
        /// </summary>
        private bool CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible);
        }

        private void Approve()
        {
            // Only activated logbooks ask for confirmation, because approving there fixes a
            // cut-off date before which no entries can be made.
            if (EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
                // StartDateTime is formatted with the default date format. string.Format shows a
                // null value as empty text.
                VMService.DialogService.Confirm(string.Format("Once approved, the cut-off date will be set to {0}.This will prevent entries from being made prior to this date.\nClick Yes to continue.", this.StartDateTime), result =>
                {
                    // A dismissed dialog gives a null result, which is treated as No.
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
        /// Builds the approval request from the ticked live rows and submits it. The cut-off date
        /// is StartDateTime as computed by ApproveSelected.
        /// </summary>
        private void ApproveLogbook()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false))
            {
                EnvironmentORBPartBLogbookDetailRequest request = new EnvironmentORBPartBLogbookDetailRequest();

                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.PartBORB;
                request.LogbookSignOffDate = this.StartDateTime;
                request.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;
                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = LastSignOffDate;
                }

                request.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.DeletedRecord.GetValueOrDefault() == false).Select(y => y.Entity).ToList();

                // Submission is not awaited; ApproveAsync shows the result and closes the view.
                ApproveAsync(request);
            }
        }

        /// <summary>
        /// Submits the approval and, on success, shows a message, refreshes the browse page and
        /// closes the view.
        /// </summary>
        private async Task ApproveAsync(EnvironmentORBPartBLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ApproveEnvironmentalORBPartBLogbook(request, true, token);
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
                // Activated logbooks add a note that the Master will sign off next.
                VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} approved successfully." + (EnvParameter != null && EnvParameter.IsLogbookActivated ? " Master will review and sign off these event(s)." : ""), EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.PartBORB)));

                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Handler for a row's sign-off tick. It keeps ticks in an unbroken run from the first row,
        /// alerting and restoring the box on a violation, then syncs the header checkbox and
        /// SignOffCommand. Unlike approval, the status is not checked.
        /// </summary>
        private void SignOffSelected(EnvironmentORBPartBLogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && (y.DeletedRecord != null ? (bool)!y.DeletedRecord : true)))
            {
                var isSelected = false;
                var isBetweenUnSelected = false;
                var isAfterSelected = false;

                // During a bulk untick from IsSignOffSelected the order checks are skipped, so
                // each row can be cleared without the "record selected after" alert putting it
                // back.
                if (_isAllSignOffRecordUnselected != true)
                {
                    // Walks live rows in list order. Earlier rows are checked only on a tick and
                    // later rows only on an untick, mirroring ApproveSelected.
                    SignOffEvents.Where(y => y.IsCheckBoxVisible && (y.DeletedRecord != null ? (bool)!y.DeletedRecord : true)).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }

                        if (!isSelected && !isBetweenUnSelected && x.IsCheckBoxVisible && selectedItem.IsEventSelected)
                        {
                            if (!x.IsEventSelected
                            && x.RecordId != selectedItem.RecordId)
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

                // Example: for A, B and C with A ticked and B not, ticking C finds B unticked
                // before it, so C is unticked again.
                if (isBetweenUnSelected && selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("Cannot sign off this record as the previous one is still open.");
                    selectedItem.IsEventSelected = false;
                }

                // Example: with A and B ticked, unticking A finds B ticked after it, so A is
                // ticked again.
                if (isAfterSelected && !selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("There is record selected for sign off after current record.");
                    selectedItem.IsEventSelected = true;
                }
            }

            // The header box shows ticked only when every live, selectable row is ticked. Rows
            // that are hidden or deleted are ignored by the predicate. The field is set directly
            // to avoid re-running the bulk select or clear in the property setter.
            if (SignOffEvents != null && SignOffEvents.Any() && !SignOffEvents.Any(x =>
            (x.IsCheckBoxVisible && (x.DeletedRecord != null ? (bool)!x.DeletedRecord : true)) ? !x.IsEventSelected : false))
            {
                // Example: three live rows all ticked set the header to ticked; unticking any one
                // of them clears it.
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

        /// <summary>
        /// Also used by SearchCommand.
        /// </summary>
        private bool CanPrint()
        {
            return FromDate != null && ToDate != null;
        }

        /// <summary>
        /// Starts the print without awaiting it.
        /// </summary>
        private void Print()
        {
            PrintLogReportAsync();
        }

        /// <summary>
        /// Exports the water ballast report as a PDF for the current date range, showing progress.
        /// A missing report definition produces an error alert.
        /// </summary>
        private async Task PrintLogReportAsync()
        {
            // The busy flag is raised before the token swap so that the screen shows busy
            // immediately.
            AddIsBusy();

            // Releasing the earlier token cancels any load still running before the print starts.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                // The token created just above is passed to the report lookup.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EnvironmentalWBActions), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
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
                            reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed) };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object> { true };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@ForPrint"))
                        {
                            reportParameter.ValueToSet = new List<object> { true };
                        }
                        else if (reportParameter.ParameterName.Contains("IncludeInstructions"))
                        {
                            // IsIncludeCoverPage sets whether the instructions are included.
                            reportParameter.ValueToSet = new List<object> { IsIncludeCoverPage };
                        }
                    }

                    CreateProgess();

                    // The progress indicator is cleared in finally and again on completion.
                    // CleanupProgess tolerates both calls because it checks for null.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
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

        /// <summary>
        /// Creates the progress object only when none exists and subscribes to its completion so it
        /// removes itself.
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
        /// Unsubscribes before dropping the reference, so a finished indicator keeps no link back
        /// to this view.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Runs when the export reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Detaches messenger callbacks, cleans up the rows and vessel header, and drops the
        /// command fields so the next access would build new ones. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // The unregister calls must match the registrations in the constructor key for key, so
            // the messenger no longer holds this instance.
            Messenger.Default.Unregister<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, ID + "Reopen", ReopenList);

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

            // Each command property rebuilds its command on the next access after its field is
            // nulled.
            _signOffCommand = null;
            _reopenCommand = null;
            _printCommand = null;
            _clearCommand = null;
            _searchCommand = null;
            _editEventCommand = null;
            _viewEventCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
