/*
 * Backs the details tab for completing a fluid analysis work order. Refresh stores the report,
 * then starts a load that fetches oil conditions and landing form details in parallel under one
 * cancellation token, plus already triggered jobs in edit mode. It then builds the office job
 * description and sets up the attachment list. Picking an oil condition writes its id back to the
 * report and fetches the jobs that condition triggers, replacing JobsToTrigger. Validate needs an
 * analysis report attachment, and SetSave copies jobs with a due date into the report entity.
 * ClearAllIsDirty and Cleanup reset or release the child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;
using JobsToTriggerViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.JobsToTriggerViewModel;
using LandingFormDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LandingFormDetailViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CompleteWorkOrder
{
    /// <summary>
    /// Tab view model whose refresh parameter is the fluid analysis report being completed; the
    /// same report instance is edited in place by the condition selection and by SetSave.
    /// </summary>
    public class CompleteFluidAnalysisWorkOrderDetailTabViewModel : TabItemViewModel<FluidAnalysisReportWorkOrderViewModel>
    {
        #region Fields
            /// <summary>
            /// Callback supplied by the owner; it is subscribed to attachment collection changes
            /// and dropped in Cleanup.
            /// </summary>
            private Action _raiseExternalChange;
            /// <summary>
            /// These ids come from the navigation parameters and stay null when none were given,
            /// which makes the service calls that check them skip their requests.
            /// </summary>
            private string _vesselId;
            private string _workOrderId;
            private string _scheduleTaskId;
            private string _workOrderHistoryId;
            /// <summary>
            /// Decides whether GetTabData also loads previously triggered work orders.
            /// </summary>
            private bool _isInEditMode;
            private FluidAnalysisReportWorkOrderViewModel _reportWorkDoneDetail;
            /// <summary>
            /// Only GetTabData writes this, so its property has no setter and change notification
            /// is raised by hand.
            /// </summary>
            private string _officeJobDescription;

            private List<CBMTaskCondition> _oilConditions;
            /// <summary>
            /// GetOilConditions writes this field directly, so the preselection of a loaded
            /// condition does not run OnSelectedOilConditionChanged.
            /// </summary>
            private CBMTaskCondition _selectedOilCondition;

            private LandingFormDetailViewModel _landingFormDetails;
            private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobsToTrigger;
            private DocumentDetailCollectionViewModel _attachments;
        #endregion

        #region Public Properties

        #region WorkOrder
            public FluidAnalysisReportWorkOrderViewModel ReportWorkDoneDetail
            {
                get { return _reportWorkDoneDetail; }
                set
                { Set(() => ReportWorkDoneDetail, ref _reportWorkDoneDetail, value); }
            }
        #endregion

        #region Office Details
            /// <summary>
            /// Read only; it stays null until the first GetTabData run reaches its work order
            /// section.
            /// </summary>
            public string OfficeJobDescription
            {
                get { return _officeJobDescription; }
            }
        #endregion

        #region Condition Details
            public List<CBMTaskCondition> OilConditions
            {
                get { return _oilConditions; }
                set { Set(() => OilConditions, ref _oilConditions, value); }
            }

            public CBMTaskCondition SelectedOilCondition
            {
                get { return _selectedOilCondition; }
                set
                {
                    // Set returns true only when the value actually changes, so choosing the same
                    // condition again does not fetch jobs a second time.
                    if (Set(() => SelectedOilCondition, ref _selectedOilCondition, value))
                    {
                        OnSelectedOilConditionChanged();
                    }
                }
            }
        #endregion

        #region Landing Form Details
            public LandingFormDetailViewModel LandingFormDetails
            {
                get { return _landingFormDetails; }
                set { Set(() => LandingFormDetails, ref _landingFormDetails, value); }
            }
        #endregion

        #region Jobs To Trigger Details
            public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsToTrigger
            {
                get { return _jobsToTrigger; }
                set { Set(() => JobsToTrigger, ref _jobsToTrigger, value); }
            }
        #endregion

        #region Attachemnts
            public DocumentDetailCollectionViewModel Attachments
            {
                get { return _attachments; }
                set { Set(() => this.Attachments, ref _attachments, value); }
            }
        #endregion

        #region IsEdit

            public bool IsInEditMode
            {
                get { return _isInEditMode; }
                set { Set(() => IsInEditMode, ref _isInEditMode, value); }
            }
        #endregion
        #endregion 

        #region Constructors
            /// <summary>
            /// Copies the navigation parameters into fields; with null parameters the ids stay null
            /// and edit mode stays false.
            /// </summary>
            public CompleteFluidAnalysisWorkOrderDetailTabViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters, Action raiseExternalChange)
                : base(navigationContext, "DETAILS", isApplyRefreshCommandFromOutsideOnly: true)
            {
                if (parameters != null)
                {
                    _vesselId = parameters.VesselId;
                    _workOrderId = parameters.WorkOrderId;
                    _scheduleTaskId = parameters.ScheduleTaskId;
                    _workOrderHistoryId = parameters.WorkOrderHistoryId;
                    // Set through the property so bindings see the initial edit state.
                    IsInEditMode = parameters.IsInEditMode;
                }

                _raiseExternalChange = raiseExternalChange;

                // The rule returns an empty message once a condition is chosen and the blank
                // message while none is.
                AddPropertyValidation(() => SelectedOilCondition, () =>
                  SelectedOilCondition == null ? "Oil condition cannot be blank." : string.Empty);
            }

            /// <summary>
            /// Parameterless constructor built on the design navigation context; no ids or callback
            /// are set.
            /// </summary>
            public CompleteFluidAnalysisWorkOrderDetailTabViewModel()
                : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS")
            {
                if (IsInDesignMode)
                {
                }
            }
        #endregion

        #region Get
            /// <summary>
            /// GetTabData is started but not awaited, so Refresh returns before the loads finish
            /// and the data arrives later through property notifications.
            /// </summary>
            public override void Refresh(FluidAnalysisReportWorkOrderViewModel parameter)
            {
                ReportWorkDoneDetail = parameter;
                var t = GetTabData();
            }
        #endregion

        #region Validate
            /// <summary>
            /// Both checks always run: the attachment alert may show first, and base.Validate on
            /// the left of the final &amp;&amp; is evaluated regardless. With attachments present
            /// but none in the analysis report category, the alert shows and the result is false; a
            /// null attachment list skips the check.
            /// </summary>
            public override bool Validate()
            {
                var isValid = true;

                if (Attachments != null &&
                    !Attachments.Any(x => x.DctId == EnumsHelper.GetKeyValue(DocumentCategoryType.AnalysisReport)))
                {
                    VMService.DialogService.Alert("Please attach analysis report.");
                    isValid = false;
                }

                return base.Validate() && isValid;
            }
        #endregion

        #region GetTabData

            /// <summary>
            /// The report section runs only when a report is set, but the attachment section runs
            /// every time, even without a report.
            /// </summary>
            private async Task GetTabData()
            {
                #region WorkOrder
                if (ReportWorkDoneDetail != null)
                {
                    AddIsBusy();
                    // Replaces the current cancellation token with a fresh one shared by every
                    // load started below.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    try
                    {
                        if (_isInEditMode)
                        {
                            // In edit mode, triggered jobs are fetched alongside conditions and
                            // landing form details; otherwise JobsToTrigger is left as it was.
                            await Task.WhenAll(GetOilConditions(cancelToken),
                            GetLandingFormDetails(cancelToken),
                            GetTriggeredWorkOrderDetail(cancelToken));
                        }
                        else
                        {
                            await Task.WhenAll(GetOilConditions(cancelToken),
                              GetLandingFormDetails(cancelToken));
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // With guideline text "Check level" and description "Take sample", the result
                    // is the two joined by a line break; a null part adds nothing.
                    _officeJobDescription = ReportWorkDoneDetail.JobGuidelineText + Environment.NewLine + ReportWorkDoneDetail.JobDescription;
                    RaisePropertyChanged(() => OfficeJobDescription);
                }
                #endregion

                #region Attachments

                // The attachment list is created once per tab and reused on later refreshes, so
                // the change callback is subscribed only once.
                if (Attachments == null)
                {
                    Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                    Attachments.OnDocumentCollectionChanged += _raiseExternalChange;
                }

                // Parameters are refilled on every refresh, tying the attachments to the current
                // vessel and work order history and to the CBM report category.
                if (Attachments != null && Attachments.Parameters != null)
                {
                    Attachments.Parameters.VesselId = _vesselId;
                    Attachments.Parameters.SourceId = _workOrderHistoryId;
                    Attachments.Parameters.DocumentSubModule = SubModule.PlannedMaintenance;
                    Attachments.Parameters.Category = DocumentCategory.CbmReports;
                    Attachments.Parameters.EtxId = "GLAS00000086";
                }

                // Reloads the attachment list with the parameters just set.
                Attachments.Refresh();

                #endregion
            }
        #endregion

        #region Manual GetData
            /// <summary>
            /// When CbtId is blank, OilConditions keeps its earlier value, which may be null.
            /// </summary>
            private async Task GetOilConditions(CancellationToken cancelToken)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(ReportWorkDoneDetail.CbtId))
                    {
                        OilConditions = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(ReportWorkDoneDetail.CbtId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // Preselects the condition whose TcmId matches the report's stored value; if
                // nothing matches, FirstOrDefault gives null and the selection is cleared.
                if (OilConditions != null && !string.IsNullOrWhiteSpace(ReportWorkDoneDetail.OilCondition))
                {
                    _selectedOilCondition = OilConditions.FirstOrDefault(x => x.TcmId == ReportWorkDoneDetail.OilCondition);
                    RaisePropertyChanged(() => SelectedOilCondition);
                }
            }

            /// <summary>
            /// The request is built in every case but sent only when a work order history id is
            /// present.
            /// </summary>
            private async Task GetLandingFormDetails(CancellationToken cancelToken)
            {
                LandingFormDetail details = null;

                var request = new FluidAnalysisLandedItemsDetailRequest()
                {
                    VesId = _vesselId,
                    PwhId = _workOrderHistoryId
                };

                try
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        details = await VMService.DataService.SSMarineWorkBasketAPI.GetFluidAnalysisLandedItemDetail(request, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // LandingFormDetails is replaced only when data arrived; otherwise the earlier
                // view model stays.
                if (details != null)
                {
                    LandingFormDetails = new LandingFormDetailViewModel(details, NavigationContext);
                }
            }

            /// <summary>
            /// Loads jobs already triggered for this work order history, and needs both the history
            /// id and PwoId from the report.
            /// </summary>
            private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
            {

                List<JobsToTrigger> jobsData = null;

                try
                {
                    if (ReportWorkDoneDetail != null && !string.IsNullOrWhiteSpace(ReportWorkDoneDetail.WorkOrderHistoryId) && !string.IsNullOrWhiteSpace(ReportWorkDoneDetail.PwoId))
                    {
                        jobsData = await VMService.DataService.SSMarineWorkBasketAPI.GetTriggeredWorkOrders(ReportWorkDoneDetail.WorkOrderHistoryId, ReportWorkDoneDetail.PwoId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // JobsToTrigger is always replaced; with no data, or after a cancellation, it
                // becomes an empty collection instead of null.
                if (jobsData != null && jobsData.Any())
                {
                    JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>
                        (NavigationContext, jobsData.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
                }
                else
                {
                    JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
                }
            }

            /// <summary>
            /// Fetches the jobs the chosen oil condition triggers for the schedule task, with its
            /// own busy marker and a fresh cancellation token.
            /// </summary>
            private async Task GetConditionJobsToTrigger()
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                List<JobsToTrigger> jobs = null;

                try
                {
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId) && SelectedOilCondition != null && !string.IsNullOrWhiteSpace(SelectedOilCondition.TcmId))
                    {
                        jobs = await VMService.DataService.SSMarineWorkBasketAPI.GetScheduleTasksToTrigger(_scheduleTaskId, SelectedOilCondition.TcmId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The result replaces whatever JobsToTrigger held, including jobs loaded by
                // GetTriggeredWorkOrderDetail; an empty collection stands in when nothing came
                // back.
                if (jobs != null && jobs.Any())
                {
                    JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>
                        (NavigationContext, jobs.Select(x => new JobsToTriggerViewModel(x, NavigationContext)));
                }
                else
                {
                    JobsToTrigger = new SpecialisedObservableCollection<JobsToTriggerViewModel>(NavigationContext);
                }
            }
        #endregion

        #region On Property Changed
            /// <summary>
            /// Keeps the report's OilCondition in step with the selection. Clearing the selection
            /// writes null there and leaves JobsToTrigger unchanged.
            /// </summary>
            private void OnSelectedOilConditionChanged()
            {
                if (ReportWorkDoneDetail != null)
                {
                    ReportWorkDoneDetail.OilCondition = SelectedOilCondition != null ? SelectedOilCondition.TcmId : null;
                }

                if (SelectedOilCondition != null)
                {
                    // Started without awaiting, so the setter returns at once and JobsToTrigger
                    // updates when the request completes.
                    var t = GetConditionJobsToTrigger();
                }
            }
        #endregion

        #region Save
            /// <summary>
            /// Call before saving. Only jobs with a due date are copied: of three jobs where one
            /// has TriggerDueDate set, TriggeredJobs gets a list of one. With no jobs or no entity,
            /// TriggeredJobs is left untouched.
            /// </summary>
            public void SetSave()
            {
                if (JobsToTrigger != null && JobsToTrigger.Any() && ReportWorkDoneDetail != null && ReportWorkDoneDetail.Entity != null)
                {
                    ReportWorkDoneDetail.Entity.TriggeredJobs = JobsToTrigger.Where(job => job.TriggerDueDate.HasValue).Select(x => x.Entity).ToList();
                }
            }
        #endregion

        #region Cleanup

            /// <summary>
            /// Declared with new, so it hides rather than overrides the base method, and a call
            /// through a base type reference runs the base version. Each child and collection has
            /// its dirty flag cleared before the tab's own flags.
            /// </summary>
            public new void ClearAllIsDirty()
            {
                if (_reportWorkDoneDetail != null)
                {
                    _reportWorkDoneDetail.ClearIsDirty();
                }

                if (_jobsToTrigger != null)
                {
                    _jobsToTrigger.ToList().ForEach(x => x.ClearIsDirty());
                    _jobsToTrigger.ClearIsDirty();
                }

                if (_landingFormDetails != null)
                {
                    _landingFormDetails.ClearIsDirty();
                    // The landing form reference is dropped after clearing, so LandingFormDetails
                    // reads null until the next load.
                    _landingFormDetails = null;
                }

                if (_attachments != null)
                {
                    _attachments.ToList().ForEach(x => x.ClearIsDirty());
                    _attachments.ClearIsDirty();
                }

                base.ClearIsDirty();
            }

            /// <summary>
            /// Cleans up and releases each child view model, empties the condition list and drops
            /// the external callback before the base cleanup runs last.
            /// </summary>
            public override void Cleanup()
            {
                if (_reportWorkDoneDetail != null)
                {
                    _reportWorkDoneDetail.Cleanup();
                    _reportWorkDoneDetail = null;
                }

                if (_oilConditions != null)
                {
                    _oilConditions.Clear();
                    _oilConditions = null;

                }

                if (_selectedOilCondition != null)
                {
                    _selectedOilCondition = null;
                }

                if (_jobsToTrigger != null)
                {
                    _jobsToTrigger.Cleanup();
                    _jobsToTrigger = null;
                }

                if (_landingFormDetails != null)
                {
                    _landingFormDetails.Cleanup();
                    _landingFormDetails = null;
                }

                if (_attachments != null)
                {
                    _attachments.Cleanup();
                    _attachments = null;
                }

                _raiseExternalChange = null;

                base.Cleanup();
            }
        #endregion Cleanup
    }
}
