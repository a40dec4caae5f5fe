/*
 * Shows the Annex III ODS logbook records of one vessel and lets the user approve, sign off or
 * reopen them, or just view, search and print them. The mode comes from the
 * EnvironmentalManagementParameter given to RefreshAsync. RefreshAsync loads the records, the lock
 * date, the vessel header and the current user. FetchLogSignOffDetails turns the rows into view
 * models, hooks each one to the selection handler for the active mode and recomputes the counters.
 * Sign-off and reopen open a second view and finish later, when a Messenger message keyed on this
 * view model's ID arrives. Each successful save sends RefreshEnvBrowsePage and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class ODSRecordAnnexureActionsNavigationModel : BaseNavigationViewModel
    {
        #region declarations
        /// <summary>
        /// Holds true only while the IsSignOffSelected setter is clearing every row, and null at
        /// all other times; SignOffSelected skips its ordering checks while it is true.
        /// </summary>
        private bool? _isAllSignOffRecordUnselected = null;
        private bool _isForLogOrSignOff = false;
        private bool _isApproverVisible = false;
        private ProgressIndicator _progress = null;
        /// <summary>
        /// Built by Reopen with an empty detail list; ReopenList fills it and submits it once the
        /// reopen comment arrives by message.
        /// </summary>
        EnvironmentODSLogbookDetailRequest _reopenRequest = null;
        /// <summary>
        /// Built by SignOff and submitted by CompleteSignOff when the sign-off confirmation message
        /// arrives, so SignOff must run first.
        /// </summary>
        EnvironmentODSLogbookDetailRequest _signOffRequest = null;
        private int _detailCount = 0;
        /// <summary>
        /// Current user, filled by GetLoginUser during RefreshAsync.
        /// </summary>
        private User _loginBy = null;
        private EnvironmentalManagementParameter _envParameter = null;
        private bool _isSignOffSelected = false;
        private bool _isSignOffAllEnable = false;
        /// <summary>
        /// Cut-off used by approval: ApproveSelected sets it to the start date of the last ticked
        /// row, and ApproveLogbook sends it as LogbookSignOffDate.
        /// </summary>
        private DateTime? _startDateTime = null;
        /// <summary>
        /// Date returned by GetElectronicLogbookLockDate; approve and reopen send it as
        /// InactiveLogbookStartDate when the logbook is not activated.
        /// </summary>
        private DateTime? _lastSignOffDate = null;
        private DateTime? _fromDate = null;
        private DateTime? _toDate = null;
        private SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel> _signOffEvents = null;
        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        /// <summary>
        /// ApprovalCount counts ticked rows that are still yet to verify, ReadyForApproval counts
        /// unticked ones, and OpenCount counts visible rows in any other status.
        /// </summary>
        private int _approvalCount = 0;
        private int _readyForApproval = 0;
        private int _openCount = 0;
        private RelayCommand<EnvironmentODSLogbookResponseViewModel> _navigateToPartViewCommand;
        private RelayCommand<EnvironmentODSLogbookResponseViewModel> _navigateToEquipmentViewCommand;
        private RelayCommand _signOffCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _printCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<EnvironmentODSLogbookResponseViewModel> _navigateToJobViewCommand;
        private RelayCommand<EnvironmentODSLogbookResponseViewModel> _navigateToWorkOrderHistoryCommand;
        private RelayCommand _searchCommand;
        #endregion
        #region Properties

        /// <summary>
        /// True in sign-off and log-view modes, as set by RefreshAsync; it is never set back to
        /// false here.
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
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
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
        public bool IsSignOffSelected
        {
            get { return _isSignOffSelected; }
            set
            {
                // MvvmLight Set returns true only when the value really changed, so the select-all
                // or clear-all loop below runs once for each change and not when SignOffSelected
                // writes the backing field directly.
                if (Set(() => IsSignOffSelected, ref _isSignOffSelected, value))
                {
                    var isSelectAll = _isSignOffSelected;
                    if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.IsDeleted == false) && isSelectAll == false)
                    {
                        // Raised before clearing so that SignOffSelected does not block each
                        // unticked row with its "selected for sign off after current record"
                        // check.
                        _isAllSignOffRecordUnselected = true;
                        // Rows are cleared from the latest start date to the earliest, so the
                        // later rows are already unticked when an earlier one is.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.IsDeleted == false).OrderByDescending(z => z.StartDate).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }
                    else if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.IsDeleted == false) && isSelectAll)
                    {
                        // Rows are ticked in list order, so by the time any row is ticked every
                        // earlier row already is, which is the state SignOffSelected's
                        // before-check expects.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.IsDeleted == false).ToList().ForEach(y => y.IsEventSelected = isSelectAll);
                    }

                    // Reset after either branch, so the checks in SignOffSelected apply again to
                    // single clicks.
                    _isAllSignOffRecordUnselected = null;
                }
            }
        }
        public bool IsSignOffAllEnable
        {
            get { return _isSignOffAllEnable; }
            set { Set(() => IsSignOffAllEnable, ref _isSignOffAllEnable, value); }
        }
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            // Changing the cut-off refreshes the sign-off command through RaiseCommandChanges.
            set { Set(() => StartDateTime, ref _startDateTime, value);
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Date-only view of StartDateTime for a date picker; setting it replaces the whole
        /// StartDateTime, time included.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime == null ? null : StartDateTime.Value.Date; }
            set { StartDateTime = value; }
        }
        /// <summary>
        /// Returns the full StartDateTime for a time picker; setting it also replaces the whole
        /// value.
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
                // Print, Clear and Search all depend on the date range, so each is refreshed. The
                // null checks are needed because the commands are only created on the first read
                // of their properties.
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
                // Same refresh as FromDate, since CanPrint and CanClear read both dates.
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
        public SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel> SignOffEvents
        {
            get { return _signOffEvents; }
            set { Set(() => SignOffEvents, ref _signOffEvents, value); }
        }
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

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> NavigateToPartViewCommand
        {
            get
            {
                // Created on first read and reused afterwards; the other command properties below
                // follow the same pattern.
                return _navigateToPartViewCommand ??
                       (_navigateToPartViewCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(NavigatePart));
            }
        }

        /// <summary>
        /// Opens the spares view from the Planned Maintenance module for the row's part, passing
        /// the row's VivId and PartComponentId with the current vessel menu item.
        /// </summary>
        private void NavigatePart(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _envParameter.MenuItem, selectedItem.VivId, selectedItem.PartComponentId);
        }

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> NavigateToEquipmentViewCommand
        {
            get
            {
                return _navigateToEquipmentViewCommand ??
                       (_navigateToEquipmentViewCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(NavigateEquipment));
            }
        }
      
        /// <summary>
        /// Opens the component view from the Planned Maintenance module for the row's equipment,
        /// with this view model's ID as the first argument.
        /// </summary>
        private void NavigateEquipment(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, selectedItem.PgrId, selectedItem.EquipmentId, null, _envParameter.MenuItem);
        }

        public RelayCommand SignOffCommand
        {
            // Enabled only while at least one visible row is ticked for sign-off (CanSignOff).
            get { return _signOffCommand ?? (_signOffCommand = new RelayCommand(SignOff, CanSignOff)); }
        }

        public RelayCommand ReopenCommand
        {
            // Enabled only while at least one visible row is ticked for reopen.
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); }
        }

        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove)); }
        }

        public RelayCommand PrintCommand
        {
            // Print needs both FromDate and ToDate set.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
        }

        public RelayCommand ClearCommand
        {
            // Clear is enabled while either date is set.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        /// <summary>
        /// Command to navigate to Job View
        /// </summary>
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> NavigateToJobViewCommand
        {
            get
            {
                return _navigateToJobViewCommand ??
                       (_navigateToJobViewCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(
                               NavigateToJobView));
            }
        }
        /// <summary>
        /// Command to navigate to work Order History View
        /// </summary>
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> NavigateToWorkOrderHistoryCommand
        {
            get
            {
                return _navigateToWorkOrderHistoryCommand ??
                       (_navigateToWorkOrderHistoryCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(
                               NavigateToWorkOrderHistory));
            }
        }
        public RelayCommand SearchCommand
        {
            // Search shares CanPrint with Print, so it is enabled only when both dates are set.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanPrint)); }
        }

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> _editEventCommand;
        /// <summary>
        /// Opens the event's add/edit view in edit mode through NavigateEventView.
        /// </summary>
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> EditEventCommand
        {
            get
            {
                return _editEventCommand ??
                       (_editEventCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(
                               NavigateEditEvent));
            }
        }

        public RelayCommand<EnvironmentODSLogbookResponseViewModel> _viewEventCommand;
        /// <summary>
        /// Opens the same event view in read-only mode.
        /// </summary>
        public RelayCommand<EnvironmentODSLogbookResponseViewModel> ViewEventCommand
        {
            get
            {
                return _viewEventCommand ??
                       (_viewEventCommand =
                           new RelayCommand<EnvironmentODSLogbookResponseViewModel>(
                               NavigateViewEvent));
            }
        }

        #endregion
        #region constructor & destructor
        /// <summary>
        /// Starts with the approve title; RefreshAsync replaces it with the title for the actual
        /// mode.
        /// </summary>
        public ODSRecordAnnexureActionsNavigationModel() : base("Log Book Approve - Annex III", "Log Book Approve - Annex III")
        {
            // Three message channels keyed on this view model's ID. A bool on ID+"CompleteSignOff"
            // submits the pending sign-off. A record id on plain ID refreshes that one record. A
            // comment on ID+"Reopen" submits the pending reopen. Cleanup removes all three.
            Messenger.Default.Register<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Messenger.Default.Register<string>(this, ID + "Reopen", ReopenList);
        }


        public override async Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;

            if (EnvParameter != null)
            {
                // The flags are tested in this order: approve, then log view, then reopen, then
                // sign-off. The first one that is set picks the title, and none set gives an empty
                // title.
                Title = Description = EnvParameter.IsForApprove ? "Log Book Approve - Annex III" : EnvParameter.IsForLogView ? "Log View - Annex III" : EnvParameter.IsForReopen ? "Log Book Reopen - Annex III" : EnvParameter.IsForSignOff ? "Log Book Sign Off - Annex III" : "";

                if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
                {
                    IsForLogOrSignOff = true;
                }
            }
            // Replaces the current cancellation token before loading; the loads below are given
            // the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Starts from the parameter's date range; in log-view mode the lock-date lookup below
            // may replace it.
            FromDate = EnvParameter.FromDate;
            ToDate = EnvParameter.ToDate;

            if (EnvParameter.IsForLogView)
            {
                // Awaited on its own before the parallel loads, because in log-view mode
                // FetchLogSignOffDetails sends FromDate and ToDate and must see the range this
                // call sets.
                await GetElectronicLogbookSignOffDate(token);
            }

            // These four loads run at the same time; each adds and removes its own busy mark.
            await Task.WhenAll(
                FetchLogSignOffDetails(null, token),
                GetElectronicLogbookLockDate(token),
                GetVesselHeaderDetail(EnvParameter.MenuItem.Identifier),
                GetLoginUser(token));
        }

        /// <summary>
        /// For log view only: asks for the logbook lock date of records yet to be signed off and,
        /// if one comes back, sets the search range to the month that ends on it.
        /// </summary>
        private async Task GetElectronicLogbookSignOffDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToSignOff);
                request.LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil);
                request.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII);

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    // Queries with the view model's current cancellation token; a cancelled call
                    // leaves response null, and the dates stay unchanged.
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
                    // Example: a lock date of 15 March 10:00 gives ToDate 15 March 10:00 and
                    // FromDate 15 February 10:00.
                    ToDate = response.LogbookLockDate;
                    FromDate = ToDate.Value.AddMonths(-1);
                }
            }
        }

        /// <summary>
        /// Only the sign-off command depends on state refreshed here; StartDateTime's setter calls
        /// this.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SignOffCommand != null)
            {
                SignOffCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Navigate to job view
        /// </summary>
        /// <param name="WorkOrderHistory"></param>
        private void NavigateToJobView(EnvironmentODSLogbookResponseViewModel WorkOrderHistory)
        {
            // Opens the work order linked to the row, with this view as its parent; a null row
            // does nothing.
            if (WorkOrderHistory != null)
            {
                var parameter = new PMSNavigationParameter
                {
                    WorkOrderId = WorkOrderHistory.PwoId,
                    ScheduleTaskId = WorkOrderHistory.PstId,
                    ComponentId = WorkOrderHistory.EquipmentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = EnvParameter.MenuItem
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameter);
            }
        }
        /// <summary>
        /// Navigate to work order history
        /// </summary>
        /// <param name="WorkOrderHistory"></param>
        private void NavigateToWorkOrderHistory(EnvironmentODSLogbookResponseViewModel WorkOrderHistory)
        {
            if (WorkOrderHistory != null)
            {
                // Passes the row's work order, history, task, equipment and job ids to the work
                // history detail view.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, EnvParameter.MenuItem, WorkOrderHistory.PwoId, WorkOrderHistory.PwhId, WorkOrderHistory.PstId, WorkOrderHistory.EquipmentId, WorkOrderHistory.PjbId);
            }
        }

        /// <summary>
        /// Reloads the whole list (no record id). The search dates only go into the request in
        /// log-view mode.
        /// </summary>
        private void SearchEvent()
        {
            FetchLogSignOffDetails(null, GetCurrentCancellationToken());
        }

        private void Clear()
        {
            // Both setters refresh Print, Search and Clear, so all three become disabled after
            // this.
            FromDate = null;
            ToDate = null;
        }
        private bool CanClear()
        {
            return FromDate != null || ToDate != null;
        }
        private async Task GetLoginUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The user is only stored; a cancelled call leaves _loginBy unchanged.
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
        /// The bool payload is ignored. It submits the request that SignOff stored, so SignOff must
        /// have run before the message arrives.
        /// </summary>
        private void CompleteSignOff(bool obj)
        {
            SignOffAsync(_signOffRequest);
        }
        private void ReopenList(string comment)
        {
            // Re-checks that some visible row is still ticked for reopen before submitting.
            if (CanReopen())
            {
                SignOffEvents.Where(y => y.IsCheckBoxVisible).ToList().ForEach(x =>
                {
                    if (x.IsReopenSelected)
                    {
                        // Each ticked row gets the comment from the reopen view and its entity is
                        // added to the request that Reopen created with an empty detail list.
                        x.ReopenComment = comment;
                        _reopenRequest.LogbookSignOffDetail.Add(x.Entity);
                    }
                });
                ReopenAsync(_reopenRequest);
            }
        }
        /// <summary>
        /// Handler for messages sent with this view model's ID as token: refreshes just the row
        /// with that record id in place.
        /// </summary>
        private void RefreshList(string selectedId)
        {
            FetchLogSignOffDetails(selectedId, GetCurrentCancellationToken());
        }

        private void NavigateEditEvent(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(false, selectedItem);
            }
        }
        private void NavigateViewEvent(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                NavigateEventView(true, selectedItem);
            }
        }

        /// <summary>
        /// Every event view opened here gets IsForApprove set and this view's ID as ParentId.
        /// viewMode switches between view and edit mode.
        /// </summary>
        private void NavigateEventView(bool viewMode, EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter
            {
                MenuItem = EnvParameter.MenuItem,
                VesselId = EnvParameter.MenuItem.Identifier,
                WasteDischargeId = selectedItem.RecordId,
                ParentId = ID,
                IsViewMode = viewMode,
                IsForApprove = true,
                IsEditMode = !viewMode,
                PwhId = selectedItem.PwhId
            };

            // The row's DischargeType picks the view to open. A null type, or any type other than
            // the three below, opens nothing.
            if (selectedItem.DischargeType != null)
            {
                switch (selectedItem.DischargeType)
                {
                    case DischargeType.PlantRechargeRepairLog:
                        {
                            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddEquipmentRechargeRepairLogView");
                            break;
                        }
                    case DischargeType.PlantMaintenanceLog:
                        {
                            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddEquipmentMaintenanceLogView");
                            break;
                        }
                    case DischargeType.ODSAtmosphere:
                        {
                            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddDischargeToAtmosphereNavigationView");
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills LastSignOffDate. For an activated logbook it asks for the lock date of verified
        /// records. Otherwise it asks for the earliest open event date, for yet-to-verify records
        /// in approve mode and for verified records in reopen mode.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(EnvParameter.MenuItem.Identifier))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                // Verified is the default status; only the approve branch below changes it.
                request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified);
                request.LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil);
                request.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII);

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();
                try
                {
                    if (EnvParameter != null && EnvParameter.IsLogbookActivated)
                    {
                        response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                    }
                    else
                    {
                        if (EnvParameter != null && EnvParameter.IsForApprove)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify);
                        }
                        else if (EnvParameter != null && EnvParameter.IsForReopen)
                        {
                            request.StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified);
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

                // A null response or null date, for example after cancellation, leaves
                // LastSignOffDate as it was.
                if (response != null && response.LogbookLockDate != null)
                {
                    LastSignOffDate = response.LogbookLockDate;
                }
            }
        }

        /// <summary>
        /// Gets Vessel Header Detail
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // This call receives no cancellation token.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Fetch sign off details.
        /// </summary>
        /// <param name="selectedId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task FetchLogSignOffDetails(string selectedId, CancellationToken token)
        {
            // Loads the rows for the current mode and either replaces the whole list or, when
            // selectedId is given, refreshes that one record in place. It then recomputes the
            // enable flag and counters.
            EnvironmentODSLogbookRequest request;

            // A single-record request is sent only when the id is already in the list. Otherwise
            // the whole list is requested, but a non-empty selectedId still steers the merge
            // branches below.
            if (!string.IsNullOrWhiteSpace(selectedId) && SignOffEvents != null && SignOffEvents.Any(x => x.RecordId == selectedId))
            {
                request = new EnvironmentODSLogbookRequest
                {
                    VesselId = _envParameter.MenuItem.Identifier,
                    RecordId = selectedId,
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII),
                };
            }
            else
            {
                request = new EnvironmentODSLogbookRequest
                {
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII),
                    VesselId = _envParameter.MenuItem.Identifier,
                };
            }

            // Sign-off and log view also ask for deleted records, so those rows come back with
            // IsDeleted set.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForLogView)
            {
                request.GetDeletedRecords = true;
            }

            // Status filter by mode: sign-off and reopen work on verified rows, approve on
            // yet-to-verify rows, and log view on yet-to-sign-off rows within the search range.
            if (EnvParameter.IsForSignOff || EnvParameter.IsForReopen)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified);
            }
            else if (EnvParameter.IsForApprove)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify);
            }
            else if (EnvParameter.IsForLogView)
            {
                request.Status = EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToSignOff);
                request.FromDate = FromDate;
                request.ToDate = ToDate;
            }

            List<EnvironmentODSLogbookResponse> response = null;

            AddIsBusy();
            try
            {
                // A cancelled fetch leaves response null; this changes which branch below runs.
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentODSLogbookReport(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Single-record refresh: only the returned rows with the matching RecordId are turned
            // into view models.
            if (response != null && response.Any() && !string.IsNullOrWhiteSpace(selectedId))
            {
                SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel> signOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(response.Where(y => y.RecordId == selectedId).Select(x => new EnvironmentODSLogbookResponseViewModel(x, NavigationContext)));
                signOffEvents.ToList().ForEach(x =>
                {
                    // Each row is hooked to exactly one handler, chosen by mode; log-view rows get
                    // none.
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
                // The merge runs only when the current list already has rows. The final refill is
                // sorted by StartDate, so a record whose start date changed moves to its new
                // place; for example A (1 Jan), B (3 Jan), C (5 Jan) with B moved to 6 Jan becomes
                // A, C, B.
                if (SignOffEvents != null && SignOffEvents.Any() && signOffEvents != null)
                {
                    // Only the replaced row is cleaned up; the kept rows are moved into
                    // signOffEvents, so the new list still holds them.
                    var removedEvents = SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList();
                    SignOffEvents.RemoveRange(removedEvents);
                    removedEvents.ForEach(x => x.Cleanup());
                    signOffEvents.AddRange(SignOffEvents);
                    SignOffEvents.Clear();
                    SignOffEvents.AddRange(signOffEvents.OrderBy(x => x.StartDate));
                }
            }
            else if (response != null && response.Any() && string.IsNullOrWhiteSpace(selectedId))
            {
                // Full refresh: a new collection replaces the old one, so the handlers are
                // re-hooked below.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(response.Select(x => new EnvironmentODSLogbookResponseViewModel(x, NavigationContext)));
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
                    SignOffEvents.RemoveRange(SignOffEvents.Where(obj => obj.RecordId == selectedId).ToList());
                }
            }
            else
            {
                // Reached on a full refresh that returned nothing or was cancelled, or when a
                // single-record refresh finds no list to work on; the list becomes empty.
                SignOffEvents = new SpecialisedObservableCollection<EnvironmentODSLogbookResponseViewModel>(NavigationContext);
            }
            // In sign-off mode the select-all box needs a visible, non-deleted row, because
            // deleted rows are also loaded in that mode.
            IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any();

            if (EnvParameter.IsForSignOff)
            {
                IsSignOffAllEnable = SignOffEvents != null && SignOffEvents.Any(y => y.IsCheckBoxVisible && y.IsDeleted == false);
            }

            // Each counter is 0 when no row matches, otherwise the number of matching visible
            // rows. Example: five visible rows, two verified and three yet to verify with one
            // ticked, give DetailCount 5, OpenCount 2, ApprovalCount 1 and ReadyForApproval 2.
            DetailCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible);
            OpenCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify)) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify));
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected == false);
            
            // Refreshes Print after the list changes.
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps reopen selections in date order. Ticking a row also ticks the other rows with its
        /// start date and every later row. Unticking a row unticks rows with its start date and
        /// every earlier one.
        /// </summary>
        private void ReopenSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {

            if (selectedItem != null)
            {
                bool isSelected = false;
                bool isUnSelected = false;

                if (SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.IsDeleted == false))
                {
                    if (selectedItem.IsReopenSelected == true)
                    {
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.IsDeleted == false).ToList().ForEach(y =>
                        {
                            // Walks the list in its stored order. The first row that is the
                            // clicked one, or shares its start date, sets isSelected. Every row
                            // after it is then ticked. Example: rows on 1, 2 and 3 Jan with 2 Jan
                            // clicked leave 2 and 3 Jan ticked.
                            if ((y.IsReopenSelected && y.RecordId == selectedItem.RecordId) || y.StartDate == selectedItem.StartDate)
                            {
                                isSelected = true;
                                if (!y.IsReopenSelected && (y.StartDate == selectedItem.StartDate) && y.RecordId != selectedItem.RecordId)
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
                    else if (selectedItem.IsReopenSelected == false)
                    {
                        // Walks from the latest start date to the earliest. From the first row
                        // that is the clicked one or shares its date, all remaining (earlier) rows
                        // are unticked. Example: unticking 2 Jan in the list above also unticks 1
                        // Jan and leaves 3 Jan ticked.
                        SignOffEvents.Where(x => x.IsCheckBoxVisible && x.IsDeleted == false).OrderByDescending(z => z.StartDate).ToList().ForEach(y =>
                        {
                            if ((y.IsReopenSelected == false && y.RecordId == selectedItem.RecordId) || y.StartDate == selectedItem.StartDate)
                            {
                                isUnSelected = true;
                                if (y.IsReopenSelected == true && (y.StartDate == selectedItem.StartDate) && y.RecordId != selectedItem.RecordId)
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

                // Reopen's enabled state depends on whether any row is still ticked.
                if (ReopenCommand != null)
                {
                    ReopenCommand.RaiseCanExecuteChanged();
                }
            }

        }
        /// <summary>
        /// Keeps approval ticks in list order. A row cannot be ticked while an earlier row is
        /// unticked and yet to verify, or has another status. A row cannot be unticked while a
        /// later row is ticked. Blocked changes are reverted with an alert. It then sets the
        /// cut-off and counters.
        /// </summary>
        private void ApproveSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.IsDeleted == false))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isBetweenReopenSelected = false;
                bool isAfterSelected = false;

                SignOffEvents.Where(y => y.IsCheckBoxVisible && y.IsDeleted == false).ToList().ForEach(x =>
                {
                    // isSelected turns true at the clicked row, splitting the walk into rows
                    // before it and rows after it.
                    if (x.RecordId == selectedItem.RecordId)
                    {
                        isSelected = true;
                    }

                    // Before the clicked row, when it was just ticked: an earlier unticked
                    // yet-to-verify row, or an earlier row in any other status, blocks the tick.
                    // Example: with rows A, B, C all yet to verify and B unticked, ticking C is
                    // reverted.
                    if (isSelected == false && isBetweenUnSelected == false && isBetweenReopenSelected == false && x.IsCheckBoxVisible && selectedItem.IsApproveSelected == true)
                    {
                        if (x.IsApproveSelected == false && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenUnSelected = true;
                        }
                        if (x.StatusId != EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.RecordId != selectedItem.RecordId)
                        {
                            isBetweenReopenSelected = true;
                        }
                    }

                    // After the clicked row, when it was just unticked: any later ticked row
                    // blocks the untick. Example: unticking A while B is ticked re-ticks A.
                    if (isSelected && isAfterSelected == false && x.IsCheckBoxVisible && x.IsApproveSelected == true && selectedItem.IsApproveSelected == false)
                    {
                        if (x.RecordId != selectedItem.RecordId)
                        {
                            isAfterSelected = true;
                        }
                    }
                });

                if ((isBetweenUnSelected || isBetweenReopenSelected) && selectedItem.IsApproveSelected == true)
                {
                    VMService.DialogService.Alert("Cannot approve this record as the previous one is still open.");
                    selectedItem.IsApproveSelected = false;
                }

                if (isAfterSelected && selectedItem.IsApproveSelected == false)
                {
                    VMService.DialogService.Alert("There is record selected for approve after current record.");
                    selectedItem.IsApproveSelected = true;
                }
            }

            // The cut-off shown in the approve confirmation is the start date of the last ticked
            // row in list order; it is null when nothing is ticked.
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.IsDeleted == false))
            {
                StartDateTime = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.IsDeleted == false).LastOrDefault().StartDate;
            }
            else
            {
                StartDateTime = null;
            }

            // The date and time pickers bind to these derived properties, which raise no change of
            // their own when StartDateTime is set.
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);

            // Recomputed here, so the counters follow each tick without reloading the list.
            ApprovalCount = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsDeleted == false && x.IsApproveSelected) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected);
            ReadyForApproval = SignOffEvents == null || !SignOffEvents.Any(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsDeleted == false && x.IsApproveSelected == false) ? 0 : SignOffEvents.Count(x => x.IsCheckBoxVisible && x.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToVerify) && x.IsApproveSelected == false);

            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSignOff()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// Builds the sign-off request from the ticked visible rows. Their sign-off date is the
        /// start date of the last ticked row in list order. The request is submitted later by
        /// CompleteSignOff.
        /// </summary>
        private void SignOff()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsEventSelected && x.IsCheckBoxVisible))
            {
                _signOffRequest = new EnvironmentODSLogbookDetailRequest();
                _signOffRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _signOffRequest.LogbookType = EnvironmentalManagerLogbookType.Oil;
                _signOffRequest.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII);
                _signOffRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).LastOrDefault().StartDate;
                _signOffRequest.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsEventSelected && x.IsCheckBoxVisible).Select(y => y.Entity).ToList();
                // In vessel view this opens the master verification view with this view's ID as
                // parent. In any other view no request is sent, and the alert is shown instead.
                if (base.IsVesselView)
                {
                    // The cut-off is the current local time cut to whole seconds.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToMasterVerificationNavigationView(NavigationContext, new EnvironmentalManagementParameter { ParentId = ID, CutOffDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) });
                }
                else
                {
                    VMService.DialogService.Alert("Only Master rank can sign off Approved records on vessel.");
                }
            }
        }

        private async Task SignOffAsync(EnvironmentODSLogbookDetailRequest request)
        {
            // A new cancellation token is created for this save before the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.SignOffEnvironmentalODSLogbook(request, true, token);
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
                if (request.LogbookSignOffDetail != null && request.LogbookSignOffDetail.Any())
                {
                    // Turns each signed-off row into the first day of its month, without
                    // duplicates and in order. Example: rows on 28 Jan, 3 Feb and 20 Feb give [1
                    // Jan, 1 Feb]. A row with no start date gives default(DateTime).
                    List<DateTime> selectedMonths = request.LogbookSignOffDetail.Select(x => x.StartDate.HasValue ? new DateTime(x.StartDate.Value.Year, x.StartDate.Value.Month, 1) : default(DateTime)).Distinct().OrderBy(y => y).ToList();
                    // The report range runs from the earliest start date in the whole list to the
                    // latest start date among the signed-off rows.
                    await GenerateReportForVerifiedRecords(SignOffEvents.Min(x => x.StartDate), request.LogbookSignOffDetail.Max(x => x.StartDate), selectedMonths);
                }

                // A null response (failed or cancelled) skips the success message, the browse-page
                // refresh and closing.
                VMService.DialogService.AlertOnUI(MessageType.Information, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Oil) + " - " + EnumsHelper.GetDescription(ODSAnnexure.ODSAnnexureIII)} signed off successfully.");
                Messenger.Default.Send<bool>(true, $"RefreshEnvBrowsePage");
                CloseAfterSave();
            }

        }

        /// <summary>
        /// Exports one PDF of the Annex III logbook report per month in selectedMonths, each one
        /// limited to the part of the fromDate to toDate range that falls in that month.
        /// </summary>
        private async Task GenerateReportForVerifiedRecords(DateTime? fromDate, DateTime? toDate, List<DateTime> selectedMonths)
        {
            AddIsBusy();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.ExportingOdsAnnexureIIILogbookReport), GetCurrentCancellationToken());

                // Nothing is exported when the report definition is not found or the month list is
                // empty.
                if (reportRequest != null && selectedMonths != null && selectedMonths.Any())
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;

                    for (int i = 0; i < selectedMonths.Count; i++)
                    {
                        DateTime monthStartDate = selectedMonths.ElementAt(i);

                        // Clamps each month to the overall range. Example: fromDate 10 Jan 08:00,
                        // toDate 20 Feb 17:00 and months [1 Jan, 1 Feb] give 10 Jan 08:00 to 31
                        // Jan 23:59, then 1 Feb 00:00 to 20 Feb 17:00.
                        DateTime minDate = monthStartDate < fromDate ? fromDate.Value : monthStartDate;
                        // The month ends one minute before the next month starts, so the last
                        // minute is 23:59 on the month's last day.
                        DateTime monthEndDate = monthStartDate.AddMonths(1).AddMinutes(-1);
                        DateTime maxDate = monthEndDate < toDate ? monthEndDate : toDate.Value;

                        // Parameters are matched by a substring of their name. The same report
                        // object is reused, and each month overwrites the values set for the month
                        // before.
                        foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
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
                                reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToSignOff) };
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

                        // Each month is stored as its own merge file, dated to the first day of
                        // that month.
                        await VMService.DataService.VesselReporting.ExportVesselReportForMerge(
                            new MergeReportRequest
                            {
                                ReportRequest = reportRequest,
                                AttributeType = VesselSpecificAttributeType.Vessel,
                                FileCreationDate = new DateTime(monthStartDate.Year, monthStartDate.Month, 1),
                                LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Oil),
                                DocumentCategory = DocumentCategory.OdsAnnexureIVVerifiedReports,
                                SubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.ODSAnnexureIVLogbook,
                                AnnexureId = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII)
                            },
                            GetCurrentCancellationToken());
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
        /// Used both by the Reopen command and by ReopenList before it submits.
        /// </summary>
        private bool CanReopen()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible);
        }

        private void Reopen()
        {
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted))
            {
                _reopenRequest = new EnvironmentODSLogbookDetailRequest();
                _reopenRequest.VesselId = EnvParameter.MenuItem.Identifier;
                _reopenRequest.LogbookType = EnvironmentalManagerLogbookType.Oil;
                _reopenRequest.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII);
                // Unlike sign-off, the reopen date is the start date of the first ticked row in
                // list order.
                _reopenRequest.LogbookSignOffDate = SignOffEvents.Where(x => x.IsReopenSelected && x.IsCheckBoxVisible && !x.IsDeleted).FirstOrDefault().StartDate;
                // Left empty here; ReopenList adds the ticked rows once the comment message
                // arrives.
                _reopenRequest.LogbookSignOffDetail = new List<EnvironmentODSLogbookResponse>();
                _reopenRequest.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;

                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    _reopenRequest.InactiveLogbookStartDate = LastSignOffDate;
                }

                if (CanReopen())
                {
                    // Opens the approve view in reopen mode with this view's ID as parent; the
                    // reopen comment comes back on the ID+"Reopen" channel.
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentApproveView(NavigationContext, new EnvironmentalManagementParameter { IsForReopen = true, ParentId = ID });
                }
            }
        }

        private async Task ReopenAsync(EnvironmentODSLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ReopenEnvLogbookODS(request, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response (failed or cancelled) leaves the view open with no message.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Oil) + " - " + EnumsHelper.GetDescription(ODSAnnexure.ODSAnnexureIII)} reopened successfully.");
                Messenger.Default.Send<bool>(true, $"RefreshEnvBrowsePage");
                CloseAfterSave();
            }

        }

        private bool CanApprove()
        {
            return SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible);
        }

        /// <summary>
        /// For an activated logbook the user must first confirm the cut-off (StartDateTime).
        /// Without that logbook, approval goes ahead without asking.
        /// </summary>
        private void Approve()
        {
            if (EnvParameter != null && EnvParameter.IsLogbookActivated)
            {
                VMService.DialogService.Confirm($"Once approved, the cut-off date will be set to {StartDateTime}.This will prevent entries from being made prior to this date.\nClick Yes to continue.", (result) => {
                    // A closed or declined dialog (null or false) does nothing.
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
            if (SignOffEvents != null && SignOffEvents.Any(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.IsDeleted == false))
            {
                EnvironmentODSLogbookDetailRequest request = new EnvironmentODSLogbookDetailRequest();
                request.VesselId = EnvParameter.MenuItem.Identifier;
                request.LogbookType = EnvironmentalManagerLogbookType.Oil;
                request.EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSAnnexureIII);
                // StartDateTime was set by ApproveSelected to the start date of the last ticked
                // row.
                request.LogbookSignOffDate = StartDateTime;
                request.LogbookSignOffDetail = SignOffEvents.Where(x => x.IsApproveSelected && x.IsCheckBoxVisible && x.IsDeleted == false).Select(y => y.Entity).ToList();
                request.IsLogbookActivated = EnvParameter != null && EnvParameter.IsLogbookActivated;

                if (EnvParameter != null && !EnvParameter.IsLogbookActivated)
                {
                    request.InactiveLogbookStartDate = LastSignOffDate;
                }

                // The approve request runs in the background; its result is handled in
                // ApproveAsync.
                ApproveAsync(request);
            }
        }

        private async Task ApproveAsync(EnvironmentODSLogbookDetailRequest request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.ApproveEnvironmentalODSLogbook(request, true, token);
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
                // An activated logbook also adds the note that the Master will review and sign off
                // the events.
                VMService.DialogService.AlertOnUI(MessageType.Information, $"{EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.Oil) + " - " + EnumsHelper.GetDescription(ODSAnnexure.ODSAnnexureIII)} approved successfully." + $"{(EnvParameter != null && EnvParameter.IsLogbookActivated ? " Master will review and sign off these event(s)." : "")}");
                Messenger.Default.Send<bool>(true, $"RefreshEnvBrowsePage");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Keeps sign-off ticks in list order, like ApproveSelected but with no status check. It
        /// then syncs the select-all box and the Sign Off command.
        /// </summary>
        private void SignOffSelected(EnvironmentODSLogbookResponseViewModel selectedItem)
        {
            if (selectedItem != null && SignOffEvents != null && SignOffEvents.Any(x => x.IsCheckBoxVisible && x.IsDeleted == false))
            {
                bool isSelected = false;
                bool isBetweenUnSelected = false;
                bool isAfterSelected = false;

                // Skipped during the setter's clear-all loop, so unticking every row is not
                // blocked by rows after it.
                if (_isAllSignOffRecordUnselected != true)
                {
                    SignOffEvents.Where(y => y.IsCheckBoxVisible && y.IsDeleted == false).ToList().ForEach(x =>
                    {
                        if (x.RecordId == selectedItem.RecordId)
                        {
                            isSelected = true;
                        }

                        // Before the clicked row: when it was just ticked, any earlier unticked
                        // row blocks the tick.
                        if (isSelected == false && isBetweenUnSelected == false && x.IsCheckBoxVisible && selectedItem.IsEventSelected == true)
                        {
                            if (x.IsEventSelected == false && x.RecordId != selectedItem.RecordId)
                            {
                                isBetweenUnSelected = true;
                            }
                        }

                        // After the clicked row: when it was just unticked, any later ticked row
                        // blocks the untick.
                        if (isSelected && isAfterSelected == false && x.IsCheckBoxVisible && selectedItem.IsEventSelected == false)
                        {
                            if (x.IsEventSelected == true && x.RecordId != selectedItem.RecordId)
                            {
                                isAfterSelected = true;
                            }
                        }
                    });
                }

                if (isBetweenUnSelected && selectedItem.IsEventSelected == true)
                {
                    VMService.DialogService.Alert("Cannot sign off this record as the previous one is still open.");
                    selectedItem.IsEventSelected = false;
                }

                if (isAfterSelected && selectedItem.IsEventSelected == false)
                {
                    VMService.DialogService.Alert("There is record selected for sign off after current record.");
                    selectedItem.IsEventSelected = true;
                }
            }

            // The select-all box is ticked only when the list has rows and no visible, non-deleted
            // row is unticked. The backing field is written directly so the setter's select-all
            // loop does not run again.
            if (SignOffEvents != null && SignOffEvents.Any() && SignOffEvents.Any(x => x.IsCheckBoxVisible == true && x.IsDeleted == false && x.IsEventSelected == false) == false)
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

        /// <summary>
        /// Both ends of the range are needed; Search uses this too.
        /// </summary>
        private bool CanPrint()
        {
            return FromDate.HasValue && ToDate.HasValue;
        }

        private void Print()
        {
            // Starts the print in the background; its result is handled in PrintLogReportAsync.
            PrintLogReportAsync();
        }

        private async Task PrintLogReportAsync()
        {
            AddIsBusy();
            // Replaces the cancellation token, so this export gets its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.ExportingOdsAnnexureIIILogbookReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;

                    // Fills the report's parameters from the vessel, the search dates and the
                    // yet-to-sign-off status, and includes deleted records. A parameter is matched
                    // when its name contains the given text.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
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
                            reportParameter.ValueToSet = new List<object> { EnumsHelper.GetKeyValue(EnvironmentalStatus.YetToSignOff) };
                        }
                        else if (reportParameter.ParameterName.Contains("@RecordId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if(reportParameter.ParameterName.Contains("@GetDeletedRecords"))
                        {
                            reportParameter.ValueToSet = new List<object>() { true };
                        }
                    }
                    // The progress indicator is created just before the export so the view can
                    // show it.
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
            }
            finally
            {
                RemoveIsBusy();
                // The indicator is also cleared here, in case it did not raise its completion
                // event.
                CleanupProgess();
            }

        }

        /// <summary>
        /// Creates ProgessIndicator
        /// </summary>
        private void CreateProgess()
        {
            // Only one indicator exists at a time. Its completion event clears it.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Cleanup ProgessIndicator
        /// </summary>
        private void CleanupProgess()
        {
            // Unhooks the handler before dropping the indicator. Once it has run, Progress is null
            // and further calls do nothing.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Do cleanup when progress complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        public override void Cleanup()
        {
            // Removes the same three channels and handlers the constructor registered.
            Messenger.Default.Unregister<bool>(this, ID + "CompleteSignOff", CompleteSignOff);
            Messenger.Default.Unregister<string>(this, ID, RefreshList);
            Messenger.Default.Unregister<string>(this, ID + "Reopen", ReopenList);

            if (SignOffEvents != null)
            {
                // Cleans up the row collection before base cleanup.
                SignOffEvents.Cleanup();
                SignOffEvents = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
