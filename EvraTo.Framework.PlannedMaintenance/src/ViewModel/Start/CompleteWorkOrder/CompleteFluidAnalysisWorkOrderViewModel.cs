/*
 * Loads either an open work order or a history entry being edited, plus the task's fluid-analysis
 * set-up, shows them in a details tab and a parameter-readings tab, and saves the report.
 * RefreshAsync reads the navigation parameter, fetches the work order, then the fluid-analysis
 * data, and only then rebuilds the tabs. Completing validates the work order and both tabs, marks
 * the tabs for saving and saves the work order. The work order's SaveExecuted event then drives
 * the attachment upload, the refresh messages and the close. The tabs call back through
 * RaiseCommandChanges, which re-evaluates whether Complete is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CompleteWorkOrder
{
    /// <summary>
    /// Hosts the completion of a fluid-analysis work order: loads the work order (or the history
    /// entry being edited) and the task's fluid-analysis set-up, shows them in the DETAILS and
    /// PARAMETER READINGS tabs, and saves the report with its attachments.
    /// </summary>
    public class CompleteFluidAnalysisWorkOrderViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The whole parameter is kept because both tabs are built from it, including any vessel id
        /// that ExtractParameters writes back into it.
        /// </summary>
        private PMSNavigationParameter _parameters;
        private string _parentId;
        private string _vesselId;
        private string _workOrderId;
        /// <summary>
        /// When set, an existing history entry is loaded instead of the open work order, and its
        /// work-done date is carried over rather than cleared.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// May arrive empty and then be filled from the loaded work order's PstId, which is why the
        /// fluid-analysis fetch must follow the work order load.
        /// </summary>
        private string _scheduleTaskId;
        private FluidAnalysisReportWorkOrderViewModel _workOrderDetails;
        private TabCollectionViewModel _tabItems;
        private CompleteFluidAnalysisWorkOrderDetailTabViewModel _detailTab;
        private CompleteFluidAnalysisWorkOrderParameterTabViewModel _parameterTab;
        private RelayCommand _completeWorkOrderCommand;
        private RelayCommand _cancelCommand;
        #endregion

        #region Properties

        public FluidAnalysisReportWorkOrderViewModel WorkOrderDetails
        {
            get => _workOrderDetails;
            set => Set(() => WorkOrderDetails, ref _workOrderDetails, value);
        }

        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        /// <summary>
        /// Enabled only while a work order is loaded and the navigation context is dirty;
        /// RaiseCommandChanges re-evaluates it.
        /// </summary>
        public RelayCommand CompleteWorkOrderCommand =>
            _completeWorkOrderCommand ?? (_completeWorkOrderCommand = new RelayCommand(CompleteWorkOrder, CanCompleteWorkOrder));

        public RelayCommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new RelayCommand(Close));

        #endregion

        #region Constructor
        public CompleteFluidAnalysisWorkOrderViewModel()
            : base("Report Work Done", "Report Work Done", null)
        {
        }
        #endregion

        #region Refresh

        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The same token is passed to both service calls of this refresh.
            var cancelToken = CreateCurrentCancelationToken();
            FluidAnalysisDetails fluidAnalysisData = null;
            try
            {
                // This runs first because it may set _scheduleTaskId from the work order when
                // navigation supplied none; without it the fluid-analysis data would not be
                // fetched.
                await GetWorkOrderDetails(cancelToken);
                if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    fluidAnalysisData = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisDetails(_scheduleTaskId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Tabs are rebuilt even after a cancellation, in which case the parameter tab receives
            // null fluid-analysis data.
            InitialiseTabs(fluidAnalysisData);
            TabItems.Refresh(WorkOrderDetails);
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_completeWorkOrderCommand != null) { _completeWorkOrderCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the fields from the previous refresh unchanged.
            var navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _parameters = navigationParameter;
                _parentId = navigationParameter.ParentId;
                _workOrderId = navigationParameter.WorkOrderId;
                _workOrderHistoryId = navigationParameter.WorkOrderHistoryId;
                _scheduleTaskId = navigationParameter.ScheduleTaskId;
                _vesselId = !string.IsNullOrWhiteSpace(navigationParameter.VesselId) ? navigationParameter.VesselId : navigationParameter.SelectedVessel?.Identifier;
                // The fallback vessel id is written back into the shared parameter so the tabs
                // built from it see the same vessel.
                if (string.IsNullOrWhiteSpace(navigationParameter.VesselId))
                {
                    navigationParameter.VesselId = _vesselId;
                }
            }
        }

        private void InitialiseTabs(FluidAnalysisDetails fluidAnalysisData)
        {
            // Each refresh builds a fresh pair of tabs, so the previous collection is cleaned up
            // before it is replaced.
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
            }
            // Each tab gets RaiseCommandChanges so edits inside a tab can enable or disable
            // Complete.
            _detailTab = new CompleteFluidAnalysisWorkOrderDetailTabViewModel(NavigationContext, _parameters, RaiseCommandChanges);
            _parameterTab = new CompleteFluidAnalysisWorkOrderParameterTabViewModel(NavigationContext, _parameters, fluidAnalysisData, RaiseCommandChanges);
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { _detailTab, _parameterTab });
        }

        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            ReportWorkOrder data = null;
            try
            {
                // An existing history entry is edited; otherwise the open work order is reported.
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    var reportWorkDoneData = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(_workOrderHistoryId, cancelToken);
                    if (reportWorkDoneData != null) { data = reportWorkDoneData.WorkOrderDetail; }
                }
                else if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // The handler is detached from the previous view model so a replaced instance can no
            // longer trigger AfterSave.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.SaveExecuted -= WorkOrderDetails_SaveExecuted;
            }
            // Both branches assign WorkOrderDetails, so it is never null after this method; a
            // cancelled call or missing ids give an empty view model.
            if (data != null)
            {
                if (string.IsNullOrWhiteSpace(_scheduleTaskId)) { _scheduleTaskId = data.PstId; }
                WorkOrderDetails = new FluidAnalysisReportWorkOrderViewModel(TransformRwdObject(data), NavigationContext);
            }
            else
            {
                WorkOrderDetails = new FluidAnalysisReportWorkOrderViewModel(NavigationContext);
            }
            // Any property change on the work order re-evaluates whether Complete is enabled.
            WorkOrderDetails.PropertyChanged += delegate { RaiseCommandChanges(); };
            WorkOrderDetails.SaveExecuted += WorkOrderDetails_SaveExecuted;
        }

        private FluidAnalysisReportWorkOrder TransformRwdObject(ReportWorkOrder data)
        {
            var fluidAnalysisWorkOrder = new FluidAnalysisReportWorkOrder();
            fluidAnalysisWorkOrder.VesId = _vesselId;
            fluidAnalysisWorkOrder.PwoId = data.PwoId;
            fluidAnalysisWorkOrder.PstId = data.PstId;
            // A new report starts with no work-done date; an edited history entry keeps its date.
            fluidAnalysisWorkOrder.WorkDoneDate = string.IsNullOrWhiteSpace(_workOrderHistoryId) ? null : data.WorkDoneDate;
            fluidAnalysisWorkOrder.DueDate = data.DueDate;
            fluidAnalysisWorkOrder.DueInterval = data.DueInterval;
            fluidAnalysisWorkOrder.PtrId = data.PtrId;
            fluidAnalysisWorkOrder.JobIntervalId = data.JobIntervalId;
            fluidAnalysisWorkOrder.HasRunningHoursCounter = data.HasRunningHoursCounter;
            fluidAnalysisWorkOrder.HasEventCounter = data.HasEventCounter;
            fluidAnalysisWorkOrder.HasRevolutionCounter = data.HasRevolutionCounter;
            fluidAnalysisWorkOrder.DueDateIntervalTypeId = data.DueDateIntervalTypeId;
            fluidAnalysisWorkOrder.IsCalenderBased = data.IsCalenderBased;
            fluidAnalysisWorkOrder.MeterMode = data.MeterMode;
            // Interval values are copied item by item only when the list has entries; otherwise
            // the property keeps whatever the new object starts with.
            if (data.JobIntervalValues != null && data.JobIntervalValues.Any())
            {
                fluidAnalysisWorkOrder.JobIntervalValues = data.JobIntervalValues.Select(x => new TaskIntervalValue
                {
                    PtvId = x.PtvId,
                    PstId = x.PstId,
                    PjiId = x.PjiId,
                    IntervalValue = x.IntervalValue,
                    IntervalToValue = x.IntervalToValue,
                    EventDescription = x.EventDescription,
                    IsDeleted = x.IsDeleted,
                    IntervalType = x.IntervalType,
                    IsCalenderBased = x.IsCalenderBased
                }).ToList();
            }
            return fluidAnalysisWorkOrder;
        }

        #endregion

        #region Complete

        private bool CanCompleteWorkOrder()
        {
            // The dirty flag gates Complete, so a screen with no changes cannot be submitted.
            return WorkOrderDetails != null && NavigationContext != null && NavigationContext.IsDirty;
        }

        private void CompleteWorkOrder()
        {
            // Each later Validate call sits left of the && so every validator still runs and shows
            // its errors; for example, if the work order fails, isValid is false yet both tabs are
            // still validated.
            var isValid = WorkOrderDetails.Validate();
            if (_detailTab != null) { isValid = _detailTab.Validate() && isValid; }
            if (_parameterTab != null) { isValid = _parameterTab.Validate() && isValid; }
            if (isValid)
            {
                // Tabs are marked for saving only after every validation has passed.
                if (_detailTab != null) { _detailTab.SetSave(); }
                if (_parameterTab != null) { _parameterTab.SetSave(); }
                // The task is not awaited; busy state is set and cleared inside it.
                var task = CompleteWorkOrderAsync();
            }
        }

        private async Task CompleteWorkOrderAsync()
        {
            AddIsBusy();
            try
            {
                // Follow-up work such as uploads and closing is done by the SaveExecuted handler,
                // not here.
                await WorkOrderDetails.Save();
            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// After a successful save the attachments are uploaded against the new history entry,
        /// the listings are told to refresh and the screen closes.
        /// </summary>
        private void WorkOrderDetails_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // A false or missing result leaves the screen open with nothing uploaded.
            if (eventArgs != null && eventArgs.Data)
            {
                var task = AfterSave();
            }
        }

        private async Task AfterSave()
        {
            AddIsBusy();
            try
            {
                var attachments = _detailTab?.Attachments;
                // Uploading needs attachments, a vessel id and a history id on WorkOrderDetails;
                // if any is missing the attachments are skipped but the screen still closes.
                if (attachments != null && attachments.Any() && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(WorkOrderDetails.WorkOrderHistoryId))
                {
                    await attachments.UploadAttachments(_vesselId, WorkOrderDetails.WorkOrderHistoryId, DocumentCategory.FluidAnalysisAttachment);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // These steps run even if the upload was cancelled, so dirty flags are cleared before
            // the screen closes.
            if (_detailTab != null) { _detailTab.ClearAllIsDirty(); }
            if (_parameterTab != null) { _parameterTab.ClearAllIsDirty(); }
            // The parent screen is notified on the channel named by its id, and the
            // pending-reviews and work-order listings on fixed tokens.
            Messenger.Default.Send(true, _parentId);
            Messenger.Default.Send(true, "RefreshPendingReviews");
            Messenger.Default.Send<JobStatus?>(JobStatus.WorkDone, "WorkOrderRefreshToken");
            CloseAfterSave();
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The SaveExecuted handler is detached before the view model is cleaned up so no save
            // can reach this instance afterwards.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.SaveExecuted -= WorkOrderDetails_SaveExecuted;
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }
            _detailTab = null;
            _parameterTab = null;
            _completeWorkOrderCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
