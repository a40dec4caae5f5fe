/*
 * Drives a multi-step wizard that reports a planned-maintenance work order as done, or edits an
 * earlier report, with every step sharing one ReportWorkOrderViewModel held in SharedData.
 * RefreshAsync reads the navigation parameters, loads the vessel configuration flags, builds
 * SharedData from the work order or history record, then loads work planning data, component,
 * vessel, user, related-job and menu details before CreateItems picks the steps from that data.
 * Next validates some steps (job description, report form, report eform) before advancing, and
 * Finish may ask for confirmation before calling SharedData.Save. The SaveExecuted event then runs
 * the follow-on saves (work planning completion, change-management update, attachments, report
 * forms, risk assessments, e-permits), broadcasts refresh messages, closes the wizard and may open
 * the ODS maintenance log. The order matters: configuration flags and SharedData must exist before
 * the parallel loads and step creation read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// Wizard for reporting work done; the generic argument is the type of SharedData that is
    /// passed to and edited by every step.
    /// </summary>
    public class ReportWorkDoneWizardViewModel : WizardViewModel<ReportWorkOrderViewModel>
    {
        #region private variables

        /// <summary>
        /// Set by CheckWorkOrderHistoryMappedAgainstODS; when true, GetConfirmMessage does not
        /// offer the ODS event prompt for a deactivated or cancelled order that already has a
        /// history record.
        /// </summary>
        bool _isWorkOrderHistoryMappedAgainstODS;
        /// <summary>
        /// Set in Confirm when the user answers yes to the ODS prompt; after saving,
        /// SaveAttachmentsAndReportForms builds _OdsNavigationParameter and sends the navigation
        /// message once the wizard has closed.
        /// </summary>
        bool _isNavigateToEnvironmentalManagementNavigationBrowsePage;
        /// <summary>
        /// Set when GetConfirmMessage returns one of the ODS prompts, so Confirm knows a "No"
        /// answer must still report the work instead of cancelling.
        /// </summary>
        bool _isAddOdsEventMessageShown;

        /// <summary>
        /// Vessel menu item from the "VesselDetail" parameter; its Identifier is used as the vessel
        /// id by most of the loads below.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// Ids read from the navigation dictionary in RefreshAsync; a key that is missing leaves
        /// the field null (or false for the edit flag).
        /// </summary>
        private string _workOrderId;
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs;
        private bool _isEditReportWorkDone;
        /// <summary>
        /// Work order history id; in edit mode it is looked up by GetWorkOrderHistoryId when the
        /// caller did not pass one.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// A non-empty schedule task id selects the scheduled-job service calls over the unplanned
        /// ones, and it is required before the related jobs step is added.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// Component hierarchy ordered by descending Index, or null when the service returns
        /// nothing; handed to every step.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private ComponentSearchResponseViewModel _componentDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _parentId;
        /// <summary>
        /// Filled only when the user chose to create an ODS event, then sent with the
        /// "NavigateToBrowsePageStartView" message.
        /// </summary>
        Dictionary<string, object> _OdsNavigationParameter;
        /// <summary>
        /// These three flags come from the vessel configuration in GetVesselConfigurationDetails
        /// and stay false when no configuration is returned.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private bool _isEnableHseAndSafetyPrecForSWO;
        /// <summary>
        /// Work planning id found for this work order; reset to null at the start of every
        /// GetWorkPlanningWorkOrderDetails call so an id from an earlier refresh is not reused.
        /// </summary>
        private string _workPlanningId;
        private WorkPlanningHeaderDetailResponse _workPlanningHeaderDetails;
        private int _maxRiskFactor;
        private string _maxRiskFactorDescription;
        private string _maxRiskFactorRatId;
        /// <summary>
        /// Reference to the first step, kept so Cleanup can release it.
        /// </summary>
        private JobDetailsWizardStepViewModel _jobDetailsWizardStep;
        private bool _hasWorkPlanningAccess;
        #endregion

        #region Constructor

        /// <summary>
        /// Title, header text and icon are passed to the WizardViewModel base; the steps are
        /// created later by RefreshAsync, not here.
        /// </summary>
        public ReportWorkDoneWizardViewModel() : base("Complete Work Order", "Complete Work Order", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Refresh data for the wizard
        /// </summary>
        /// <param name="parameter">The navigation parameter for retrieving data</param>
        /// <returns>Task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Dirty state of the wizard and of its navigation context is cleared before reloading,
            // so the fresh data starts out unmodified.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // A parameter that is not a dictionary skips all the reads below, so the ids keep
            // whatever values an earlier refresh left in them.
            var reportWorkDoneParameter = parameter as Dictionary<string, object>;

            if (reportWorkDoneParameter != null)
            {
                _workOrderId = reportWorkDoneParameter.ContainsKey("WorkOrderId")
                                    ? reportWorkDoneParameter["WorkOrderId"] as string
                                    : null;

                // Convert.ToBoolean accepts a bool or a "True"/"False" string and turns a null
                // value into false, so a missing or null flag means a new report rather than an
                // edit.
                _isEditReportWorkDone = reportWorkDoneParameter.ContainsKey("EditReportWorkDone")
                                            ? Convert.ToBoolean(reportWorkDoneParameter["EditReportWorkDone"])
                                            : false;

                _selectedVessel = reportWorkDoneParameter.ContainsKey("VesselDetail")
                                      ? reportWorkDoneParameter["VesselDetail"] as UserMenuItem
                                      : null;

                _workOrderHistoryId = reportWorkDoneParameter.ContainsKey("WorkOrderHistoryId")
                                          ? reportWorkDoneParameter["WorkOrderHistoryId"] as string
                                          : null;

                _scheduleTaskId = reportWorkDoneParameter.ContainsKey("ScheduleTaskId")
                                      ? reportWorkDoneParameter["ScheduleTaskId"] as string
                                      : null;

                _parentId = reportWorkDoneParameter.ContainsKey("ParentId")
                                      ? reportWorkDoneParameter["ParentId"] as String
                                      : null;
            }

            // Editing needs the history id to load the existing report; when only the work order
            // id was passed, it is fetched from the vessel and work order ids.
            if (_isEditReportWorkDone && string.IsNullOrWhiteSpace(_workOrderHistoryId))
            {
                await GetWorkOrderHistoryId();
            }

            // Configuration is loaded first because _hasWorkPlanningAccess,
            // _pmsWorkOrdersCanUseRiskAssessment and _isEnableHseAndSafetyPrecForSWO decide which
            // loads run below and which steps CreateItems adds.
            await GetVesselConfigurationDetails();

            // GetWorkOrderDetails assigns a new SharedData once its service call finishes or is
            // cancelled, holding either the loaded work order or an empty model.
            await GetWorkOrderDetails();

            if (SharedData != null)
            {
                // Get Data to generate all the steps
                AddIsBusy();

                // The previous cancellation token is released and a new one created, so every load
                // in this block shares one token.
                ReleaseCurrentCancelationToken();

                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // Sequential on purpose: GetWorkPlanningHeaderDetail needs the _workPlanningId
                    // set by GetWorkPlanningWorkOrderDetails.
                    if (_hasWorkPlanningAccess)
                    {
                        await GetWorkPlanningWorkOrderDetails(cancelToken);

                        await GetWorkPlanningHeaderDetail(cancelToken);
                    }

                    // These three run concurrently and all read SharedData; GetHeaderDetails fans
                    // out to six more concurrent loads.
                    await Task.WhenAll(GetHeaderDetails(cancelToken), CheckForExistingPlannedMaintenanceReports(cancelToken), CheckWorkOrderHistoryMappedAgainstODS(cancelToken));

                    // The latest eform id is needed only when a report eform is mapped;
                    // CreateItems checks LatestReportEFormId to decide whether a new report gets
                    // the eform step.
                    if (SharedData.ReportEformMappedToJob)
                    {
                        await GetLatestReportEFormId();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Cancellation is swallowed and the busy count released in finally, so the
                    // steps below are still built from whatever data did load.
                    RemoveIsBusy();
                }
            }

            // Steps are rebuilt on every refresh; CreateItems returns an empty list when
            // SharedData is null.
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));

            RaisePropertyChanged(() => Steps);

            // The first step becomes current and is marked selected so the wizard opens on it.
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
        }

        /// <summary>
        /// Create the wizard steps
        /// </summary>
        /// <param name="navigationContext">The navigation context</param>
        /// <returns>IEnumerable containing the steps</returns>
        protected override IEnumerable<WizardStepViewModel<ReportWorkOrderViewModel>> CreateItems(INavigationContext navigationContext)
        {
            // Decides between the CBM readings step and the parts-used step, and also leaves out
            // the report form and related jobs steps for condition monitoring jobs.
            var isCbmJob = false;

            var items = new List<WizardStepViewModel<ReportWorkOrderViewModel>>();

            if (SharedData != null)
            {
                // The job is a CBM task when its JobTypeId equals the key of
                // JobType.ConditionMonitoringTask; the result is also stored on
                // SharedData.IsCbmTask for the steps to read.
                isCbmJob = SharedData.JobTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JobType.ConditionMonitoringTask);
                SharedData.IsCbmTask = isCbmJob;

                // The job details step is always first; it receives the configuration flags and
                // the work planning id so it can adapt its own content.
                _jobDetailsWizardStep = new JobDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel, _isEditReportWorkDone, _workPlanningId, _hasWorkPlanningAccess, _pmsWorkOrdersCanUseRiskAssessment, _isEnableHseAndSafetyPrecForSWO) { 
                    ComponentHierarchy = _componentAreaHierarchyList, 
                    ComponentDetail = _componentDetails, 
                    VesselHeaderDetail = _vesselHeaderDetail 
                };

                items.Add(_jobDetailsWizardStep);


                // Assessment step choice: with no work planning access and no work planning id,
                // use the rules below; otherwise always add a risk assessment step created with
                // true. For example, access false, id null, risk assessment disabled and HSE
                // required gives the HSE assessment step.
                if (!_hasWorkPlanningAccess && string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    // && binds tighter than ||, so the risk assessment step (created with false)
                    // is added when risk assessment is enabled and HSE is required, or when HSE
                    // and safety precautions are enabled for an unplanned job (empty PstId).
                    if ((_pmsWorkOrdersCanUseRiskAssessment && SharedData.HSEAssessmentRequired == true || _isEnableHseAndSafetyPrecForSWO && string.IsNullOrWhiteSpace(SharedData.PstId)))
                    {
                        items.Add(new RiskAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel, false) { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
                    }
                    else if (SharedData.HSEAssessmentRequired == true && _pmsWorkOrdersCanUseRiskAssessment == false)
                    {
                        items.Add(new HseAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel) { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
                    }
                }
                else
                {
                    items.Add(new RiskAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _selectedVessel, true) { ComponentHierarchy = _componentAreaHierarchyList, ComponentDetail = _componentDetails, VesselHeaderDetail = _vesselHeaderDetail });
                }

                // Work done time is captured only for a new report of a job that is part of work
                // planning; edits and jobs outside work planning leave CaptureWorkDoneTime false.
                items.Add(new JobDescriptionWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData,
                    _selectedVessel, _isEditReportWorkDone)
                {
                    ComponentHierarchy = _componentAreaHierarchyList,
                    ComponentDetail = _componentDetails,
                    VesselHeaderDetail = _vesselHeaderDetail,
                    WorkPlanningHeaderDetail = _workPlanningHeaderDetails,
                    CaptureWorkDoneTime = !_isEditReportWorkDone && !string.IsNullOrWhiteSpace(_workPlanningId)
                });

                // CBM jobs record readings in place of the parts used.
                if (isCbmJob)
                {
                    items.Add(new CBMReadingWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData,_isEditReportWorkDone)
                    {
                        ComponentHierarchy = _componentAreaHierarchyList,
                        ComponentDetail = _componentDetails,
                        SelectedVessel = _selectedVessel,
                        VesselHeaderDetail = _vesselHeaderDetail
                    });
                }
                else
                {
                    items.Add(new PartUsedWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData,
                        _selectedVessel, _isEditReportWorkDone)
                    {
                        ComponentHierarchy = _componentAreaHierarchyList,
                        ComponentDetail = _componentDetails,
                        VesselHeaderDetail = _vesselHeaderDetail
                    });
                }

                // A new report needs the eform flag plus a latest eform id from
                // GetLatestReportEFormId, while an edit needs an existing eform history id
                // (EfhId). For example, an edit with EfhId set gets the step even when
                // PJBEFomRequired is false.
                var isReportEformRequired = (!_isEditReportWorkDone &&
                                             SharedData.PJBEFomRequired &&
                                             !string.IsNullOrWhiteSpace(SharedData.LatestReportEFormId)) ||
                                            (_isEditReportWorkDone && !string.IsNullOrWhiteSpace(SharedData.EfhId));

                // Only one of either EFOMS or Report forms should come up not both
                if (isReportEformRequired)
                {
                    items.Add(new ReportEformWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, _isEditReportWorkDone)
                    {
                        VesselHeaderDetail = _vesselHeaderDetail,
                        ComponentHierarchy = _componentAreaHierarchyList,
                        ComponentDetail = _componentDetails
                    });
                }

                if (!isCbmJob)
                {
                    // The report form step is left out whenever the eform step was added, and a
                    // null ReportFormRequired counts as false.
                    var isReportFormRequired = !isReportEformRequired && SharedData.ReportFormRequired.HasValue && (bool)SharedData.ReportFormRequired;

                    if (isReportFormRequired)
                    {
                        var pwhId = SharedData != null ? SharedData.PwhId : null;
                        var pjlId = SharedData != null ? SharedData.PjlId : null;

                        // Unlike the other steps, this one receives only the VesselDetail part of
                        // the vessel header view model, along with the history and job layout ids
                        // used to load the form.
                        items.Add(new ReportFormWizardStepViewModel(NavigationContext,
                            RaiseCommandChanges, SharedData, _selectedVessel, pwhId, pjlId,
                            FormParentTable.PlannedMaintenanceSystemVesselWorkOrderReport, FormGroupTable.FormTypeRWD)
                        {
                            ComponentHierarchy = _componentAreaHierarchyList,
                            ComponentDetail = _componentDetails,
                            VesselHeaderDetail = _vesselHeaderDetail.VesselDetail
                        });
                    }

                    // The related jobs step needs a schedule task id and at least one related job
                    // from GetRelatedJobs or the edited history; the empty collection that
                    // GetRelatedJobs can set makes Any() false.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId) && _relatedJobs != null && _relatedJobs.Any())
                    {
                        items.Add(new RelatedJobsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData,
                            _selectedVessel, _relatedJobs.ToList(), _isEditReportWorkDone,_pmsWorkOrdersCanUseRiskAssessment,_hasWorkPlanningAccess)
                        {
                            ComponentHierarchy = _componentAreaHierarchyList,
                            ComponentDetail = _componentDetails,
                            VesselHeaderDetail = _vesselHeaderDetail
                        });
                    }
                }

                // The review step is always last.
                items.Add(new ReviewWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData,
                    _selectedVessel, _pmsWorkOrdersCanUseRiskAssessment)
                {
                    ComponentHierarchy = _componentAreaHierarchyList,
                    ComponentDetail = _componentDetails,
                    VesselHeaderDetail = _vesselHeaderDetail
                });
            }

            // Empty when SharedData is null, which leaves the wizard with no steps.
            return items;
        }

        /// <summary>
        /// Complete the wizard
        /// </summary>
        /// <returns>Task</returns>
        protected override async Task Finish()
        {
            // The component's active state at the time of reporting is copied onto SharedData
            // before any save.
            if (SharedData != null && _componentDetails != null)
            {
                SharedData.IsComponentActiveWhileRWD = _componentDetails.IsActive;
            }

            // A non-null message means the user must confirm first and the Confirm callback does
            // the save; with no message the work is reported straight away.
            var confirmationMessage = GetConfirmMessage();

            if (!string.IsNullOrWhiteSpace(confirmationMessage))
            {
                VMService.DialogService.Confirm(confirmationMessage, Confirm);
            }
            else
            {
                await ReportWorkDone();
            }
        }

        /// <summary>
        /// Move to the next step in the wizard
        /// </summary>
        protected override void Next()
        {
            // The task from SetNext is not awaited, so Next returns while validation, dialogs or
            // the eform save of the current step are still running.
            var t = SetNext();
        }

        /// <summary>
        /// Clears the dirty state on SharedData, the wizard and the navigation context, so no
        /// unsaved-change state remains when the user cancels.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// The wizard may close only once SharedData exists and is not busy saving or loading.
        /// </summary>
        public override bool CanClose()
        {
            return SharedData != null && !SharedData.IsBusy;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Stores the current user in _userDetail; CompleteWorkPlanningJob later reads its UserId
        /// and primary RoleId.
        /// </summary>
        private async Task GetLoggedInUserDetails(CancellationToken token)
        {
            try
            {
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Uses its own new cancellation token; _selectedVessel must be set because its Identifier
        /// is read without a null check, and the lookup runs only when both the vessel and work
        /// order ids are present.
        /// </summary>
        private async Task GetWorkOrderHistoryId()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedVessel.Identifier) && !string.IsNullOrWhiteSpace(_workOrderId))
                {
                    _workOrderHistoryId = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryId(_selectedVessel.Identifier, _workOrderId, cancelToken);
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
        /// Returns the confirmation text Finish shows, or null for no prompt. The first case is a
        /// completed scheduled job with no history yet on a component holding ODS. The second is a
        /// deactivated or cancelled scheduled job with history that is not yet mapped to ODS. The
        /// third is a mapped JSA whose permits lack validity dates.
        /// </summary>
        private string GetConfirmMessage()
        {
            if (!string.IsNullOrWhiteSpace(SharedData.StatusId)
                && SharedData.StatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.Completed))
                && !string.IsNullOrWhiteSpace(SharedData.PstId)
                && string.IsNullOrWhiteSpace(SharedData.PwhId)
                && _componentDetails != null 
                && _componentDetails.IsContainingODS
                )
            {
                // Only the two ODS prompts set this flag, so for the JSA prompt a "No" answer
                // cancels the report instead of saving it.
                _isAddOdsEventMessageShown = true;

                return "After reporting this Work Order do you want to create an ODS Maintenance event. Click \"No\" to only report this Work Order.";
            }
            else if (!string.IsNullOrWhiteSpace(SharedData.StatusId)
                && (SharedData.StatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.Deactivate))
                || SharedData.StatusId.Equals(EnumsHelper.GetKeyValue(JobStatus.Cancelled)))
                && (!string.IsNullOrWhiteSpace(SharedData.PstId)
                    && !string.IsNullOrWhiteSpace(SharedData.PwhId)
                    && _isWorkOrderHistoryMappedAgainstODS == false
                    && _componentDetails != null && _componentDetails.IsContainingODS))
            {
                _isAddOdsEventMessageShown = true;

                return "After reporting this Work Order do you want to create an ODS Maintenance event. Click \"No\" to only report this Work Order.";
            }
            else if (SharedData != null && SharedData.MappedJsa != null && SharedData.MappedJsa.Details != null
                     && !SharedData.MappedJsa.Details.HasValidPermits)
            {
                return "Permits added in the mapped JSA don't have Validity From and Validity To Date and Time" +
                       "\n\nDo you want to continue?";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Advances only on an explicit yes; a false or null answer from the dialog leaves the
        /// wizard on the current step.
        /// </summary>
        private void GoToNextStep(bool? confirm)
        {
            if (confirm.HasValue && confirm.Value)
            {
                base.Next();
            }
        }

        /// <summary>
        /// Six concurrent loads; each catches its own cancellation, so WhenAll completes even when
        /// the token is cancelled.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken cancelToken)
        {
            await Task.WhenAll(GetComponentHierarchy(cancelToken), GetRelatedJobs(cancelToken),
                GetComponentDetails(cancelToken), GetVesselHeaderDetail(cancelToken), GetLoggedInUserDetails(cancelToken), CheckEPermitMenuAccess(cancelToken));
        }

        /// <summary>
        /// Looks up the work planning record for this work order and copies its PpwId to both
        /// _workPlanningId and SharedData.WorkPlanningId.
        /// </summary>
        private async Task GetWorkPlanningWorkOrderDetails(CancellationToken cancelToken)
        {
            _workPlanningId = null;

            WorkPlanningDetailForWorkOrderResponse response = null;

            AddIsBusy();

            var request = new WorkPlanningDetailForWorkOrderRequest()
            {
                VesselId = _selectedVessel?.Identifier,
                WorkOrderHistoryId = _workOrderHistoryId,
                WorkOrderId = _workOrderId
            };

            try
            {
                // The service is called only with a vessel id, a work order id and work planning
                // access; otherwise response stays null and _workPlanningId stays null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.WorkOrderId) && _hasWorkPlanningAccess)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForWorkOrder(request, cancelToken);
                }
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
                _workPlanningId = response.PpwId;

                if (SharedData != null)
                {
                    SharedData.WorkPlanningId = response.PpwId;
                }
            }
        }

        /// <summary>
        /// Legacy report data is migrated on the server before the report form step loads, and only
        /// when both the form and its data migration are flagged as required.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(CancellationToken cancelToken)
        {
            if (SharedData != null && SharedData.ReportFormRequired == true && SharedData.ReportFormDataMigrationRequired == true)
            {
                AddIsBusy();

                try
                {
                    // An existing history record is migrated by PwhId; otherwise the job layout
                    // (PjlId) is used; with neither id nothing is migrated.
                    if (!string.IsNullOrWhiteSpace(SharedData.PwhId))
                    {
                        await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(SharedData.PwhId, cancelToken);
                    }
                    else if (!string.IsNullOrWhiteSpace(SharedData.PjlId))
                    {
                        await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(SharedData.PjlId, cancelToken);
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
        }

        /// <summary>
        /// Saves the report form assignment filled in by the report form step, attaching it to the
        /// new history record when it has no parent yet.
        /// </summary>
        private async Task SaveReportForms(ReportWorkOrderViewModel result, string workOrderHistoryid)
        {
            if (result.ReportFormAssignment != null)
            {
                if (string.IsNullOrWhiteSpace(result.ReportFormAssignment.ParentId))
                {
                    result.ReportFormAssignment.ParentId = workOrderHistoryid;
                }

                UpdateResponse<EvraTo.Contracts.Custom.Forms.FormAssignmentResponse> response = null;

                AddIsBusy();

                try
                {
                    response = await GeneratedFormsHelper.SaveFormAssignment(result.ReportFormAssignment);
                }
                catch (OperationCanceledException)
                {
                }

                finally
                {
                    RemoveIsBusy();
                }

                // The success alert depends only on a non-null response; a cancelled save shows
                // nothing.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report forms saved successfully.");
                }
            }
        }

        /// <summary>
        /// For an ODS prompt, yes saves and then opens the ODS maintenance log, while no still
        /// saves. For any other prompt only yes saves, and no or a dismissed dialog leaves the
        /// wizard open.
        /// </summary>
        private void Confirm(bool? confirmFinish)
        {
            if (_isAddOdsEventMessageShown)
            {
                if (confirmFinish.HasValue && confirmFinish.Value)
                {
                    _isNavigateToEnvironmentalManagementNavigationBrowsePage = true;
                }

                var t = ReportWorkDone();
            }
            else
            {
                if (confirmFinish.HasValue && confirmFinish.Value)
                {
                    var t = ReportWorkDone();
                }
            }
        }

        /// <summary>
        /// Saves SharedData; the follow-on saves run from SharedData_SaveExecuted. An exception
        /// from Save passes up after the busy count is released, and the dirty state is then not
        /// cleared.
        /// </summary>
        private async Task ReportWorkDone()
        {
            AddIsBusy();

            try
            {
                // save the details to the service
                await SharedData.Save();
            }
            finally
            {
                RemoveIsBusy();
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Loads the work order for the wizard and always ends by creating a new SharedData and
        /// attaching the wizard's handlers to it.
        /// </summary>
        private async Task GetWorkOrderDetails()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            WorkOrderHistoryDetail workOrderHistoryDetail = null;
            ReportWorkOrder result = null;

            try
            {
                // Edit mode loads the existing history record, planned or unplanned depending on
                // the schedule task id; a new report loads the work order itself in the same two
                // ways.
                if (_isEditReportWorkDone)
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        if (string.IsNullOrWhiteSpace(_scheduleTaskId))
                        {
                            workOrderHistoryDetail =
                                await VMService.DataService.VesselPMSService.GetUnplannedWorkHistoryDetail(
                                    _workOrderHistoryId, cancelToken);
                        }
                        else
                        {
                            workOrderHistoryDetail = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(
                                _workOrderHistoryId, cancelToken);
                        }

                        if (workOrderHistoryDetail != null)
                        {
                            // In edit mode the related jobs come from the history record itself,
                            // so GetRelatedJobs does not replace them.
                            result = workOrderHistoryDetail.WorkOrderDetail;

                            if (workOrderHistoryDetail.RelatedJobs != null &&
                                workOrderHistoryDetail.RelatedJobs.Any())
                            {
                                _relatedJobs =
                                    new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                                        NavigationContext,
                                        workOrderHistoryDetail.RelatedJobs.Select(x =>
                                            new RelatedJobsDetailResponseViewModel(x,NavigationContext,true,_pmsWorkOrdersCanUseRiskAssessment,_selectedVessel?.Identifier,_isEditReportWorkDone,true) {IsValidateChangeInTimeline = true}));
                            }
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderId))
                    {
                        if (string.IsNullOrWhiteSpace(_scheduleTaskId))
                        {
                            result = await VMService.DataService.VesselPMSService.GetUnplannedWODetailForReport(this._workOrderId, cancelToken);
                        }
                        else
                        {
                            result = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(this._workOrderId, cancelToken);
                        }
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

            // A null result, whether the ids were missing, nothing was found or the call was
            // cancelled, gives an empty model so later code can still use SharedData.
            if (result != null)
            {
                SharedData = new ReportWorkOrderViewModel(result, NavigationContext);
            }
            else
            {
                SharedData = new ReportWorkOrderViewModel(NavigationContext);
            }

            SharedData.IsInEditMode = _isEditReportWorkDone;

            // Any property change on the shared model re-evaluates the wizard commands, so Next
            // and Finish follow the data entered in any step.
            SharedData.PropertyChanged += (sender, eventArgs) =>
            {
                RaiseCommandChanges();
            };

            SharedData.OnAttachmentCollectionChanged += RaiseCommandChanges;

            // Register the save event here as the attachments need add the data here
            SharedData.SaveExecuted += SharedData_SaveExecuted;
        }

        /// <summary>
        /// Follow-on saves run only when the save event carries true.
        /// </summary>
        private void SharedData_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                var t = SaveAttachmentsAndReportForms();
            }
        }

        /// <summary>
        /// Runs after SharedData.Save because it needs the PwhId of the saved history. In order it
        /// completes the work planning job, closes a linked change request, uploads attachments,
        /// saves report forms, risk assessments and e-permits, and then broadcasts, closes the
        /// wizard and optionally navigates.
        /// </summary>
        private async Task SaveAttachmentsAndReportForms()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                AddIsBusy();

                try
                {
                    // Work planning is completed only for a new report of a job that has a work
                    // planning id.
                    if (!string.IsNullOrWhiteSpace(_workPlanningId) && !_isEditReportWorkDone)
                    {
                        await CompleteWorkPlanningJob(SharedData.Entity.PwoId, SharedData.Entity.PwhId, SharedData.Entity.WorkDoneDate);
                    }

                    await UpdateRescheduleWorkOrderMocOnRwdAsync();

                    await SaveAttachmentsAndImages(SharedData.Entity.PwhId);

                    // A null ReportFormRequired counts as false, matching the test CreateItems
                    // uses for the step.
                    if (SharedData.ReportFormRequired != null && (bool)SharedData.ReportFormRequired)
                    {
                        await SaveReportForms(SharedData, SharedData.PwhId);
                    }

                    //Before complete save need to save risk assessment, HSE and ODS events
                    if (Steps != null && Steps.Any(step => step is RiskAssessmentWizardStepViewModel))
                    {
                        // Only the first risk assessment step is saved; CreateItems adds at most
                        // one.
                        await (Steps.FirstOrDefault(step => step is RiskAssessmentWizardStepViewModel) as RiskAssessmentWizardStepViewModel)?.SaveStepDataAsync(SharedData.Entity.PwhId,_isEditReportWorkDone);
                    }

                    //Need to save the risk assessment for each of the related job checked
                    if (SharedData.RelatedJobs != null && SharedData.RelatedJobs.Any(x => x.IsJobCompleted) && _pmsWorkOrdersCanUseRiskAssessment)
                    {
                        // Each completed related job saves its own risk assessment, and only when
                        // the vessel uses risk assessment for work orders.
                        foreach (var job in SharedData.RelatedJobs.Where(x => x.IsJobCompleted))
                        {
                            await job.SaveRAAsync();
                        }
                    }

                    // E-permit links are saved only when the list changed and the vessel lacks
                    // work planning access, and they are tied to the new history record as a
                    // work-history association.
                    if (SharedData.EPermitsList != null && SharedData.EPermitsList.IsUpdated() && !_hasWorkPlanningAccess)
                    {
                        SharedData.EPermitsList.SetEssentialDetails(new LinkEPermitNavigationParameter
                        {
                            VesselId = SharedData.VesId,
                            SourceId = SharedData.PwhId,
                            VlkIdAssociationType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkHistory),
                            SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PlannedMaintenanceSystemWorkOrderHistory)
                        });
                        await SharedData.EPermitsList.SaveAsync();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // These messages are sent even when a save above was cancelled, so other views
                // refresh after every attempt.
                Messenger.Default.Send(true, "ReportWorkDoneToken");

                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");

                // Navigation data for the ODS maintenance log: the vessel, the component and this
                // history record, with the add-equipment-log view set to open.
                if (_isNavigateToEnvironmentalManagementNavigationBrowsePage)
                {
                    _OdsNavigationParameter = new Dictionary<string, object>();
                    _OdsNavigationParameter["LogbookTypeId"] = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.MaintenanceLog);
                    _OdsNavigationParameter["LogbookTypeName"] = EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.MaintenanceLog);
                    _OdsNavigationParameter["VesselId"] = _selectedVessel.Identifier;
                    _OdsNavigationParameter["VesselName"] = _selectedVessel.DisplayText;
                    _OdsNavigationParameter["ComponentId"] = SharedData.PtrId;
                    _OdsNavigationParameter["PwhId"] = SharedData.PwhId;
                    _OdsNavigationParameter["IsOpenAddEquipmentMaintenaneLogView"] = true;
                    // The log is filtered to the last three months; a report made now shows
                    // entries from three months back up to this moment.
                    _OdsNavigationParameter["FromDate"] = DateTime.Now.AddMonths(-3);
                    _OdsNavigationParameter["ToDate"] = DateTime.Now;
                    _OdsNavigationParameter["IsVesselClickedKey"] = true;
                }
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // The wizard closes before the navigation message is sent, so the ODS page opens after
            // the wizard is gone.
            Close();

            if (_isNavigateToEnvironmentalManagementNavigationBrowsePage)
            {
                Messenger.Default.Send(_OdsNavigationParameter, "NavigateToBrowsePageStartView");
            }
        }

        /// <summary>
        /// Marks the work planning job as complete for this work order and its history record, then
        /// always asks the work planning list to refresh.
        /// </summary>
        private async Task CompleteWorkPlanningJob(string pwoId, string pwhId, DateTime workDoneDate)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            var currentUser = VMService.ModuleService.VesselUserDetail;

            // Without a vessel, work order id or history id nothing is sent; this return leaves
            // the method before the try/finally.
            if (_selectedVessel == null || string.IsNullOrWhiteSpace(pwoId) || string.IsNullOrWhiteSpace(pwhId))
            {
                return;
            }

            var request = new CompleteWorkPlanningJobRequest()
            {
                CrwId = currentUser?.CrewId,
                CrwIdTp = currentUser?.CrwIdTp,
                RankId = currentUser?.RankId,
                PpwId = _workPlanningId,
                VesselId = _selectedVessel.Identifier,
                SourceHistoryId = pwhId,
                SourceId = pwoId,
                CompletionDate = workDoneDate,
                SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder),
                UserId = _userDetail?.UserId,
                RoleId = _userDetail?.PrimaryRole?.RoleId
            };

            // Related jobs are sent only with work planning access. Each one takes the PwhId of
            // the matching completed job in SharedData.RelatedJobs, and jobs not marked completed
            // go with IsDeleted true.
            if (_relatedJobs != null && _relatedJobs.Any() && _hasWorkPlanningAccess)
            {
                request.RelatedJobs = new List<COWRelatedJobsDetailResponse>();

                foreach (var item in _relatedJobs)
                {
                    if (SharedData != null && SharedData.RelatedJobs != null && SharedData.RelatedJobs.Any(x => x.PwoId == item.PwoId && x.IsJobCompleted))
                    {
                       item.PwhId = SharedData.RelatedJobs.FirstOrDefault(x => x.PwoId == item.PwoId && x.IsJobCompleted).PwhId;
                    }

                    request.RelatedJobs.Add(new COWRelatedJobsDetailResponse()
                    {
                        PwoId = item.PwoId,
                        PpwId = item.PpwId,
                        PwhId = item.PwhId,
                        IsDeleted = !item.IsJobCompleted,
                        JobName = item.JobName
                    });
                }
            }

            UpdateResponse<bool> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.CompleteWorkPlanningJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response (for example after cancellation) and a false result both show the
            // failure alert.
            if (response?.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Work completed successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to complete work.");
            }

            Messenger.Default.Send(true, "RefreshWorkPlanningList");
        }

        /// <summary>
        /// Loads the component hierarchy by component id when the work order has one, otherwise by
        /// its system area.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            string componentId = null;
            string componentCategoryId = null;

            if (SharedData != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.PtrId))
                {
                    componentId = SharedData.PtrId;
                }
                else
                {
                    componentCategoryId = SharedData.SystemAreaId;
                }
            }

            IEnumerable<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                {
                    VesselId = _selectedVessel.Identifier,
                    ComponentId = componentId,
                    SystemAreaId = componentCategoryId
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by descending Index; items with Index 0, 1 and 2 end up as 2, 1, 0.
                _componentAreaHierarchyList = _componentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                _componentAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Related jobs exist only for a new report of a scheduled job; otherwise _relatedJobs
        /// stays null. With work planning access they come from the mapped work planning, without
        /// it from the component and due interval.
        /// </summary>
        private async Task GetRelatedJobs(CancellationToken cancelToken)
        {
            _relatedJobs = null;

            if (_isEditReportWorkDone == false && !string.IsNullOrWhiteSpace(SharedData.PstId))
            {
                if (_hasWorkPlanningAccess)
                {
                    List<COWRelatedJobsDetailResponse> response = null;

                    var request = new COWRelatedJobsDetailRequest()
                    {
                        PpwId = _workPlanningId,
                        PwoId = SharedData.PwoId,
                        VesselId = SharedData.VesId,
                        PwhId = SharedData.PwhId
                    };

                    // Uses the wizard's current token instead of the parameter.
                    var token = GetCurrentCancellationToken();
                    AddIsBusy();

                    try
                    {
                        // The call needs a work planning id and a work order id; without them
                        // response stays null and _relatedJobs stays null.
                        if (request != null && !string.IsNullOrWhiteSpace(request.PpwId) && !string.IsNullOrWhiteSpace(request.PwoId))
                        {
                            response = await VMService.DataService.VesselPMSService.GetCOWMappedRelatedJobsDetail(request, token);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (response != null && response.Any())
                    {
                        var relatedJobs = new List<RelatedJobsDetailResponse>();

                        foreach (var item in response)
                        {
                            // The work planning response is converted into related-job records,
                            // with every job given the status of the main work order.
                            relatedJobs.Add(new RelatedJobsDetailResponse()
                            {
                                PwoId = item.PwoId,
                                PstId = item.PstId,
                                JobName = item.JobName,
                                DueDate = item.DueDate,
                                Interval = item.Interval,
                                IntervalType = item.IntervalType,
                                JobGuidelineText = item.JobGuidelineText,
                                JobDescription = item.JobDescription,
                                HSEAssessmentRequired = item.HSEAssessmentRequired,
                                WorkOrderStatusId = SharedData.StatusId,
                                LastCompletedDate = item.LastCompletedDate,
                                PwhId = item.PwhId
                            });                           
                        }

                        if (relatedJobs != null && relatedJobs.Any())
                        {
                           _relatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                                NavigationContext,
                                relatedJobs.Select(x =>
                                    new RelatedJobsDetailResponseViewModel(x, NavigationContext, true,
                                        _pmsWorkOrdersCanUseRiskAssessment, SharedData.VesId,_isEditReportWorkDone,true)
                                    {
                                        IsValidateChangeInTimeline = true,
                                        PpwId = response.Any(r => r.PwoId == x.PwoId) ? response.FirstOrDefault(r => r.PwoId == x.PwoId).PpwId : null
                                    }));
                        }
                        else
                        {
                            _relatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext);
                        }
                    }
                }
                else
                {
                    IEnumerable<RelatedJobsDetailResponse> result = null;

                    // Without work planning, related jobs are found by component, vessel, work
                    // order and the due interval with its type.
                    var requestParameters = new RelatedJobsDetailRequest()
                    {
                        ComponentId = SharedData.PtrId,
                        VesselId = SharedData.VesId,
                        WorkOrderId = SharedData.PwoId,
                        Interval = SharedData.DueInterval,
                        IntervaltypeId = SharedData.DueDateIntervalTypeId
                    };

                    try
                    {
                        result = await VMService.DataService.VesselPMSService.GetRelatedJobsDetail(requestParameters,
                            cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    if (result != null && result.Any())
                    {
                        _relatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(
                            NavigationContext,
                            result.Select(x =>
                                new RelatedJobsDetailResponseViewModel(x, NavigationContext, true,
                                    _pmsWorkOrdersCanUseRiskAssessment, SharedData.VesId,_isEditReportWorkDone,true) {IsValidateChangeInTimeline = true}));
                    }
                    else
                    {
                        // An empty collection instead of null; CreateItems then skips the related
                        // jobs step because it has no items.
                        _relatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext);
                    }
                }

            }
        }

        /// <summary>
        /// Uploads only the changed documents and images, after stamping each with the vessel id
        /// and new history id; nothing happens without a history id and a loaded vessel header.
        /// </summary>
        private async Task SaveAttachmentsAndImages(string workOrderHistoryId)
        {
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId)
                && SharedData != null
                && _vesselHeaderDetail != null
                && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId))
            {
                AddIsBusy();

                try
                {
                    if (SharedData.Attachments != null && SharedData.Attachments.Any(x => x.IsDirty))
                    {
                        SharedData.Attachments.Where(x => x.IsDirty).ToList().ForEach(y =>
                        {
                            y.VesId = _vesselHeaderDetail.VesselId;
                            y.SourceId = workOrderHistoryId;
                        });
                        await SharedData.Attachments.UploadAttachments(_vesselHeaderDetail.VesselId,
                            workOrderHistoryId, DocumentCategory.ReportWorkOrder);
                    }

                    if (SharedData.ImageAttachments != null && SharedData.ImageAttachments.Any(x => x.IsDirty))
                    {
                        SharedData.ImageAttachments.Where(x => x.IsDirty).ToList().ForEach(y =>
                        {
                            y.VesId = _vesselHeaderDetail.VesselId;
                            y.SourceId = workOrderHistoryId;
                        });
                        await SharedData.ImageAttachments.UploadAttachments(_vesselHeaderDetail.VesselId,
                            workOrderHistoryId, DocumentCategory.Image);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Ends with ClearIsBusy, not RemoveIsBusy like the other loads here.
                    ClearIsBusy();
                }
            }
        }

        /// <summary>
        /// Loads the component header used for the ODS checks in GetConfirmMessage and the active
        /// flag in Finish; when nothing is found the earlier value of _componentDetails stays.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PtrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(SharedData.PtrId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                _componentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Only an existing history record can already be mapped to an ODS event; a new report
        /// leaves the flag false.
        /// </summary>
        private async Task CheckWorkOrderHistoryMappedAgainstODS(CancellationToken cancelToken)
        {
            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PwhId))
                {
                    var request = new MaintenanceLogMappedHistoryRequest()
                    {
                        WorkOrderHistoryId = SharedData.PwhId,
                        VesselId = SharedData.VesId
                    };

                    _isWorkOrderHistoryMappedAgainstODS = await VMService.DataService.VesselPMSService
                        .CheckWorkOrderHistoryMappedAgainstODS(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The vessel header view model is created once and reused across refreshes, and only its
        /// vessel id changes before it reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext,this.ID);
            }

            _vesselHeaderDetail.VesselId = _selectedVessel.Identifier;

            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();


        }

        /// <summary>
        /// Uses the current token instead of creating a new one, then copies the three
        /// configuration flags; a null configuration leaves them unchanged.
        /// </summary>
        private async Task GetVesselConfigurationDetails()
        {
            AddIsBusy();

            var cancelToken = GetCurrentCancellationToken();

            VesselConfigurationDetails vesselConfiguration = null;

            try
            {

                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_selectedVessel.Identifier, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselConfiguration != null)
            {
                _isEnableHseAndSafetyPrecForSWO = vesselConfiguration.EnableHseAndSafetyPrecautionsInSWO;

                _hasWorkPlanningAccess = vesselConfiguration.HasAccessToWorkPlanningMenu;
                _pmsWorkOrdersCanUseRiskAssessment = vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
            }
        }

        /// <summary>
        /// Header detail of the work planning record, passed to the job description step; reset to
        /// null so a refresh without a work planning id shows none.
        /// </summary>
        private async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
        {
            _workPlanningHeaderDetails = null;

            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier)
                    && !string.IsNullOrWhiteSpace(_workPlanningId) && _hasWorkPlanningAccess)
                {
                    _workPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_selectedVessel.Identifier, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Access is found by the "E-Permit" menu name in the user's menus; the flag is only ever
        /// set to true here.
        /// </summary>
        private async Task CheckEPermitMenuAccess(CancellationToken token)
        {
            var menus = new List<MenuDetail>();

            AddIsBusy();

            try
            {
                menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (menus != null && menus.Any(x => x.MenuName == "E-Permit") && SharedData != null)
            {
                SharedData.HasEpermitMenuAccess = true;
            }
        }

        /// <summary>
        /// True when every non-deleted linked permit covers the work done date, comparing against
        /// the date parts of its From and To values. For example, a permit from day 10 to day 12
        /// passes a work done date of day 11 and fails day 13; no permits gives true.
        /// </summary>
        private bool IsWorkDoneDateBetweenEPermitRange()
        {
            bool isWorkDoneDateBetweenEPermitRange = true;
            
            if(SharedData != null && SharedData.EPermitsList != null && SharedData.EPermitsList.Any(x=>!x.IsDeleted))
            {
                foreach(var linkedEpermitDetail in SharedData.EPermitsList.Where(x => !x.IsDeleted))
                {
                    var startdate = linkedEpermitDetail.PermitFromDate.Value.Date;
                    var workDoneDate = SharedData.WorkDoneDate;
                    var enddate = linkedEpermitDetail.PermitToDate.Value.Date;

                    isWorkDoneDateBetweenEPermitRange = (startdate <= workDoneDate && enddate >= workDoneDate) && isWorkDoneDateBetweenEPermitRange;
                }
            }
            
            return isWorkDoneDateBetweenEPermitRange;
        }

        /// <summary>
        /// Closes a linked change-management request for a new report, sending the remarks and
        /// report date; success also tells listeners through "ModIdStatusUpdated".
        /// </summary>
        private async Task UpdateRescheduleWorkOrderMocOnRwdAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                if (SharedData != null && _isEditReportWorkDone == false && !string.IsNullOrWhiteSpace(SharedData.LinkedMocId))
                {
                    var request = new UpdateRescheduleWorkOrderMocOnRwdRequest()
                    {
                        ModId = SharedData.LinkedMocId,
                        Remarks = SharedData.Remark,
                        ReportWorkDoneDate = SharedData.ReportWorkDoneDate,
                        VesselId = SharedData.VesId
                    };

                    var response =
                        await VMService.DataService.VesselMOCServiceCoreAPI.UpdateRescheduleWorkOrderMocOnRwd(request,
                            cancelToken);

                    if (response != null && response.Result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Management of change closed successfully.");

                        Messenger.Default.Send<string>(null, "ModIdStatusUpdated");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Management of change closeure process failed.");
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
        /// Replaces SharedData.LatestReportEFormId with the newest eform version of the parent
        /// form, or null when there is no parent id or the call was cancelled.
        /// </summary>
        private async Task GetLatestReportEFormId()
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
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (SharedData != null)
            {
                SharedData.LatestReportEFormId = latestVersionEtpId;
            }
        }

        /// <summary>
        /// Checks the current step by its exact type before moving on; steps with no rule here
        /// advance at once.
        /// </summary>
        private async Task SetNext()
        {
            if (CurrentStep != null && CurrentStep.GetType() == typeof(JobDescriptionWizardStepViewModel))
            {
                var currentStep = CurrentStep as JobDescriptionWizardStepViewModel;

                var isCurrentStepValid = currentStep != null && currentStep.Validate();

                if (isCurrentStepValid)
                {
                    // A valid job description step gets a recommendation prompt when the JSA dates
                    // are flagged, shore staff are involved or attachments are required; otherwise
                    // it advances straight away.
                    if (currentStep.ShowAmberInfoIcon || SharedData?.IsShoreStaffInvolved == true || SharedData?.AttachmentRequired == true)
                    {
                        var pointsCount = 1;

                        //Get the informative alert mesage 
                        var alertMessage = "Recommendation";

                        // The numbered points grow with pointsCount; with shore staff involved, no
                        // attachments and JSA dates flagged the text reads "1. Adding Shore staff
                        // report is recommended." then "2. Estimate start date...".
                        if (SharedData != null && (SharedData.IsShoreStaffInvolved == true || SharedData.AttachmentRequired == true) && SharedData.Attachments != null && !SharedData.Attachments.Any())
                        {
                            alertMessage += "\n" + (pointsCount++) + ". " + ((SharedData.IsShoreStaffInvolved == true) ? "Adding Shore staff report is recommended." : "Adding attachments is recommended.");
                        }

                        if (currentStep.ShowAmberInfoIcon)
                        {
                            alertMessage += "\n" + (pointsCount++) + ". " +
                                            "Estimate start date and end date of " +
                                            "JSA" +
                                            " linked to WO should be aligned with work done date.";
                        }

                        // The permit date check adds a point only when the prompt is already shown
                        // for one of the reasons above.
                        if (!IsWorkDoneDateBetweenEPermitRange())
                        {
                            alertMessage += "\n" + (pointsCount++) + ". " +
                                           "Estimate start date and end date of " +
                                           "permits" +
                                           " linked to WO should be aligned with work done date.";
                        }

                        alertMessage += "\n\nAre you sure to continue?";

                        VMService.DialogService.Confirm(alertMessage, GoToNextStep);
                    }
                    else
                    {
                        base.Next();
                    }
                }
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(ReportFormWizardStepViewModel) && !((ReportFormWizardStepViewModel)CurrentStep).ValidateStep())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Form has incomplete data, please fill all the details.");
            }
            else if(CurrentStep != null && CurrentStep.GetType() == typeof(ReportEformWizardStepViewModel))
            {
                var currentStep = CurrentStep as ReportEformWizardStepViewModel;

                if (currentStep != null)
                {
                    // The report eform is validated and its history saved before advancing; an
                    // invalid form leaves the wizard on this step with no message here.
                    var isFormValid = await currentStep.ValidateForm();
                    if (isFormValid)
                    {
                        await currentStep.SaveReportEformHistory();
                        base.Next();
                    }
                }
            }
            else
            {
                base.Next();
            }
        }

        /// <summary>
        /// Releases the shared model, related jobs, component and vessel header view models and
        /// drops references to the other cached data before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }
            if (_selectedVessel != null)
            {
               _selectedVessel = null;
            }
            if (_relatedJobs != null)
            {
                _relatedJobs.Reset();
                _relatedJobs.Cleanup();
                _relatedJobs = null;
            }
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workPlanningHeaderDetails != null)
            {
               _workPlanningHeaderDetails = null;
            }
            if(_jobDetailsWizardStep != null)
            {
                _jobDetailsWizardStep = null;
            }

            base.Cleanup();
        }

        #endregion

        #region private veriables
        /// <summary>
        /// Current user set by GetLoggedInUserDetails; null until that load completes.
        /// </summary>
        User _userDetail;
        #endregion
    }
}
