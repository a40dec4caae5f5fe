using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    /// <summary>
    /// SignOffEvents is the shared row list that the selection handlers, counts and Can* checks
    /// read. The _signOffRequest and _reopenRequest fields hold a pending request while another
    /// screen is open, until the Messenger reply arrives.
    /// </summary>
    public class ORBPartAActionsNavigationViewModel : BaseNavigationViewModel
    {
        #region Private variables

        /// <summary>
        /// Three-state flag for the bulk untick in IsSignOffSelected. Only null and true are
        /// assigned, and SignOffSelected skips its order scan only while it is true.
        /// </summary>
        private bool? _isAllSignOffRecordUnselected;
        /// <summary>
        /// Re-entry guard for ReopenSelected. It is true only while one call is cascading ticks to
        /// other rows.
        /// </summary>
        private bool _isRepoenTriggerDisable;
        /// <summary>
        /// RefreshAsync sets this to true for the sign-off and log view modes, and nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _isForLogOrSignOff;
        private bool _isApproverVisible;
        private ProgressIndicator _progress;
        /// <summary>
        /// Reopen creates this with an empty detail list. ReopenList adds the ticked rows to it and
        /// sends it, so Reopen has to run before the Reopen message arrives.
        /// </summary>
        private EnvironmentORBPartALogbookDetailRequest _reopenRequest;
        /// <summary>
        /// Built by SignOff before the master verification screen opens. CompleteSignOff sends
        /// whatever this holds when the verification message arrives.
        /// </summary>
        private EnvironmentORBPartALogbookDetailRequest _signOffRequest;
        private int _detailCount;
        private User _loginBy;
        private EnvironmentalManagementParameter _envParameter;
        private bool _isSignOffSelected;
        private bool _isSignOffAllEnable;
        /// <summary>
        /// Cut-off date for approval. ApproveSelected sets it to the LogbookDate of the last ticked
        /// row, or null when no row is ticked, and ApproveLogbook sends it as LogbookSignOffDate.
        /// </summary>
        private DateTime? _startDateTime;
        /// <summary>
        /// Filled by GetElectronicLogbookLockDate with either a lock date or the earliest event
        /// date. ApproveLogbook sends it as InactiveLogbookStartDate when the logbook is not
        /// activated.
        /// </summary>
        private DateTime? _lastSignOffDate;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel> _signOffEvents;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The three counts below are recomputed at the end of every FetchLogSignOffDetails call.
        /// ApproveSelected also recomputes ApprovalCount and ReadyForApproval after each approval
        /// tick.
        /// </summary>
        private int _approvalCount;
        private int _readyForApproval;
        private int _openCount;
        private bool _isIncludeCoverPage;
        private string _instructionMessage;
        #endregion

        #region public variables

        /// <summary>
        /// Used for sign off from log view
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



        public bool IsApproverVisible { get
            {
                return _isApproverVisible;
            }
            set
            {
                Set(() => IsApproverVisible, ref _isApproverVisible, value);
            }
        }

        public ProgressIndicator Progress { get { return _progress; }
            set { Set(() => Progress, ref _progress, value); } }

        public int DetailCount { get { return _detailCount; } set { Set(() => DetailCount, ref _detailCount, value); } }

        /// <summary>
        /// Holds the mode flags (IsForApprove, IsForSignOff, IsForReopen, IsForLogView,
        /// IsLogbookActivated) and the MenuItem whose Identifier is used as the vessel id in every
        /// request. RefreshAsync assigns it from its parameter.
        /// </summary>
        public EnvironmentalManagementParameter EnvParameter { get { return _envParameter; }
            set { Set(() => EnvParameter, ref _envParameter, value);
            } }

        public bool IsSignOffSelected
        {
            get
            {
                return _isSignOffSelected;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value again does not touch the rows. SignOffSelected writes _isSignOffSelected
                // directly, which also keeps this block from running.
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    var isSelectAll = _isSignOffSelected;

                    // Clearing the header box unticks every selectable row that is not deleted.
                    // The flag below makes SignOffSelected skip its per-row order check while the
                    // rows change together, so unticking each row does not raise the "record
                    // selected after current record" alert.
                    if (SignOffEvents != null && (SignOffEvents.Any(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)) && !isSelectAll))
                    {
                        // With the flag set, each SignOffSelected call fired by the untick below
                        // skips its gap checks. Otherwise the first row unticked while later rows
                        // are still ticked would be put back with an alert.
                        _isAllSignOffRecordUnselected = true;
                        // Rows are unticked latest first, by report date. Each untick fires
                        // SignOffSelected for that row.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)).OrderByDescending(z => z.LogbookDateForReport).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (SignOffEvents != null && (SignOffEvents.Any(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)) && isSelectAll))
                    {
                        // No flag is set when ticking all rows. Rows are ticked in list order, so
                        // each row's earlier rows are already ticked when SignOffSelected scans
                        // them, and no gap alert is raised.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && (!x.DeletedRecord.HasValue || !x.DeletedRecord.Value)).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }

                    // The flag goes back to null once the bulk change is over, so any later single
                    // tick is checked for order again.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }

        /// <summary>
        /// Used For Sign Off
        /// </summary>
        public bool IsSignOffAllEnable
        {
            get
            {
                return  _isSignOffAllEnable;
            }
            set
            {
                Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value);
            }
        }

        /// <summary>
        /// Setting this refreshes only SignOffCommand, through RaiseCommandChanges. ApproveSelected
        /// raises ApproveCommand itself after it changes this value.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                Set(() => StartDateTime, ref _startDateTime, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The setter assigns the whole value, time included, to StartDateTime. The StartDateTime
        /// setter does not raise change notices for StartOnlyDate or StartOnlyTime, so
        /// ApproveSelected raises both explicitly.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get
            {
                return StartDateTime?.Date;
            }
            set
            {
                StartDateTime = value;
            }
        }
        /// <summary>
        /// Returns the full date and time rather than only the time part. Setting it replaces
        /// StartDateTime as a whole.
        /// </summary>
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

        /// <summary>
        /// Used For Reopen
        /// </summary>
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
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // The date range decides whether Print, Clear and Search are enabled, so all three
                // are refreshed whenever either date changes.
                _printCommand?.RaiseCanExecuteChanged();
                _clearCommand?.RaiseCanExecuteChanged();
                _searchCommand?.RaiseCanExecuteChanged();
            }
        }
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                _printCommand?.RaiseCanExecuteChanged();
                _clearCommand?.RaiseCanExecuteChanged();
                _searchCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A full load replaces the whole collection. A single-record refresh from RefreshList
        /// edits it in place, and Cleanup cleans it up and sets it to null.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel> SignOffEvents
        {
            get { return _signOffEvents; }
            set { Set(() => SignOffEvents, ref _signOffEvents, value); }
        }

        /// <summary>
        /// Vessel Detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }

            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public int ApprovalCount
        {
            get { return _approvalCount; }

            set { Set(() => ApprovalCount, ref _approvalCount, value); }
        }

        public int ReadyForApproval
        {
            get { return _readyForApproval; }

            set { Set(() => ReadyForApproval, ref _readyForApproval, value); }
        }

        public int OpenCount
        {
            get { return _openCount; }

            set { Set(() => OpenCount, ref _openCount, value); }
        }

        /// <summary>
        /// Passed to the print report as its IncludeInstructions parameter.
        /// </summary>
        public bool IsIncludeCoverPage
        {
            get { return _isIncludeCoverPage; }

            set { Set(() => IsIncludeCoverPage, ref _isIncludeCoverPage, value); }
        }

        public string InstructionMessage
        {
            get { return _instructionMessage; }

            set { Set(() => InstructionMessage, ref _instructionMessage, value); }
        }
        #endregion
        #region Commands
        private RelayCommand _signOffCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _printCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;
        public RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel> _editEventCommand;
        public RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel> _viewEventCommand;

        public RelayCommand SignOffCommand
        {
            // Each command is created on first read of its property. Until then the ?. calls in
            // the date setters do nothing, because the backing field is still null.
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
            // Search uses the same rule as Print, so both dates must be set.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint)); }
        }

        public RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel> EditEventCommand
        {
            // The edit and view commands have no CanExecute, so they stay enabled. A null row
            // passed to them is ignored by the handler.
            get { return _editEventCommand ?? (_editEventCommand = new RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel>(NavigateEditEvent)); }
        }

        public RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel> ViewEventCommand
        {
            get { return _viewEventCommand ?? (_viewEventCommand = new RelayCommand<EnvironmentORBPartALogbookReportResponseViewModel>(NavigateViewEvent)); }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ORBPartAActionsNavigationViewModel() : base("Log Book Approve - ORB Part I", "Log Book Approve - ORB Part I", null)
        {
            // The three keys all start with ID, which this screen passes as ParentId to the
            // screens it opens. The bool key returns from master verification, the plain ID key
            // carries a record id back from an edit screen, and the Reopen key carries the comment
            // text.
            Messenger.Default.Register<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Messenger.Default.Register<string>(this, ID + "Reopen", ReopenList);

        }

        /// <summary>
        /// Refresh ORB Part I
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The as cast gives null for a parameter of any other type. The title and flag setup
            // below are then skipped.
            EnvParameter = parameter as EnvironmentalManagementParameter;
            if (EnvParameter != null)
            {
                // The title follows the first mode flag that is set, in this order: Approve, Log
                // View, Reopen, Sign Off.
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - ORB Part I" : EnvParameter.IsForLogView ? "Log View - ORB Part I" : EnvParameter.IsForReopen ? "Log Book Reopen - ORB Part I" : EnvParameter.IsForSignOff ? "Log Book Sign Off - ORB Part I" : "";
                // IsForLogOrSignOff is only ever set to true here. A later refresh in approve or
                // reopen mode keeps the value from an earlier refresh.
                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }

            // Any fetch still running from an earlier refresh is cancelled before the new token is
            // made.
            ReleaseCurrentCancelationToken();
            // This token is passed to the fetch and the lock date loads. The log view lock date
            // call inside uses GetCurrentCancellationToken, which reads the token made here.
            var token = CreateCurrentCancelationToken();
            // EnvParameter is used here without a null check. A parameter of any other type fails
            // at this point.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;

            // Log view first sets the date range from the Closed lock date, so that the list fetch
            // below uses that range.
            if (EnvParameter.IsForLogView)
            {
                await GetElectronicLogbookSignOffDate(token);
            }

            // These four loads run at the same time. Each one adds and removes its own busy count.
            await Task.WhenAll(FetchLogSignOffDetails(null, token), GetElectronicLogbookLockDate(token), GetVesselHeaderDetail((EnvParameter.MenuItem).Identifier), GetLoginUser(token));

            // Set only after all four loads have finished or been cancelled.
            InstructionMessage = "Include Instructions As Per IMO In Print Report";
        }

        /// <summary>
        /// Asks for the lock date of Closed ORB Part A records, which becomes the end of the log
        /// view range. A blank vessel identifier skips the call, and the parameter dates set before
        /// stay in place.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail { VesselId = EnvParameter.MenuItem.Identifier };
                request.StatusId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed);
                request.LogbookTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA);

                EnvironmentalLogbookDetail response = null;

                // Each service call in this class raises the busy count before it awaits and
                // lowers it in finally, so the count returns to its start value even when the call
                // is cancelled.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null. FromDate and ToDate then keep the values
                // copied from the parameter.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    // Assigning through the properties refreshes Print, Clear and Search for the
                    // new range.
                    ToDate = response.LogbookLockDate;
                    // The log view defaults to the month that ends on the last Closed lock date.
                    // For example, a lock date of 15 Mar gives a range of 15 Feb to 15 Mar.
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Only SignOffCommand is refreshed here. The other commands are refreshed by the handlers
        /// and setters that change their conditions.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reloads the full list, because selectedId is null. The fetch only uses FromDate and
        /// ToDate in log view mode. The task is not awaited, so the method returns as soon as the
        /// fetch starts.
        /// </summary>
        private void SearchEvent()
        {
            var a = FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Both setters raise CanExecuteChanged, so after this Print, Search and Clear all report
        /// false.
        /// </summary>
        private void Clear()
        {
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            // True while at least one date is set, so Clear stays enabled until both dates are
            // empty.
            return FromDate.HasValue || ToDate.HasValue;
        }

        private async Task GetLoginUser(System.Threading.CancellationToken token)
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
        /// When the password is valid. IsValid sent as true during the messaging communication
        /// </summary>
        /// <param name="obj"></param>
        private void CompleteSignOff(bool obj)
        {
            // The message value is not checked. Any CompleteSignOff message sends the pending
            // request.
            var a = SignOffAsync(_signOffRequest);
        }

        /// <summary>
        /// The comment text comes from the approve view opened by Reopen in reopen mode. Reopen
        /// must already have created _reopenRequest before this message arrives.
        /// </summary>
        private void ReopenList(string comment)
        {
            // The selected rows are added only if the selection still holds. Each one carries the
            // same comment.
            if(CanReopen())
            {
                // Rows are taken in list order and filtered on IsCheckBoxVisible only. Each ticked
                // row gets the comment set on its view model, and its Entity is added to the
                // request.
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
                {
                    if (x.IsReopenSelected)
                    {
                        x.Comment = comment;
                        _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                    }
                });
                // Sent without awaiting. ReopenAsync shows the result and closes the screen on
                // success.
                var a = ReopenAsync(_reopenRequest);
            }
        }

        /// <summary>
        /// After Reload from Edit event screen
        /// </summary>
        /// <param name="selectedId"></param>
        private void RefreshList(string selectedId)
        {
            // selectedId is the record an edit screen just saved. FetchLogSignOffDetails refreshes
            // only that row when the row is known and has a discharge type code, and reloads the
            // whole list otherwise.
            var a = FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Opens the record screen in edit mode. NavigateViewEvent below differs only in passing
        /// viewMode true.
        /// </summary>
        private void NavigateEditEvent(EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }

        private void NavigateViewEvent(EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// The destination is chosen from the row's DischargeType. A row with no discharge type
        /// opens a screen only when it has a PosId, and a row with a type and a PosId can open two
        /// screens.
        /// </summary>
        private void NavigateEventView(bool viewMode, EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            // The target screen is opened for approval. Only service monitoring switches to edit
            // mode, further down.
            EnvironmentalManagementParameter navigationParameter = new EnvironmentalManagementParameter { MenuItem = EnvParameter.MenuItem, VesselId = EnvParameter.MenuItem.Identifier, WasteDischargeId = selectedItem.RecordId, DischargedType = selectedItem.DischargeType ?? DischargeType.None, ParentId = ID, IsViewMode = viewMode, IsForApprove = true, IsEditMode = false };

            if (selectedItem.DischargeType != null)
            {
                switch (selectedItem.DischargeType)
                {
                    // These types open no discharge screen from here. For them, only the PosId
                    // check below can navigate.
                    case DischargeType.OilyWaterSeparator:
                    case DischargeType.OilyDischargeMonitoringControl:
                    case DischargeType.BilgeSystem:
                    case DischargeType.OilyBilgeWater:
                    case DischargeType.FuelOilTransfer:
                    case DischargeType.SludgeHandling:
                    case DischargeType.DirtyBallast:
                        break;
                    case DischargeType.SludgeTransfer:
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSludgeWasteDischarge(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.OilyDischargeMonitoring:
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOilyWasteDischarge(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.FailureMonitoring:
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditFailureMonitoring(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.ServiceMonitoring:
                        // Service monitoring is the one type opened with IsEditMode set to true.
                        // All the other branches keep the false set in the initializer.
                        navigationParameter.IsEditMode = true;
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddServiceMonitoring(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.VoyageWeeklyRob:
                    case DischargeType.RobReport:

                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAdtalteFenWeeklyRobReportView(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.BallastWaterManagement:
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddBallastingView(NavigationContext, navigationParameter);
                        break;
                    case DischargeType.DirtyBallastManagement:
                        // The third argument names the view to open. The same navigation method
                        // serves dirty ballast and additional operations with different view
                        // names.
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, navigationParameter, "AddDischargeOfDirtyBallastView");
                        break;
                    case DischargeType.AdditionalOperations:
                        VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, navigationParameter, "AddEditAdditionalOperationsEventView");
                        break;
                    default:
                        break;
                }

                // Rows with a PosId also open the port call bunkering tab. This happens even when
                // a discharge screen was opened above.
                if (!string.IsNullOrWhiteSpace(selectedItem.PosId))
                {
                    // Opens the port call events screen on its bunkering tab, with the row's
                    // RecordId passed as BunkeringId.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new VoyageListParameter { VesselId = EnvParameter.MenuItem.Identifier, PosId = selectedItem.PosId, IsBunkeringTabSelected = true, BunkeringId = selectedItem.RecordId, IsFromEnvManager = true });

                }
            }
            else
            {
                // With no discharge type, the PosId is the only thing that leads anywhere. A row
                // with neither does nothing when clicked.
                if (!string.IsNullOrWhiteSpace(selectedItem.PosId))
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new VoyageListParameter { VesselId = EnvParameter.MenuItem.Identifier, PosId = selectedItem.PosId, IsBunkeringTabSelected = true, BunkeringId = selectedItem.RecordId, IsFromEnvManager = true });

                }
            }
        }

        /// <summary>
        /// Gets the lock date of the logbook and keeps it as the last sign off date.
        /// </summary>
        /// <param name="token"></param>
        private async Task GetElectronicLogbookLockDate(System.Threading.CancellationToken token)
        {
            // Fills LastSignOffDate. The status sent depends on the mode and on whether the
            // logbook is activated, and a blank vessel identifier skips the call entirely.
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail { VesselId = EnvParameter.MenuItem.Identifier };
                request.StatusId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);

                request.LogbookTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA);

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    // An activated logbook asks for the lock date of Approved records. Otherwise
                    // the earliest event date is used: Open records when approving, and Approved
                    // records when reopening.
                    if (EnvParameter != null && EnvParameter.IsLogbookActivated)
                    {
                        // Activated logbooks ask for the lock date of Approved records, which is
                        // the status set on the request above.
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            request.StatusId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            request.StatusId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);
                        }

                        // If neither IsForApprove nor IsForReopen is set, the status stays
                        // Approved from the request setup. Sign-off and log view therefore also
                        // ask for the earliest Approved event date.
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

                // A cancelled call or a missing date leaves LastSignOffDate at its earlier value,
                // which is null on a first load.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// The header view model is created on the first refresh and reused afterwards. Only its
        /// VesselId changes before each RefreshDetail.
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
        /// Builds one of two request shapes. A selectedId that matches a row with a
        /// DischargeTypeCode asks for that one record. A null, blank or unknown selectedId asks for
        /// the whole ORB Part A list. The mode flags then set the status, date range and
        /// deleted-record option.
        /// </summary>
        async Task FetchLogSignOffDetails(string selectedId, System.Threading.CancellationToken token)
        {
            EnvironmentORBPartALogbookReportRequest request;
            if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId && x.DischargeTypeCode.HasValue))
            {
                // The single-record request sends VesselId, RecordId and DischargeTypeCode and
                // sets no LogbookTypeId. The code comes from the first row with that RecordId that
                // has a code.
                request = new EnvironmentORBPartALogbookReportRequest { VesselId = _envParameter.MenuItem.Identifier, RecordId = selectedId, DischargeTypeCode = SignOffEvents.FirstOrDefault(x => x.RecordId == selectedId && x.DischargeTypeCode.HasValue).DischargeTypeCode };
            }
            else
            {
                request = new EnvironmentORBPartALogbookReportRequest { LogbookTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA), VesselId = _envParameter.MenuItem.Identifier };
            }

            // Deleted records are requested only for sign-off and log view. The selection handlers
            // and counts leave out rows whose DeletedRecord is true.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            // The status follows the mode, checked in this order. Sign-off and reopen list
            // Approved records, approve lists Open records, and log view lists Closed records
            // within FromDate to ToDate. With no mode flag set, no status is sent.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForApprove)
            {
                request.Status = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open);
                request.ForPrint = false;
            }
            else if (EnvParameter.IsForLogView)
            {
                request.Status = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
                request.ForPrint = false;
            }

            List<EnvironmentORBPartALogbookReportResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentORBPartALogbookReport(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The response is handled in four ways. Rows for selectedId are merged in, rows for a
            // full load replace the list, an empty result drops the selected record, and an empty
            // or cancelled full load gives an empty list.
            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                // Only the returned rows for selectedId replace the old copy. Handlers are
                // attached before the rows are merged.
                SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel> signOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel>(response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentORBPartALogbookReportResponseViewModel(x, NavigationContext)));

                // The new rows are hooked the same way as in a full load, so the refreshed row
                // reacts to ticks like the others.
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

                // The merge runs only when the list already has rows. The new rows go first and
                // the old rows are appended behind them.
                if (SignOffEvents != null && SignOffEvents.Any() && signOffEvents != null)
                {
                    // The old row for selectedId is removed and cleaned up. The remaining rows are
                    // moved into the new collection, and SignOffEvents is then refilled in
                    // LogbookDate order.
                    var removedEvents = SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList();
                    SignOffEvents.RemoveRange(removedEvents);
                    removedEvents.ForEach(x => x.Cleanup());
                    signOffEvents.AddRange(SignOffEvents);
                    SignOffEvents.Clear();
                    // LINQ OrderBy is stable, so rows with the same LogbookDate keep the merged
                    // order. A refreshed row therefore sorts ahead of older rows that share its
                    // date.
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.LogbookDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // For a full load, each row gets exactly one handler that matches the screen mode:
                // sign-off, approve or reopen.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel>(response.Select(x => new EnvironmentORBPartALogbookReportResponseViewModel(x, NavigationContext)));

                // In log view mode none of the three flags is set, so no handler is attached and
                // ticks have no effect on the counts or commands.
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
            else if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null)
            {
                // A single-record refresh with no rows drops only that record. A cancelled one
                // keeps the list as it is.
                if (response != null)
                {
                    // The RemoveRange is skipped when response is null, so a cancelled refresh
                    // keeps the old row. A non-null response with no rows removes it.
                    SignOffEvents.RemoveRange(SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList());
                }
            }
            else
            {
                // An empty or cancelled response leaves an empty list rather than null, so the
                // bindings and Can* checks still work.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentORBPartALogbookReportResponseViewModel>(NavigationContext);
            }

            // This default applies to approve, reopen and log view. Sign-off replaces it just
            // below with the stricter test.
            IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any();

            if (EnvParameter.IsForSignOff)
            {
                // In sign-off mode, Sign Off All is enabled only when there is at least one
                // visible row that is not deleted.
                IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && (y.DeletedRecord.HasValue? !y.DeletedRecord.Value:true));
            }

            // Counts the visible rows, deleted ones included, because no DeletedRecord test is
            // applied here.
            DetailCount = SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible) ? SignOffEvents.Count(x => x.IsCheckBoxVisible) : 0;
            // Despite its name, OpenCount counts the visible rows whose status is not Open.
            OpenCount= SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open)) ? SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open)) : 0;
            // These two counts split the visible Open rows by their approval tick. For example,
            // five visible Open rows with two ticked give ApprovalCount 2 and ReadyForApproval 3.
            ApprovalCount = SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected) ? SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected) : 0;
            ReadyForApproval = SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected) ? SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected) : 0;
            // Reading PrintCommand creates the command if needed, so this call works even before
            // the view has bound to it.
            PrintCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Attached to each row's IsReopenChanged in reopen mode. Ticks and unticks spread by
        /// LogbookDate to neighbouring rows, so the reopened set moves as a block.
        /// </summary>
        private void ReopenSelected(EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            // Re-entry guard. Setting IsReopenSelected on other rows fires this handler again, and
            // the guard makes those nested calls do nothing.
            if(!_isRepoenTriggerDisable)
            {
                _isRepoenTriggerDisable = true;
                if(selectedItem != null)
                {
                    bool isSelected = false;
                    // When every visible row is deleted, nothing spreads, but ReopenCommand is
                    // still refreshed below.
                    if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
                    {
                        if (selectedItem.IsReopenSelected)
                        {
                            // Ticking a row also ticks every row that shares its LogbookDate. From
                            // the first match onward, every later row in list order is ticked as
                            // well. The reopened set is always a tail of the list.
                            SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).ToList().ForEach(y => {
                                // For example, take rows A (1 Jan), B (2 Jan), C (2 Jan) and D (3
                                // Jan) in list order. Ticking B skips A, matches B, ticks C for
                                // its shared date, and then ticks D because isSelected is now
                                // true. The result is B, C and D ticked.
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
                            bool isUnSelected = false;

                            // Unticking goes through the rows latest first. Rows that share the
                            // date are unticked, and from the first match onward every earlier row
                            // is unticked as well.
                            SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).OrderByDescending(z => z.LogbookDate).ToList().ForEach(y => {
                                // For example, with B, C and D ticked, unticking C scans D, C, B,
                                // A. D keeps its tick because nothing has matched yet. C matches,
                                // B is unticked for its shared date, and A is set false after the
                                // match. Only D stays ticked.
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

                    // Runs once per user tick. The nested calls fired by the cascade return early
                    // through the guard.
                    ReopenCommand?.RaiseCanExecuteChanged();
                }
                // The guard is cleared only after all the cascading changes have been made.
                _isRepoenTriggerDisable = false;
            }
            
        }

        /// <summary>
        /// Attached to each row's IsApproveChanged in approve mode. When ticking, it scans the rows
        /// before the changed one, and when unticking, the rows after it. It then rolls back a
        /// change that breaks the order and recomputes the cut-off date and counts.
        /// </summary>
        private void ApproveSelected(EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isBetweenReopenSelected = false;
                bool isAfterSelected = false;
                // Same list-order rule as sign-off. An open row with no approval tick before the
                // selected row blocks approving it. So does any row before it whose status is not
                // Open.
                SignOffEvents.Where(x => x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).ToList().ForEach(x => {
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }

                    // This test runs only on rows before the changed row, and only when ticking.
                    // For example, if row 1 is Open and unticked, ticking row 2 sets
                    // isBetweenUnSelected. A row 1 with any status other than Open sets
                    // isBetweenReopenSelected instead.
                    if (!isSelected && !isBetweenUnSelected && !isBetweenReopenSelected && x.IsCheckBoxVisible)
                    {
                        if (selectedItem.IsApproveSelected)
                        {
                            if (!x.IsApproveSelected && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenUnSelected = true;
                            }

                            if (x.StatusId != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenReopenSelected = true;
                            }
                        }
                    }

                    // The scan resumes from the changed row onward, only for an untick. Any later
                    // row that is still ticked sets isAfterSelected.
                    if (isSelected && !isAfterSelected && x.IsCheckBoxVisible)
                    {
                        if (x.IsApproveSelected && !selectedItem.IsApproveSelected && x.RecordId != selectedItem.RecordId)
                        {
                            isAfterSelected = true;
                        }
                    }
                });

                // Approving a row is refused while an earlier row is still open or was reopened.
                // The tick is rolled back.
                if ((isBetweenUnSelected|| isBetweenReopenSelected)  && selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }

                // An untick is undone while any later row is still ticked for approval.
                if (isAfterSelected && !selectedItem.IsApproveSelected)
                {
                    VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }

            // LastOrDefault follows list order, so the cut-off is the last ticked row's
            // LogbookDate as listed. It is not the latest date.
            if(SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                // The cut-off date shown and sent as LogbookSignOffDate is the LogbookDate of the
                // last ticked row in list order.
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).LastOrDefault().LogbookDate;
            }
            else
            {
                StartDateTime = null;
            }

            // StartOnlyDate and StartOnlyTime derive from StartDateTime but are not raised by its
            // setter, so the view is told here.
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);

            // The Any check leaves out deleted rows but the Count does not, so the two conditions
            // differ.
            ApprovalCount = SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.DeletedRecord.GetValueOrDefault() && x.IsApproveSelected) ? SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && x.IsApproveSelected) : 0;
            ReadyForApproval = SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.DeletedRecord.GetValueOrDefault() && !x.IsApproveSelected) ? SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EnvironmentalStatus.Open) && !x.IsApproveSelected) : 0;
            // Refreshed last, after the counts, so CanApprove sees the final ticks, including any
            // rollback above.
            ApproveCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Enables Sign Off when any visible row is ticked.
        /// </summary>
        private bool CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// First step of sign-off. It stores the request in _signOffRequest, then opens master
        /// verification with ParentId set to ID, so the verification reply reaches CompleteSignOff.
        /// </summary>
        private void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentORBPartALogbookDetailRequest();
                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.ORBPartA;
                // The sign-off date is the LogbookDate of the last ticked row in list order.
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().LogbookDate;
                // The detail list holds the ticked visible rows in list order, the same set as the
                // date above.
                _signOffRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).ToList();
                // Only the vessel view continues to master verification. The password check there
                // sends back CompleteSignOff, which sends _signOffRequest.
                if (IsVesselView)
                {
                    // The cut-off time is the current time with milliseconds dropped.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(NavigationContext,new EnvironmentalManagementParameter { ParentId = ID , CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second)});
                }
                else
                {
                    // The request built above stays in _signOffRequest but is not sent.
                    VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        /// <summary>
        /// Replaces the current cancellation token first, so any fetch still running from a refresh
        /// is cancelled before the sign-off call.
        /// </summary>
        private async Task SignOffAsync(EnvironmentORBPartALogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
               response = await VMService.DataService.VesselEnvManService.SignOffEnvironmentalORBPartALogbook(request, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A non-null response means the call finished without cancellation. Its value is not
            // inspected before the reports are generated and the screen closes.
            if (response != null)
            {
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // Each signed-off record is reduced to the first day of its month, and
                    // duplicates are dropped. Records with no report date become
                    // DateTime.MinValue. For example, 3 Jan and 28 Jan give one entry, 1 Jan.
                    List<DateTime> selectedMonths = request.LogbookSignOffDetail.Select(x => x.LogbookDateForReport.HasValue ? new DateTime(x.LogbookDateForReport.Value.Year, x.LogbookDateForReport.Value.Month, 1) : new DateTime()).Distinct().OrderBy(y => y).ToList();
                    // The lower bound is the earliest report date in the whole list. The upper
                    // bound is the latest report date in the request.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.LogbookDateForReport).Value, request.LogbookSignOffDetail.Max(x => x.LogbookDateForReport), selectedMonths);
                }
                // The success alert, the browse page refresh and the close run only after all the
                // monthly reports have been exported.
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} signed off successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ORBPartA)));

                // Sends a message that tells the browse page to reload, then closes this screen.
                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Exports one signed-off PDF per month in selectedMonths, each one clipped to fromDate and
        /// toDate. A missing report template or an empty month list exports nothing and shows no
        /// message.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                // The template is looked up once by file name, and its parameter list is reused
                // for every month.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ORBPartAPrintSaveReport), GetCurrentCancellationToken());

                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    for (int i = 0; i< selectedMonths.Count;i++)
                    {
                        DateTime monthStartDate = selectedMonths.ElementAt(i);

                        // Each PDF is clipped to both its month and the overall range. For
                        // example, for January with a range from 10 Jan to 5 Feb, the report
                        // covers 10 Jan to 31 Jan 23:59.
                        DateTime minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        // Month end is one minute before the next month starts.
                        DateTime monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        DateTime maxDate = monthEndDate < toDate  ? monthEndDate :  toDate.Value;
                        // The same report object is reused for every month. Each loop pass
                        // overwrites the date parameters before the export.
                        foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                        {
                            // Names are matched with Contains, and the first matching branch wins.
                            // Parameters that match no branch keep whatever value they already
                            // hold.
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
                                // Asks for Closed records, the same status the log view lists.
                                reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed) };
                            }
                            else if (reportParameter.ParameterName.Contains("LogbookTypeName"))
                            {
                                reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ORBPartA) };
                            }
                            else if (reportParameter.ParameterName.Contains("@UserId"))
                            {
                                // Sends null when the user lookup has not finished or was
                                // cancelled.
                                reportParameter.ValueToSet = new List<object>() { _loginBy?.UserId };
                            }
                            else if (reportParameter.ParameterName.Contains("@DischargeTypeCode"))
                            {
                                // DischargeTypeCode and RecordId are left null here, unlike the
                                // single-record fetch, which sets both.
                                reportParameter.ValueToSet = new List<object>() { null };
                            }
                            else if (reportParameter.ParameterName.Contains("@RecordId"))
                            {
                                reportParameter.ValueToSet = new List<object>() {  null };
                            }
                            else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                            {
                                reportParameter.ValueToSet = new List<object>() { true };
                            }
                            else if (reportParameter.ParameterName.Contains("@ForPrint"))
                            {
                                reportParameter.ValueToSet = new List<object>() { true };
                            }

                            
                        }


                        // Months are exported one at a time in ascending order, each dated to its
                        // first day. A cancellation stops the remaining months, and the catch
                        // below ends the method.
                        await VMService.DataService.VesselReporting.ExportVesselReportForMerge(new MergeReportRequest
                        {
                            ReportRequest = reportRequest,
                            AttributeType = VesselSpecificAttributeType.SignOffSigneeDetails,
                            FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                            LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA),
                            DocumentCategory = DocumentCategory.SignedOff,
                            SubModule = SubModule.ORBPartALogbook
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
        /// Also used by ReopenList, which adds rows only while at least one visible row is still
        /// ticked.
        /// </summary>
        private bool CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// First step of reopen. It prepares _reopenRequest without details and opens the approve
        /// view in reopen mode with ParentId set to ID. The comment from that view comes back to
        /// ReopenList.
        /// </summary>
        private void Reopen()
        {

            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                _reopenRequest = new EnvironmentORBPartALogbookDetailRequest();
                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.ORBPartA;
                // The reopen date is the LogbookDate of the first ticked row in list order.
                _reopenRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).FirstOrDefault().LogbookDate;
                // The detail list is left empty here. ReopenList fills it once the comment screen
                // sends the comment back with the Reopen message.
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentORBPartALogbookReportResponse>();
                // Copied from the mode parameter so the service receives the activated state with
                // the reopen.
                _reopenRequest.IsLogbookActivated = EnvParameter.IsLogbookActivated;

                if (CanReopen())
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(NavigationContext, new EnvironmentalManagementParameter { IsForReopen = true, ParentId = ID });
                }
            }
            
        }

        /// <summary>
        /// Replaces the cancellation token before the reopen call, in the same way as SignOffAsync
        /// and ApproveAsync.
        /// </summary>
        private async Task ReopenAsync(EnvironmentORBPartALogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ReopenEnvLogbookORBPartA(request, true, token);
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
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} reopened successfully.", EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ORBPartA)));

                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Enables Approve when any visible row is ticked for approval.
        /// </summary>
        private bool CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => (x.IsApproveSelected && x.IsCheckBoxVisible));
        }

        /// <summary>
        /// An activated logbook needs a Yes from the Confirm dialog before approval. For any other
        /// logbook, ApproveLogbook runs straight away.
        /// </summary>
        private void Approve()
        {
            // The cut-off date is confirmed only for an activated logbook, because approval there
            // stops entries from being made before StartDateTime.
            if(EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
               // StartDateTime is put into the message with default formatting, so a null value
               // shows as empty text. Any answer other than Yes does nothing.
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

        /// <summary>
        /// Builds the approval request from the ticked, visible rows that are not deleted, then
        /// sends it without awaiting.
        /// </summary>
        private void ApproveLogbook()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()))
            {
                EnvironmentORBPartALogbookDetailRequest request = new EnvironmentORBPartALogbookDetailRequest();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.ORBPartA;
                // StartDateTime is the last ticked row's LogbookDate, set by ApproveSelected.
                request.LogbookSignOffDate = StartDateTime;
                request.IsLogbookActivated = (EnvParameter != null && EnvParameter.IsLogbookActivated);
                // For a logbook that is not activated, the earliest event date from
                // GetElectronicLogbookLockDate is sent as the start date.
                if(EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = LastSignOffDate;
                }
                
                // The detail list follows the same filter as the outer check, in list order.
                request.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && !x.DeletedRecord.GetValueOrDefault()).Select(y => y.Entity).ToList();
                var a = ApproveAsync(request);
            }
        }

        /// <summary>
        /// Sends the approval and, on success, shows the result, refreshes the browse page and
        /// closes the screen. A cancelled call does none of these.
        /// </summary>
        private async Task ApproveAsync(EnvironmentORBPartALogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ApproveEnvironmentalORBPartALogbook(request, true, token);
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
                // The note about master review is added only for an activated logbook.
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} approved successfully." + ((EnvParameter != null && EnvParameter.IsLogbookActivated)? " Master will review and sign off these event(s)." :""), EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ORBPartA)));

                Messenger.Default.Send(true, "RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Attached to each row's IsSelectionChanged in sign-off mode. It rejects ticks and unticks
        /// that would break the run of ticked rows, then syncs the header box and SignOffCommand.
        /// </summary>
        private void SignOffSelected(EnvironmentORBPartALogbookReportResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && (y.DeletedRecord.HasValue ? !y.DeletedRecord.Value : true)))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isAfterSelected = false;

                // During a bulk untick from IsSignOffSelected the order scan is skipped, because
                // every row is being cleared anyway.
                if (_isAllSignOffRecordUnselected != true)
                {
                    // Rows are scanned in list order. Rows before the changed one set
                    // isBetweenUnSelected, and rows after it set isAfterSelected. Sign-off must
                    // cover an unbroken run from the first selectable row. For example, ticking
                    // the third row while the second is unticked is refused.
                    SignOffEvents.Where(x => x.IsCheckBoxVisible && (x.DeletedRecord.HasValue ? !x.DeletedRecord.Value : true)).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }

                        if (!isSelected && !isBetweenUnSelected && x.IsCheckBoxVisible)
                        {
                            if (selectedItem.IsEventSelected)
                            {
                                if (!x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                                {
                                    isBetweenUnSelected = true;
                                }
                            }
                        }

                        if (isSelected && !isAfterSelected && x.IsCheckBoxVisible)
                        {
                            if (!selectedItem.IsEventSelected)
                            {
                                if (x.IsEventSelected && x.RecordId != selectedItem.RecordId)
                                {
                                    isAfterSelected = true;
                                }
                            }
                        }
                    });
                }
                
                // A tick that would leave a gap is rolled back. Setting IsEventSelected fires this
                // handler again, and that second pass finds no gap.
                if (isBetweenUnSelected && selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("Cannot sign off this record as the previous one is still open.");
                    selectedItem.IsEventSelected = false;
                }

                // An untick that would leave a later row still ticked is put back, so the ticked
                // run keeps its shape.
                if (isAfterSelected && !selectedItem.IsEventSelected)
                {
                    VMService.DialogService.Alert("There is record selected for sign off after current record.");
                    selectedItem.IsEventSelected = true;
                }
            }

            // Sets the backing field and raises the change event directly, instead of using the
            // setter. Going through the setter would tick or untick every row again.
            if (SignOffEvents != null && SignOffEvents.Any() && !SignOffEvents.Any(x => x.IsCheckBoxVisible && (x.DeletedRecord.HasValue ? !x.DeletedRecord.Value : true) && !x.IsEventSelected))
            {
                // The header box is shown ticked only when no selectable row that is not deleted
                // is left unticked. For example, three such rows with all three ticked give true,
                // while two of three give false.
                _isSignOffSelected = true;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            else
            {
                _isSignOffSelected = false;
                RaisePropertyChanged(() => IsSignOffSelected);
            }
            
           
            // Refreshed after the rollback above, so CanSignOff sees the final state of the rows.
            SignOffCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Both dates must be set, for Print and for Search.
        /// </summary>
        private bool CanPrint()
        {
            return FromDate.HasValue && ToDate.HasValue;
        }

        /// <summary>
        /// Starts the print without awaiting it. Busy state and errors are handled inside
        /// PrintLogReportAsync.
        /// </summary>
        private void Print()
        {
            var a = PrintLogReportAsync();
        }

        /// <summary>
        /// Exports the ORB Part A print report for FromDate to ToDate as a PDF, with progress
        /// reporting. Replacing the cancellation token first also cancels any list fetch that is
        /// still running.
        /// </summary>
        private async Task PrintLogReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A template not found by file name leads to the No details found warning below.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ORBPartAPrintReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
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
                            reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed) };
                        }
                        else if (reportParameter.ParameterName.Contains("LogbookTypeName"))
                        {
                            reportParameter.ValueToSet = new List<object>() { EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ORBPartA) };
                        }
                        else if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _loginBy?.UserId };
                        }
                        else if (reportParameter.ParameterName.Contains("@DischargeTypeCode"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                        else if (reportParameter.ParameterName.Contains("@ForPrint"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                        else if (reportParameter.ParameterName.Contains("IncludeInstructions"))
                        {
                            // Only the print report sets this parameter. The monthly sign-off
                            // exports do not.
                            reportParameter.ValueToSet = new List<object>() { IsIncludeCoverPage };
                        }

                    }
                    // The progress indicator is created after the parameters are filled. It is
                    // removed when the export completes, and again in finally.
                    CreateProgess();

                    // Progress is passed to the export. If it completes,
                    // ProgressIndicatorOnProgressComplete removes it, and the finally block then
                    // finds nothing left to clean up.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Shown only when no report template was found. The export itself is not
                    // attempted.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs after a cancellation as well, so no indicator or handler is left behind.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the indicator only when none exists, so a second print does not attach a second
        /// handler.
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
        /// Unhooks the handler before dropping the reference, so the old indicator keeps no handle
        /// to this view model.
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
        /// Raised by the indicator when the export finishes. It clears Progress straight away.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unregisters the three messages, cleans up the row list and sets it to null, then runs
        /// the base cleanup. With SignOffEvents null, every Can* check returns false.
        /// </summary>
        public override void Cleanup()
        {
            // These unregister the same keys used in the constructor, so that a closed screen
            // stops receiving refresh, reopen and sign-off messages.
            Messenger.Default.Unregister<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, ID + "Reopen", ReopenList);
            if (SignOffEvents != null)
            {
                // The collection's own Cleanup runs before the reference is dropped. The
                // single-record refresh likewise cleans up the rows it removes.
                SignOffEvents.Cleanup();
                SignOffEvents = null;
            }

            base.Cleanup();
        }
    }
}
