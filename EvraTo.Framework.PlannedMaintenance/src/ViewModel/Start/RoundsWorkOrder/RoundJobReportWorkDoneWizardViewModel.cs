/*
 * Runs a wizard that reports work done on a round job. RefreshAsync copies the ids from the
 * navigation parameter and loads the vessel header, the work order, a vessel-specific batch size,
 * ranks and the latest report eform id into SharedData. It then rebuilds the steps, and which
 * steps appear depends on flags in SharedData. Every step gets the same SharedData reference and
 * the same navigation parameter. Finish sends the selected schedule tasks to the service in
 * batches and passes each successful batch's parent history id on to the next batch. If every
 * selected task is reported, it saves the other steps' data against that id, notifies the parent
 * view and closes.
 */
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    /// Round Job Report Work Done Wizard ViewModel
    /// </summary>
    public class RoundJobReportWorkDoneWizardViewModel : WizardViewModel<RoundsReportWorkOrderViewModel>
    {
        #region Private Variables
        /// <summary>
        /// These ids are copied from the PMSNavigationParameter in RefreshAsync. They are used to
        /// load data and are handed to each step through a fresh navigation parameter.
        /// </summary>
        string _vesselId;
        string _workOrderId;
        /// <summary>
        /// Used only as the messenger token when reporting succeeds.
        /// </summary>
        string _parentId;
        string _jobId;
        string _componentId;
        string _workOrderHistoryId;
        /// <summary>
        /// Set by GetVesselSpecificAttributes. It becomes 0 when the attribute value is missing or
        /// is not an integer, and ReportWorkDoneAsync sends nothing while it is 0 or less.
        /// </summary>
        int _updateRoundWorkOrderRWDBatchSize;
        string _systemAreaId;
        /// <summary>
        /// These step references are kept so SaveOtherStepDetails can save their data after
        /// reporting. _reviewHseStep is assigned only when HSE or JSA is required.
        /// </summary>
        RoundJobDetailWizardViewModel _jobDetailsStep;
        RoundJobRWDHseWizardStepViewModel _reviewHseStep;
        RoundJobRWDAttachmentWizardViewModel _attachmentStep;
        bool _isInViewMode;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        RoundsReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Set to true only when batched reporting starts, so the view can show each task's status.
        /// </summary>
        private bool _showUpdateStatusColumn;
        /// <summary>
        /// The number of selected tasks when reporting starts. It is compared with the number
        /// marked reported after the last batch.
        /// </summary>
        private int _totalWorkOrdersToReport;
        /// <summary>
        /// A percentage from 0 to 100, updated after each batch.
        /// </summary>
        double _progressBarValue;
        #endregion

        #region public properties

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }

            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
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

        public RoundsReportWorkOrderViewModel WorkOrderDetails
        {
            get
            {
                return _workOrderDetails;
            }
            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }

        /// <summary>
        /// This property has no setter. It changes only inside ReportWorkDoneAsync, which raises
        /// the change explicitly.
        /// </summary>
        public bool ShowUpdateStatusColumn
        {
            get
            {
                return _showUpdateStatusColumn;
            }
        }

        public int TotalWorkOrdersToReport
        {
            get
            {
                return _totalWorkOrdersToReport;
            }
        }

        public double ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }
            set
            {
                Set(() => ProgressBarValue, ref _progressBarValue, value);
            }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Outside design mode the step list stays empty until RefreshAsync builds it. The
        /// design-time branch only fills sample data and five default steps for the designer.
        /// </summary>
        public RoundJobReportWorkDoneWizardViewModel()
            : base("Round Job - Report Work Done",
                  "Round Job - Report Work Done",
                  new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                SharedData = new RoundsReportWorkOrderViewModel(new RoundsReportWorkOrder() { JobId = "1", JobName = "Rounds WO", DueDate = new DateTime(2018, 10, 10), JobType = "Adjust", DueDateIntervalType = "Months", DueDateIntervalTypeId = "SYST00000001", DueInterval = 1, WorkDoneDate = new DateTime(2018, 10, 11) }, navigationContext);

                List<WizardStepViewModel<RoundsReportWorkOrderViewModel>> steps = new List<WizardStepViewModel<RoundsReportWorkOrderViewModel>>
                {
                    new RoundJobDetailWizardViewModel(),
                    new RoundJobRWDHseWizardStepViewModel(),
                    new RoundJobReportWorkDoneDetailWizardViewModel(),
                    new RoundJobRWDAttachmentWizardViewModel(),
                    new RoundJobRWDSummaryWizardViewModel()
                };

                Steps.AddRange(steps);
            }
        }

        #endregion

        /// <summary>
        /// The order matters here. Dirty flags are cleared, the ids are captured, data is loaded,
        /// and only then are the steps rebuilt. If the parameter is not a PMSNavigationParameter,
        /// the ids from the previous refresh are kept.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            PMSNavigationParameter param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                _vesselId = param.VesselId;
                _parentId = param.ParentId;
                _workOrderId = param.WorkOrderId;
                _jobId = param.JobId;
                _componentId = param.ComponentId;
                _workOrderHistoryId = param.WorkOrderHistoryId;
                _systemAreaId = param.SystemAreaId;
                IsInViewMode = param.IsInViewMode;
            }

            // The title changes only in view mode and is not reset when view mode is off.
            if (IsInViewMode)
            {
                Title = "View Round Job";
            }

            // This must finish before CreateItems runs, because it replaces SharedData and sets
            // LatestReportEFormId, and both decide which steps exist.
            await GetViewDetailsAsync();

            //Reload Steps Here
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));

            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
        }

        /// <summary>
        /// Builds the steps from SharedData and returns an empty list when SharedData is null.
        /// stepIndex increments once per added step, so optional steps shift the numbers after
        /// them. With HSE and eform present, the numbers run: details 1, HSE 2, work done 3, eform
        /// 4, attachments 5, summary 6. Without either optional step, they run 1 to 4.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<RoundsReportWorkOrderViewModel>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<RoundsReportWorkOrderViewModel>> steps = new List<WizardStepViewModel<RoundsReportWorkOrderViewModel>>();

            if (SharedData != null)
            {
                int stepIndex = 1;
                // One parameter object is shared by every step. VesselName stays null if the
                // header or its vessel detail has not loaded.
                var navigationParameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    JobId = _jobId,
                    WorkOrderId = _workOrderId,
                    WorkOrderHistoryId = _workOrderHistoryId,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselName = _vesselHeaderDetail?.VesselDetail?.Name
                };

                _jobDetailsStep = new RoundJobDetailWizardViewModel(NavigationContext, RaiseCommandChanges, stepIndex++, navigationParameter, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    IsInViewMode = IsInViewMode
                };
                steps.Add(_jobDetailsStep);

                // The HSE review step is added when either HSE or JSA is required.
                if (SharedData != null && (SharedData.IsHSERequired || SharedData.IsJSARequired))
                {
                    _reviewHseStep = new RoundJobRWDHseWizardStepViewModel(NavigationContext, RaiseCommandChanges, stepIndex++, navigationParameter, SharedData)
                    {
                        VesselHeaderDetail = _vesselHeaderDetail,
                        IsInViewMode = IsInViewMode
                    };
                    steps.Add(_reviewHseStep);
                }

                RoundJobReportWorkDoneDetailWizardViewModel workDoneStep = new RoundJobReportWorkDoneDetailWizardViewModel(NavigationContext, RaiseCommandChanges, stepIndex++, navigationParameter, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    IsInViewMode = IsInViewMode
                };
                steps.Add(workDoneStep);

                //Check if Eform to display
                bool hassMappedEform = SharedData.ReportEformRequired && !string.IsNullOrWhiteSpace(SharedData.LatestReportEFormId);
                if (hassMappedEform)
                {
                    // This step takes SharedData before the callback and index, and gets no
                    // navigation parameter.
                    steps.Add(new RoundJobReportEformWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, stepIndex++)
                    {
                        VesselHeaderDetail = _vesselHeaderDetail,
                        IsInViewMode = IsInViewMode
                    });
                }

                _attachmentStep = new RoundJobRWDAttachmentWizardViewModel(NavigationContext, RaiseCommandChanges, stepIndex++, navigationParameter, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    IsInViewMode = IsInViewMode
                };
                steps.Add(_attachmentStep);

                // The summary step is not given IsInViewMode, unlike the other steps.
                RoundJobRWDSummaryWizardViewModel summaryStep = new RoundJobRWDSummaryWizardViewModel(NavigationContext, RaiseCommandChanges, stepIndex++, navigationParameter, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail
                };

                steps.Add(summaryStep);
            }

            return steps;
        }

        /// <summary>
        /// Calls ReportRoundWorkOrders and returns a completed task holding null.
        /// </summary>
        protected override Task Finish()
        {
            ReportRoundWorkOrders();
            return Task.FromResult(default(RoundsReportWorkOrderViewModel));
        }

        /// <summary>
        /// Goes through SetNext so that the eform step can save its history before moving on.
        /// </summary>
        protected override void Next()
        {
            SetNext();
        }

        /// <summary>
        /// Clears dirty state on the shared data, the wizard and the navigation context, so
        /// cancelling does not raise unsaved-change handling.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null) SharedData.ClearIsDirty();
            ClearIsDirty();
            if (NavigationContext != null) NavigationContext.ClearIsDirty();
        }

        /// <summary>
        /// Returns false when SharedData is null or still busy.
        /// </summary>
        public override bool CanClose()
        {
            /// We should not Allow Cancel while save operation in progress
            return SharedData != null && !SharedData.IsBusy;
        }

        #region Data Retrieving

        /// <summary>
        /// The vessel header loads first. The work order and the batch size attribute then load
        /// together. Ranks load after the work order because they are written into the SharedData
        /// that GetWorkOrderDetails replaces. The eform id loads last because it depends on the
        /// eform flag in the loaded work order.
        /// </summary>
        async Task GetViewDetailsAsync()
        {
            AddIsBusy();
            try
            {
                await GetVesselHeaderDetail();
                // A default token carries no cancellation request.
                var cancellationToken = default(CancellationToken);
                await Task.WhenAll(
                    GetWorkOrderDetails(cancellationToken),
                    GetVesselSpecificAttributes(cancellationToken));
                await GetWorkOrderHistoryRanksByHistoryId(cancellationToken);
                if (SharedData.ReportEformMappedToJob)
                {
                    await GetLatestReportEFormId();
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The header view model is created once and reused on later refreshes. Only its vessel id
        /// is updated before each refresh.
        /// </summary>
        async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();

            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the work order only when both the work order id and the vessel id are non-blank.
        /// If the ids are blank or the call is cancelled, SharedData becomes an empty view model
        /// instead. SharedData is replaced in both outcomes unless an error other than cancellation
        /// is thrown.
        /// </summary>
        async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            RoundsReportWorkOrder workOrderDetail = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselPMSService.GetRoundsWODetailForReport(_vesselId, _workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workOrderDetail != null)
            {
                SharedData = new RoundsReportWorkOrderViewModel(workOrderDetail, NavigationContext);
            }
            else
            {
                SharedData = new RoundsReportWorkOrderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Ranks are assigned only when the result is non-empty. Otherwise SharedData keeps
        /// whatever ranks it was built with.
        /// </summary>
        async Task GetWorkOrderHistoryRanksByHistoryId(CancellationToken cancelToken)
        {
            List<WorkOrderRank> result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    result = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryRanksByHistoryId(_workOrderHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (result != null && result.Any() && SharedData != null)
            {
                SharedData.WorkOrderRanks = result;
            }
        }

        /// <summary>
        /// Asks for one vessel-specific attribute and reads it as the batch size. The vessel value
        /// wins over the global value through the null-coalescing operator. For example, a null
        /// vessel value and a global value of "10" give a batch size of 10. A failed parse writes 0
        /// into the field.
        /// </summary>
        async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<VesselAttributeSpecificValue> attributes = null;
            var vlkIds = new List<string> {
                EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ApplicableToUpdateRoundWorkOrder)
            };

            try
            {
                attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest
                {
                    VesselId = _vesselId,
                    VlkIds = vlkIds
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // If no attribute matches, the field keeps the value from any earlier refresh.
            if (attributes != null)
            {
                var updateRoundWorkOrderRWDBatchSizeAttribute = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.ApplicableToUpdateRoundWorkOrder));
                if (updateRoundWorkOrderRWDBatchSizeAttribute != null)
                {
                    int.TryParse(
                        updateRoundWorkOrderRWDBatchSizeAttribute.VesselSpecificValue ?? updateRoundWorkOrderRWDBatchSizeAttribute.GlobalValue,
                        out _updateRoundWorkOrderRWDBatchSize);
                }
            }
        }


        /// <summary>
        /// Works on a copy of the selected tasks. Each task is stamped with the wizard's work done
        /// date and prepares its save parameters. Ship work order ids that start with the temporary
        /// prefix are set to null, and then the task's entity list is rebuilt from the ship work
        /// order view models. Nothing is sent when there is no selected task.
        /// </summary>
        private async Task ReportRoundWorkOrders()
        {
            List<RoundsScheduleTaskViewModel> scheduleTask = new List<RoundsScheduleTaskViewModel>(SharedData.SelectedWorkOrdersToReport);
            if (scheduleTask != null && scheduleTask.Any())
            {
                scheduleTask.ForEach(x => {
                    x.WorkDoneDate = SharedData.WorkDoneDate;
                    x.SetParametersToSave();

                    if (x.ShipsWorkOrder != null && x.ShipsWorkOrder.Any())
                    {
                        x.ShipsWorkOrder.Where(y => !string.IsNullOrWhiteSpace(y.WorkOrderId) && y.WorkOrderId.StartsWith("TempSWOId_"))
                            .ToList()
                            .ForEach(z => z.WorkOrderId = null);

                        // The list is rebuilt after the ids are cleared, so it is built from the
                        // updated ship work order view models.
                        x.Entity.ShipsWorkOrder = x.ShipsWorkOrder.Select(swo => swo.Entity).ToList();
                    }
                });
            await ReportWorkDoneAsync(scheduleTask);
            }
        }

        /// <summary>
        /// Reports in batches only when the batch size is positive. Each batch sends
        /// SharedData.Entity with that batch's tasks and the parent history id of the last
        /// successful batch. The first batch sends null. Reporting counts as successful only when
        /// the number of tasks marked reported equals the number selected at the start.
        /// </summary>
        private async Task ReportWorkDoneAsync(List<RoundsScheduleTaskViewModel> scheduleTask)
        {
            bool isRoundJobReported = false;
            string parentWorkOrderHistoryId = null;

            try
            {
                if (scheduleTask != null && scheduleTask.Any())
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    // Replaces any earlier token. The loop checks it between batches, and the
                    // token is also passed to each service call.
                    var cancelToken = CreateCurrentCancelationToken();

                    EvraTo.DataServices.Shared.Contracts.UpdateResponse<RoundsReportWorkOrder> response = null;

                    if (_updateRoundWorkOrderRWDBatchSize > 0)
                    {
                        _showUpdateStatusColumn = true;
                        RaisePropertyChanged(() => ShowUpdateStatusColumn);

                        int counter = 1, fromIndex = 0, toIndex = 0, totalRoundJobsReported = 0;
                        _totalWorkOrdersToReport = scheduleTask.Count(y => y.IsSelected == true);
                        RaisePropertyChanged(() => TotalWorkOrdersToReport);

                        // Ceiling division over the highest task Index: with a highest Index of 23
                        // and a batch size of 10, (23 + 9) / 10 gives 3 batches. Batches holding
                        // no reported task may turn out empty.
                        int batches = (scheduleTask.Max(x => x.Index) + (_updateRoundWorkOrderRWDBatchSize - 1)) / _updateRoundWorkOrderRWDBatchSize;

                        // The component id comes from the first task in the list.
                        SharedData.ComponentId = scheduleTask.FirstOrDefault().ComponentId;

                        while (counter <= batches && !cancelToken.IsCancellationRequested)
                        {
                            fromIndex = toIndex + 1;
                            toIndex = _updateRoundWorkOrderRWDBatchSize * counter;

                            // Batches are chosen by each task's Index, not by its position in the
                            // list. With a batch size of 10, the second pass takes Index 11 to 20.
                            var roundJobsToBeReported = scheduleTask.Where(y => y.Index >= fromIndex && y.Index <= toIndex && y.IsSelected == true);

                            // A batch with no selected tasks makes no service call, so nothing in
                            // it is marked reported.
                            if (roundJobsToBeReported != null && roundJobsToBeReported.Any())
                            {
                                SharedData.ParentWorkOrderHistoryId = parentWorkOrderHistoryId;
                                SharedData.Entity.ScheduleTasks = roundJobsToBeReported.Select(x => x.Entity).ToList();

                                if (SharedData != null)
                                {
                                    response = await VMService.DataService.VesselPMSService.ReportRoundWorkOrder(SharedData.Entity, false, cancelToken);

                                }

                            }

                            // A failed batch leaves parentWorkOrderHistoryId unchanged. A success
                            // whose Result is null sets it to null for the following batch.
                            if (response != null && response.OperationSuccess)
                            {
                                parentWorkOrderHistoryId = response.Result != null ? response.Result.ParentWorkOrderHistoryId : null;
                                roundJobsToBeReported.ToList().ForEach(x => x.IsJobReported = true);
                            }

                            // The value is truncated to an integer. With 3 batches, it reads 33
                            // after the first batch, 66 after the second and 100 after the third.
                            ProgressBarValue = (int)((counter / (double)batches) * 100);

                            // Resetting the response stops a later empty batch from reusing this
                            // batch's result.
                            response = null;
                            counter++;
                        }

                        // The count is taken from SharedData.SelectedWorkOrdersToReport and
                        // compared with the count of selected tasks taken before the first batch.
                        totalRoundJobsReported = SharedData.SelectedWorkOrdersToReport.Count(y => y.IsJobReported == true);
                        isRoundJobReported = _totalWorkOrdersToReport == totalRoundJobsReported;
                    }
                }

            }
            catch (OperationCanceledException)
            {
                // On cancellation nothing further is saved and the wizard stays open.
                isRoundJobReported = false;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only on full success does the wizard alert, save the other steps against the last
            // parent history id, send true on the messenger with _parentId as token, clear dirty
            // state and close. Dirty flags are cleared before CloseAfterSave.
            if (isRoundJobReported)
            {
                VMService.DialogService.AlertOnUI(MessageType.Accept, $"Report work done successfully.");

                //Save Other Steps Details
                await SaveOtherStepDetails(parentWorkOrderHistoryId);

                //Send Message to update Workflow View
                Messenger.Default.Send<bool>(true, _parentId);

                if (SharedData != null) SharedData.ClearIsDirty();
                ClearIsDirty();
                if (NavigationContext != null) NavigationContext.ClearIsDirty();
                CloseAfterSave();
            }
        }

        //Saving Jobdetails step , hse and attachment steps
        private async Task SaveOtherStepDetails(string parentWorkOrderHistoryId)
        {
            AddIsBusy();
            try
            {
                if (_jobDetailsStep != null && _jobDetailsStep.IsDirty)
                {
                    await _jobDetailsStep.SaveVesselGuidelines();
                }

                if (_reviewHseStep != null)
                {
                    await _reviewHseStep.SaveStepDataAsync(parentWorkOrderHistoryId);
                }

                if (SharedData != null && SharedData.Attachments != null && SharedData.Attachments.Any())
                {
                    SharedData.Attachments.ToList().ForEach(y => {
                        y.VesId = _vesselId;
                        y.SourceId = parentWorkOrderHistoryId;
                    });
                    await SharedData.Attachments.UploadAttachments(_vesselId, parentWorkOrderHistoryId, DocumentCategory.PMSWorkOrderDocument, null);
                }

                if (_attachmentStep != null)
                {
                    await _attachmentStep.SaveRoundWorkOrderRanks(parentWorkOrderHistoryId);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Queries the service only when the parent eform id is non-empty. Otherwise, or on
        /// cancellation, LatestReportEFormId is set to null, and CreateItems then leaves out the
        /// eform step.
        /// </summary>
        async Task GetLatestReportEFormId()
        {
            AddIsBusy();

            var cancellationToken = default(CancellationToken);
            string latestVersionEtpId = null;

            try
            {
                if (!string.IsNullOrEmpty(SharedData.ParentReportEformEtpId))
                {
                    latestVersionEtpId = await VMService.DataService.EformVesselServiceCoreAPI.GetLatestReportEFormId(SharedData.ParentReportEformEtpId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if(SharedData != null)
            {
                SharedData.LatestReportEFormId = latestVersionEtpId;
            }
        }
        #endregion

        #region Next Step Method
        /// <summary>
        /// Compares the exact runtime type, so only the eform step itself saves its history before
        /// base.Next runs. Every other step advances directly.
        /// </summary>
        private async Task SetNext()
        {
            if (CurrentStep != null && CurrentStep.GetType() == typeof(RoundJobReportEformWizardStepViewModel))
            {
                RoundJobReportEformWizardStepViewModel currentStep = CurrentStep as RoundJobReportEformWizardStepViewModel;

                // In view mode the eform step advances without saving.
                if (currentStep != null && !IsInViewMode)
                {
                     await currentStep.SaveReportEformHistory();
                }
                base.Next();
            }
            else
            {
                base.Next();
            }
        }
        #endregion

        /// <summary>
        /// Cleans up the vessel header and work order view models and clears the fields before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            base.Cleanup();
        }
    }
}
