/*
 * Backs a dialog that shows a reported work order and lets the user close it. RefreshAsync takes
 * the vessel and work order ids from a PMSNavigationParameter, fetches the reported detail, and
 * fills the bindable symptom, parts, related-jobs and remarks-height properties. Closing sends a
 * Closed status request through CommonFunctions.CloseCOWAfterWO; on success it shows an alert,
 * sends two messenger notifications and closes the dialog. The close, report-form and work-order
 * commands all read the _param, _vesselId, _workOrderId and _selectedVessel fields that a refresh
 * sets, so RefreshAsync has to run before any of them. Each service call releases the current
 * cancellation token and creates a new one first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using WorkOrderSymptom = EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom;
using UserMenuItem = EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CloseWorkOrder
{
    public class CloseWorkOrderDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _workOrderId;
        private PMSNavigationParameter _param;
        private UserMenuItem _selectedVessel;
        private ReportedWorkOrderDetailViewModel _reportedWODetails;
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _partsUsed;
        private string _symptomsObserved;
        private string _otherSymptomsObserved;
        private bool _showOtherSymptoms;
        private bool _hasRelatedJobs;
        /// <summary>
        /// The starting value of 175 is the same height UpdateReportedDetails picks for a work
        /// order that is not a CMT work order.
        /// </summary>
        private int _remarksHeight = 175;
        private RelayCommand _closeWorkOrderCommand;
        private RelayCommand _viewReportFormCommand;
        private RelayCommand _workDoneDetailsCommand;

        public ReportedWorkOrderDetailViewModel ReportedWODetails
        {
            get { return _reportedWODetails; }
            set { Set(() => ReportedWODetails, ref _reportedWODetails, value); }
        }

        public SpecialisedObservableCollection<SearchPartResponseViewModel> PartsUsed
        {
            get { return _partsUsed; }
            set { Set(() => PartsUsed, ref _partsUsed, value); }
        }
        /// <summary>
        /// Holds the symptom descriptions joined by SetSymptoms.
        /// </summary>
        public string SymptomsObeserved
        {
            get { return _symptomsObserved; }
            set { Set(() => SymptomsObeserved, ref _symptomsObserved, value); }
        }

        public string OtherSymptomsObserved
        {
            get { return _otherSymptomsObserved; }
            set { Set(() => OtherSymptomsObserved, ref _otherSymptomsObserved, value); }
        }
        public bool ShowOtherSymptoms
        {
            get { return _showOtherSymptoms; }
            set { Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value); }
        }
        public bool HasRelatedJobs
        {
            get { return _hasRelatedJobs; }
            set { Set(() => HasRelatedJobs, ref _hasRelatedJobs, value); }
        }

        public int RemarksHeight
        {
            get { return _remarksHeight; }
            set { Set(() => RemarksHeight, ref _remarksHeight, value); }
        }

        public RelayCommand CloseWorkOrderCommand
        {
            // Each command is created on its first read and then reused. Cleanup clears the
            // fields, so a later read builds a new command.
            get { return _closeWorkOrderCommand ?? (_closeWorkOrderCommand = new RelayCommand(CloseWorkOrder, CanCloseWorkOrder)); }
        }
        public RelayCommand ViewReportFormCommand
        {
            get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm)); }
        }
        public RelayCommand WorkDoneDetailsCommand
        {
            get { return _workDoneDetailsCommand ?? (_workDoneDetailsCommand = new RelayCommand(NavigateWorkOrder)); }
        }

        public CloseWorkOrderDialogViewModel() : base("Close Work Order", "Close work order dialog box.", (BaseIconViewModel)null)
        {
        }

        /// <summary>
        /// If the parameter is not a PMSNavigationParameter, the ids from an earlier refresh are
        /// kept. If there are none, the fetch returns without doing anything.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetReportedWorkOrderDetails();
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                _param = parameter as PMSNavigationParameter;
                if (_param != null)
                {
                    _vesselId = _param.VesselId;
                    _workOrderId = _param.WorkOrderId;
                    // _selectedVessel is built only here. GetReportFormParameters reads its
                    // DisplayText and NavigateWorkOrder passes it on.
                    _selectedVessel = new UserMenuItem { Identifier = _param.VesselId, DisplayText = _param.VesselName, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }
        }

        private async Task GetReportedWorkOrderDetails()
        {
            // No request is sent when either id is blank, and any details already shown stay on
            // screen.
            if (string.IsNullOrWhiteSpace(_vesselId) || string.IsNullOrWhiteSpace(_workOrderId))
            {
                return;
            }

            // AddIsBusy is balanced by RemoveIsBusy in the finally block, so the busy state is
            // cleared even when the call throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            ReportedWorkOrderDetail response = null;
            try
            {
                GetReportedWODetailRequest request = new GetReportedWODetailRequest { VesselId = _vesselId, WorkOrderId = _workOrderId };
                response = await VMService.DataService.VesselServiceCoreAPI.GetReportedWODetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null)
            {
                UpdateReportedDetails(response);
            }
        }
        private void UpdateReportedDetails(ReportedWorkOrderDetail response)
        {
            // Symptoms and parts are replaced only when the response has entries. A later refresh
            // that returns empty lists therefore leaves the earlier values in place.
            ReportedWODetails = new ReportedWorkOrderDetailViewModel(response, this.NavigationContext);

            if (response.WorkOrderSymptoms != null && response.WorkOrderSymptoms.Any())
            {
                SetSymptoms(response.WorkOrderSymptoms);
            }
            HasRelatedJobs = response.RelatedJobs != null && response.RelatedJobs.Any();

            if (response.PartsUsed != null && response.PartsUsed.Any())
            {
                PartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(this.NavigationContext, response.PartsUsed.Select(part => new SearchPartResponseViewModel(part, this.NavigationContext)));
            }
            // For example, IsCmtWorkOrder true gives 458 and false gives 175.
            RemarksHeight = ReportedWODetails.IsCmtWorkOrder ? 458 : 175;
        }
        private void SetSymptoms(List<WorkOrderSymptomDetail> WorkOrderSymptoms)
        {
            // For example, the descriptions "Leak" and "Noise" become "Leak, Noise".
            SymptomsObeserved = string.Join(", ", WorkOrderSymptoms.Select(symptom => symptom.SymptomDescription).ToList());
            // A symptom counts as "other" when its PwsId equals the key value of
            // WorkOrderSymptom.Other.
            ShowOtherSymptoms = WorkOrderSymptoms.Any(x => x.PwsId == WorkOrderSymptom.Other.GetKeyValue());
            if (ShowOtherSymptoms)
            {
                // FirstOrDefault cannot return null here, because the Any check above found a
                // match. Only the first matching entry's comment is shown.
                OtherSymptomsObserved = WorkOrderSymptoms.Where(x => x.PwsId == WorkOrderSymptom.Other.GetKeyValue()).FirstOrDefault().SymptomComment;
            }
        }
        /// <summary>
        /// This always returns true, so the close button is always enabled. CloseWorkOrderAsync
        /// checks for a blank id itself.
        /// </summary>
        private bool CanCloseWorkOrder()
        {
            return true;
        }

        private void CloseWorkOrder()
        {
            // The task is discarded, so the command returns at once. Exceptions other than
            // cancellation are not seen by this caller.
            _ = CloseWorkOrderAsync();
        }
        private async Task CloseWorkOrderAsync()
        {
            if (string.IsNullOrWhiteSpace(_workOrderId))
            {
                return;
            }
            AddIsBusy();
            // The request closes only the work order this dialog was opened for.
            List<string> workOrderIds = new List<string>() { _workOrderId };
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            WorkOrderStatusUpdateRequest request = new WorkOrderStatusUpdateRequest
            {
                WorkOrderIds = workOrderIds,
                JobStatus = JobStatus.Closed
            };
            try
            {
                // The vessel and work order ids are passed alongside the request, and the last
                // argument is null.
                result = await CommonFunctions.CloseCOWAfterWO(request, token, _vesselId, _workOrderId, null);
            }
            catch (OperationCanceledException) { }

            finally
            {
                RemoveIsBusy();
            }
            // Only an explicit OperationSuccess of true closes the dialog. A false result, a null
            // result or a cancellation leaves it open with no message.
            if (result != null && result.OperationSuccess == true)
            {
                PerformClosingActions();
            }
        }
        private void PerformClosingActions()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, GetClosedSucessfullyMessage());
            // Both broadcasts send true on their tokens, so any listener registered for those
            // tokens can refresh before this dialog closes itself.
            Messenger.Default.Send(true, "ReportWorkDoneToken");
            Messenger.Default.Send(true, "RefreshPendingReviews");
            CloseAfterSave();
        }
        private string GetClosedSucessfullyMessage()
        {
            // Produces "Work order closed successfully."
            return string.Format("{0} closed successfully.", "Work order");
        }

        private void ViewReportForm()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(this.NavigationContext, GetReportFormParameters());
        }
        private ReportFormParameters GetReportFormParameters()
        {
            // GroupingId is null until the details are loaded. IsDataMigrationRequired is false
            // unless the details have a non-blank PjlId. VesselName reads _selectedVessel with no
            // null check, so a refresh with a PMSNavigationParameter must happen first.
            return new ReportFormParameters
            {
                ParentTable = FormParentTable.UserReportedDefects,
                GroupingId = ReportedWODetails?.PjlId,
                GroupTable = FormGroupTable.PlannedJobs,
                IsDataMigrationRequired = (ReportedWODetails != null && !String.IsNullOrWhiteSpace(ReportedWODetails.PjlId)) ? ReportedWODetails.IsReportFormMigrationRequired : false,
                VesselName = _selectedVessel.DisplayText,
                ComponentName = _param?.ComponentName,
                JobName = _param?.JobName,
                VesselId = _vesselId,
                ComponentId = _param?.ComponentId,
                WorkOrderId = _param?.WorkOrderId,
            };
        }
        private void NavigateWorkOrder()
        {
            // ParentId links the opened work order view back to this dialog. The other ids come
            // from the navigation parameter and are null if none was received.
            PMSNavigationParameter pmsNavigationParameters = new PMSNavigationParameter()
            {
                WorkOrderId = _param?.WorkOrderId,
                ScheduleTaskId = _param?.ScheduleTaskId,
                ComponentId = _param?.ComponentId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = _selectedVessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pmsNavigationParameters);
        }
        /// <summary>
        /// The parts collection and the details view model are cleaned up before their references
        /// are dropped, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _closeWorkOrderCommand = null;
            _viewReportFormCommand = null;
            _workDoneDetailsCommand = null;
            if (_partsUsed != null)
            {
                _partsUsed.Cleanup();
                _partsUsed = null;
            }

            if (_reportedWODetails != null)
            {
                _reportedWODetails.Cleanup();
                _reportedWODetails = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            base.Cleanup();
        }
    }
}
