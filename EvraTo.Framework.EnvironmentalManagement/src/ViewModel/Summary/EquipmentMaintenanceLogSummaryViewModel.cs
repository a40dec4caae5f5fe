/*
 * Loads and shows the summary of one equipment maintenance log discharge record, and offers
 * commands to edit it, submit it for approval or open the linked planned maintenance work order.
 * The constructor starts the load without waiting for it. The load fetches the log detail first,
 * then the equipment list and the work order history together, using ids taken from that detail.
 * Results land in properties whose setters go through Set. After the log arrives, the edit and
 * submit commands are told to re-check whether they can run. Cleanup releases the child view
 * models and drops every command instance.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class EquipmentMaintenanceLogSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only in the constructor, and only when both the vessel identifier and the discharge
        /// id are non-blank. Every service call and navigation reads it, so it is null when no load
        /// was started.
        /// </summary>
        private string _vesselId;
        private VesselDischargeDetailsResponseViewModel _parameter;
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }
        private EquipmentMaintenanceLogDetailViewModel _equipmentMaintenanceLog;
        public EquipmentMaintenanceLogDetailViewModel EquipmentMaintenanceLog
        {
            get { return _equipmentMaintenanceLog; }
            set { Set(() => EquipmentMaintenanceLog, ref _equipmentMaintenanceLog, value); }
        }
        private WorkHistoryResponseViewModel _workOrderHistory;
        public WorkHistoryResponseViewModel WorkOrderHistory
        {
            get { return _workOrderHistory; }
            set { Set(() => WorkOrderHistory, ref _workOrderHistory, value); }
        }
        private EquipmentContainingODSDetailResponse _componentDetail;
        public EquipmentContainingODSDetailResponse ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }
        private List<EquipmentContainingODSDetailResponse> _equipmentList;
        public List<EquipmentContainingODSDetailResponse> EquipmentList
        {
            get { return _equipmentList; }
            set { Set(() => EquipmentList, ref _equipmentList, value); }
        }
        public EquipmentMaintenanceLogSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
            : base(context)
        {
            Parameter = parameter;
            // If either id is blank, no load starts and all data properties stay null.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                _vesselId = parameter.SelectedVessel.Identifier;
                // The task is not awaited, so construction returns at once and the bound
                // properties fill in later as each fetch completes.
                var task = GetEquipmentMaintenanceLogDetail(parameter.DischargeId);
            }
        }
        public EquipmentMaintenanceLogSummaryViewModel() : base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// The log is fetched first because the component and work history ids used by the next two
        /// calls come from it. The busy marker is removed in finally, so it clears after success
        /// and after cancellation alike.
        /// </summary>
        private async Task GetEquipmentMaintenanceLogDetail(string dischargeId)
        {
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                await SetEquipmentMaintenanceLogAsync(dischargeId, token);
                if (EquipmentMaintenanceLog != null)
                {
                    // The two follow-up fetches do not depend on each other, so they run
                    // concurrently with the same token. If the log fetch gave nothing, they
                    // receive ids from an empty log view model.
                    await Task.WhenAll(
                        GetEquipmentList(EquipmentMaintenanceLog.PtrId, token),
                        GetWorkOrderHistoryDetail(EquipmentMaintenanceLog.PwhId, token));
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// WorkOrderHistory is never left null by this method. A blank id, a cancelled call or a
        /// null response all give an empty view model built from the navigation context.
        /// </summary>
        private async Task GetWorkOrderHistoryDetail(string pwhId, CancellationToken token)
        {
            WorkHistoryResponse response = null;
            if (!string.IsNullOrWhiteSpace(pwhId))
            {
                try
                {
                    response = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryDetailById(pwhId, _vesselId, token);
                }
                catch (OperationCanceledException)
                { }
            }
            if (response != null)
            {
                WorkOrderHistory = new WorkHistoryResponseViewModel(response, NavigationContext);
            }
            else
            {
                WorkOrderHistory = new WorkHistoryResponseViewModel(NavigationContext);
            }
        }
        /// <summary>
        /// The request carries only the vessel id, so the whole vessel's list comes back and is
        /// filtered here. For example, with ptrId "C2" and entries for components "C1" and "C2",
        /// ComponentDetail becomes the "C2" entry. With no match it becomes null, and a blank ptrId
        /// leaves both properties untouched.
        /// </summary>
        private async Task GetEquipmentList(string ptrId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(ptrId))
            {
                var request = new EquipmentContainingODSDetailRequest
                {
                    VesselId = _vesselId
                };
                try
                {
                    EquipmentList = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                // After a cancellation EquipmentList keeps its earlier value, which is null on the
                // first load, so this guard also covers that case.
                if (EquipmentList != null && EquipmentList.Any())
                {
                    ComponentDetail = EquipmentList.FirstOrDefault(x => x.ComponentId == ptrId);
                }
            }
        }
        /// <summary>
        /// Like the work history loader, this replaces a null or cancelled response with an empty
        /// view model rather than leaving the property null.
        /// </summary>
        private async Task SetEquipmentMaintenanceLogAsync(string dischargeId, CancellationToken token)
        {
            EquipmentMaintenanceLogDetail response = null;
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEquipmentMaintenanceLogDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            { }
            if (response != null)
            {
                EquipmentMaintenanceLog = new EquipmentMaintenanceLogDetailViewModel(response, NavigationContext);
            }
            else
            {
                EquipmentMaintenanceLog = new EquipmentMaintenanceLogDetailViewModel(NavigationContext);
            }
            // Runs after the property is assigned, so any command already created re-evaluates its
            // can-execute state.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Editing requires a parameter that is not deleted, is editable, and whose status
        /// description equals the description of Saved or SubmittedForRework. Status is compared as
        /// description strings, not enum values. With hasAccess fixed to true, Saved, not deleted
        /// and editable gives true, while SubmittedForApproval gives false.
        /// </summary>
        private bool CanEditEquipmentMaintenanceLog()
        {
            bool hasAccess = true;
            return !(_parameter == null ||
                _parameter.IsDeleted ||
                !(_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Saved) ||
                _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.SubmittedForRework)) ||
                !_parameter.IsEditable) &&
                hasAccess;
        }
        /// <summary>
        /// Acts only for the equipment maintenance log discharge type. It opens the add/edit view
        /// in edit mode for the same discharge, and PwhId is null if the log has not loaded.
        /// </summary>
        private void EditEquipmentMaintenanceLog()
        {
            if (_parameter.DischargeType == DischargeType.EquipmentMaintenanceLog)
            {
                var parameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                    IsEditMode = true,
                    PwhId = EquipmentMaintenanceLog?.PwhId
                };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddEquipmentMaintenanceLogView");
            }
        }
        /// <summary>
        /// Rests solely on the submit right carried by the navigation parameter.
        /// </summary>
        private bool CanSubmit()
        {
            return _parameter != null && _parameter.HasSubmitRight;
        }
        private void Submit()
        {
            // When an attachment is still required, the user gets an alert and the confirmation is
            // never shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }
            // Only an explicit true from the dialog proceeds. A false or null answer does nothing.
            VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    var request = new ChangeWasteDischargeStatusRequest();
                    request.DischargeType = Parameter.DischargeType.Value;
                    request.Status = EnvironmentalStatus.SubmittedForApproval;
                    request.WasteId = Parameter.DischargeId;
                    // The status change is not made here. It is broadcast through the default
                    // messenger under this token, and the status change rests with whatever is
                    // registered for it.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(request, "SubmitForApprovalToken");
                }
            });
        }
        /// <summary>
        /// Both commands are created lazily on first getter access, so either field may still be
        /// null here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }
        private RelayCommand _submitCommand;
        /// <summary>
        /// Created on first access and cached. Cleanup nulls the field, so a later access builds a
        /// new instance.
        /// </summary>
        public RelayCommand SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
        private RelayCommand _editCommand;
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditEquipmentMaintenanceLog, CanEditEquipmentMaintenanceLog));
        private RelayCommand _navigateToJobViewCommand;
        public RelayCommand NavigateToJobViewCommand => _navigateToJobViewCommand ?? (_navigateToJobViewCommand = new RelayCommand(NavigateToJobView));
        /// <summary>
        /// Hands this view model's ID as the parent, and a vessel menu item rebuilt from _vesselId.
        /// Because WorkOrderHistory is set to an empty view model on failure, the null check passes
        /// once loading has finished.
        /// </summary>
        private void NavigateToJobView()
        {
            if (WorkOrderHistory != null)
            {
                var pmsNavigationParameter = new PMSNavigationParameter
                {
                    WorkOrderId = WorkOrderHistory.WorkOrderId,
                    ScheduleTaskId = WorkOrderHistory.ScheduleTaskId,
                    ComponentId = WorkOrderHistory.ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel }
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pmsNavigationParameter);
            }
        }
        private RelayCommand _navigateToWorkOrderHistoryCommand;
        public RelayCommand NavigateToWorkOrderHistoryCommand => _navigateToWorkOrderHistoryCommand ?? (_navigateToWorkOrderHistoryCommand = new RelayCommand(NavigateToWorkOrderHistory));
        /// <summary>
        /// Passes the same work order, schedule task and component ids as the job view, plus the
        /// history and job ids.
        /// </summary>
        private void NavigateToWorkOrderHistory()
        {
            if (WorkOrderHistory != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance
                .NavigateWorkHistoryDetail(
                NavigationContext,
                new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel },
                WorkOrderHistory.WorkOrderId,
                WorkOrderHistory.WorkOrderHistoryId,
           WorkOrderHistory.ScheduleTaskId, WorkOrderHistory.ComponentId, WorkOrderHistory.JobId);
            }
        }
        /// <summary>
        /// Child view models get their own Cleanup before being dropped. EquipmentMaintenanceLog is
        /// cleared through its property setter, while the other values are cleared at field level.
        /// Commands are nulled so that they are rebuilt if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (EquipmentMaintenanceLog != null)
            {
                EquipmentMaintenanceLog.Cleanup();
                EquipmentMaintenanceLog = null;
            }

            if (_editCommand != null)
            {
                _editCommand = null;
            }

            if (_submitCommand != null)
            {
                _submitCommand = null;
            }

            if (_workOrderHistory != null)
            {
                _workOrderHistory.Cleanup();
                _workOrderHistory = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail = null;
            }
            _navigateToJobViewCommand = null;
            _navigateToWorkOrderHistoryCommand = null;
        }
    }
}
