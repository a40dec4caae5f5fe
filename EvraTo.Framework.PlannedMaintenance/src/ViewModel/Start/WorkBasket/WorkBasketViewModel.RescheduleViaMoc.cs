/*
 * Decides whether the selected work basket order may go to range-performance reporting, to
 * processing of reported range performance, or to rescheduling via Moc, and then builds navigation
 * parameters from its job detail. Each Can method combines a module permission with the order's
 * status and its reschedule status string, compared against enum key values; the matching action
 * method re-checks the selection and starts async work without awaiting it. The async service
 * calls share one cancellation token slot, replaced through ReleaseCurrentCancelationToken and
 * CreateCurrentCancelationToken, and pair AddIsBusy with a RemoveIsBusy in finally. Loading vessel
 * configuration sets feature flags and rebuilds the optional column list, whose selections toggle
 * column visibility. The rest handles HSE assessment navigation and the vessel header.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using PMSRescheduleRulesRequest = EvraTo.Contracts.Custom.PlannedMaintenance.PMSRescheduleRulesRequest;
using PMSRescheduleRulesResponse = EvraTo.Contracts.Custom.PlannedMaintenance.PMSRescheduleRulesResponse;
using EvraTo.DataServices.Shared.Enumerations;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using JobType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// True only with the permission and an in-range order that is either Open with a blank
        /// reschedule status or NotReschedulable, ReportReschedule or MocRescheduled, or
        /// DueForApproval with ReportReschedule or ReportRescheduleApproval. For example, a
        /// DueForApproval order whose status is null returns false.
        /// </summary>
        bool CanNavigateReportPerformanceRangeWO()
        {
            bool canNavigate = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46B635DC-24D6-44B1-B471-E653CB375FF7").Permission
                && SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder
                && ((SelectedWorkOrder.JobStatus == JobStatus.Open
                    && (string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus)
                        || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.NotReschedulable)
                        || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReportReschedule)
                        || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.MocRescheduled)
                       )
                   )
                ||
                (SelectedWorkOrder.JobStatus == JobStatus.DueForApproval
                && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus != null
                && (SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReportReschedule)
                    || SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReportRescheduleApproval))
                ));

            return canNavigate;
        }

        /// <summary>
        /// The task is discarded rather than awaited, so the command handler returns at once while
        /// the reschedule flow runs.
        /// </summary>
        void NavigateReportPerformanceRangeWO()
        {
            WorkBasketJobDetailViewModel selectedItem = this.SelectedWorkOrder;
            if (selectedItem != null && selectedItem.WorkBasketJobDetail != null)
            {
                _ = RescheduleWorkOrder(selectedItem, true);
            }
        }

        /// <summary>
        /// Unlike the reporting check above, a DueForApproval in-range order qualifies here only
        /// when its reschedule status equals the Blank key value.
        /// </summary>
        bool CanNavigateProcessReportedPerformanceRangeWO()
        {
            bool canNavigate = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "884E556A-57E3-4190-BFA2-4CFE3641BC01").Permission
                               && SelectedWorkOrder != null
                               && SelectedWorkOrder.WorkBasketJobDetail != null
                               && SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder
                               && SelectedWorkOrder.JobStatus == JobStatus.DueForApproval
                               && SelectedWorkOrder.WorkBasketJobDetail != null
                               && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Blank);
            return canNavigate;
        }

        void NavigateProcessReportedPerformanceRangeWO()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                _ = ProcessReportedPerformanceRangeWOAsync(SelectedWorkOrder);
            }
        }

        /// <summary>
        /// The rules come from GetRescheduleWorkOrderRules; a null result ends the flow with no
        /// navigation.
        /// </summary>
        async Task ProcessReportedPerformanceRangeWOAsync(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            if (selectedWorkOrder == null || selectedWorkOrder.WorkBasketJobDetail == null) { return; }

            EvraTo.Contracts.Custom.PlannedMaintenance.PMSRescheduleRulesResponse result = await GetRescheduleWorkOrderRules(selectedWorkOrder);

            if (result != null)
            {
                // If PercentValue and MonthsValue are fractional numbers, Convert.ToInt32 rounds
                // to the nearest integer with halves going to even, so 2.5 gives 2 and 3.5 gives
                // 4.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(this.NavigationContext, GetRescheduleParameters(selectedWorkOrder, Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
            }
        }
        /// <summary>
        /// Builds the guidance view model only the first time; later calls keep the existing
        /// instance and its parameters. SourceId and DctId both use the same category type key
        /// value.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            if (this.GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.Marine,
                    Category = DocumentCategory.Guidance,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.PlannedPerformanceRange),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.PlannedPerformanceRange),
                    EtxId = "GLAS00000129"
                }, null);
            }
        }

        /// <summary>
        /// Returns true when the service returns no message, when the call is skipped because DwoId
        /// or the vessel id is blank, and when it is cancelled. Only a non-blank message shows an
        /// alert and returns false.
        /// </summary>
        async Task<bool> CheckCanExecuteDefectActionAsync(DefectWorkOrderStatus status)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            string alertMsg = null;
            this.AddIsBusy();
            try
            {
                if (this.SelectedWorkOrder != null && this.SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(this.SelectedWorkOrder.WorkBasketJobDetail.DwoId) && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    alertMsg = await VMService.DataService.VesselPMSService.CheckCanExecuteDefectAction(EnumsHelper.GetKeyValue(status), this.SelectedWorkOrder.WorkBasketJobDetail.DwoId, this._vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The alert comes after the finally block, so the busy indicator has already been
            // removed when the dialog appears.
            if (!string.IsNullOrWhiteSpace(alertMsg))
            {
                VMService.DialogService.Alert(alertMsg);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The opposite side of the range checks: the order must not be in-range, not a condition
        /// monitoring job, have no indication type, be Open, and not be in ReportReschedule,
        /// ReportRescheduleApproval or Blank status. A null reschedule status passes these
        /// inequality tests, so an Open non-range job with no status can be rescheduled.
        /// </summary>
        private bool CanRescheduleViaMoc()
        {
            var canExecute = VMService.ModuleService.GetSecurityKey(null, "456758EA-43B7-4B4C-AF0F-AC2B4C51611B").Permission
                             && SelectedWorkOrder != null
                             && SelectedWorkOrder.WorkBasketJobDetail != null
                             && !SelectedWorkOrder.WorkBasketJobDetail.IsInRangeWorkOrder
                             && SelectedWorkOrder.WorkBasketJobDetail.JobTypeId != EnumsHelper.GetKeyValue(JobType.CondMonitoring)
                             && String.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId)
                             && SelectedWorkOrder.JobStatus == JobStatus.Open
                             && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReportReschedule)
                             && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.ReportRescheduleApproval)
                             && SelectedWorkOrder.WorkBasketJobDetail.RescheduleStatus != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Blank);
            return canExecute;
        }

        /// <summary>
        /// Re-runs the full permission and status check at execution time so the async flow only
        /// starts when the same rules still hold.
        /// </summary>
        private void RescheduleViaMoc()
        {
            if (CanRescheduleViaMoc())
            {
                _ = RescheduleWorkOrderViaMocAsync();
            }
        }

        /// <summary>
        /// The server-side maximum-limit check must return true before navigating; a false result,
        /// a cancelled call or a blank work order id stops the flow silently.
        /// </summary>
        async Task RescheduleWorkOrderViaMocAsync()
        {
            if (SelectedWorkOrder == null || SelectedWorkOrder.WorkBasketJobDetail == null)
            {
                return;
            }
            var result = await ValidateWorkOrderToRescheduleViaMocMaxLimit();
            if (result)
            {
                var navigationParameters = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                };
                // Read after the await, so the values come from whatever order is selected then;
                // if the selection was cleared meanwhile, navigation still happens carrying only
                // the vessel and parent ids.
                if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
                {
                    navigationParameters.WorkOrderId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId;
                    navigationParameters.ComponentId = SelectedWorkOrder.WorkBasketJobDetail.ComponentId;
                    navigationParameters.IntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId;
                    navigationParameters.IntervalValue = SelectedWorkOrder.WorkBasketJobDetail.Frequency;
                    navigationParameters.IntervalFromValue = SelectedWorkOrder.WorkBasketJobDetail.FrequencyFromRangeValue;
                }
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleViaMOC(NavigationContext, navigationParameters);
            }
        }

        /// <summary>
        /// Defaults to false, so missing ids and cancellation both block rescheduling; other
        /// exceptions still propagate after RemoveIsBusy runs.
        /// </summary>
        async Task<bool> ValidateWorkOrderToRescheduleViaMocMaxLimit()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var result = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId))
                {
                    result = await VMService.DataService.VesselPMSService.ValidateWorkOrderToRescheduleViaMocMaxLimit(_vesselId, SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }

        /// <summary>
        /// Sends a rules request with weekly intervals converted to months. Returns null when there
        /// is no selection, when the vessel id is blank, or when the call is cancelled.
        /// </summary>
        async Task<PMSRescheduleRulesResponse> CheckCanRescheduleWorkOrderViaMoc()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var request = GetRescheduleViaMocRulesRequest(true);
            PMSRescheduleRulesResponse response = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    response = await VMService.DataService.SSMarineWorkBasketAPI.CheckRescheduleViaMocRules(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Returns null without a selected job detail. Only when convertWeeksToMonth is set and
        /// IsWeeklyBasedWO holds are the interval type and value swapped for a Months type and the
        /// result of ConvertWeeksToMonths.
        /// </summary>
        private PMSRescheduleRulesRequest GetRescheduleViaMocRulesRequest(bool convertWeeksToMonth)
        {
            if (SelectedWorkOrder == null || SelectedWorkOrder.WorkBasketJobDetail == null)
            {
                return null;
            }
            string intervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.FrequencyTypeId;
            int? intervalValue = SelectedWorkOrder.WorkBasketJobDetail.Frequency;

            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                // Other interval types pass through unchanged; for example, a Months type with
                // Frequency 6 is sent as Months with 6.
                intervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Months);
                intervalValue = ConvertWeeksToMonths(SelectedWorkOrder.WorkBasketJobDetail.Frequency);
            }

            // If IsCritical can be null, Convert.ToBoolean turns null into false, so the request
            // then counts the order as non-critical.
            return new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId,
                IntervalValue = intervalValue,
                IsCritical = Convert.ToBoolean(SelectedWorkOrder.WorkBasketJobDetail.IsCritical),
                VesselId = _vesselId,
                JobIntervalTypeId = SelectedWorkOrder.WorkBasketJobDetail.JobIntervalTypeId,
                PwoId = SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
            };
        }

        /// <summary>
        /// Uses the caller's token instead of the shared slot. A blank vesId skips the fetch and
        /// keeps any previously stored configuration, and the flags below are then derived from
        /// that stored value.
        /// </summary>
        private async Task GetVesselConfigurationDetails(string vesId, CancellationToken cancellationToken)
        {
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    _vesselConfiguration = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the finally block even on cancellation; with no configuration, all four
            // flags become false.
            PmsWorkOrdersCanUseRiskAssessment = (_vesselConfiguration != null) ? _vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment : false;
            HasWorkPlanningAccess = (_vesselConfiguration != null) ? _vesselConfiguration.HasAccessToWorkPlanningMenu : false;
            EnableHseAndSafetyPrecautionsInSWO = (_vesselConfiguration != null) ? _vesselConfiguration.EnableHseAndSafetyPrecautionsInSWO : false;
            _defectRiskAndSafetyMandatory = (_vesselConfiguration != null) ? _vesselConfiguration.DefectRiskAndSafetyMandatory : false;
            // Must follow the configuration update because the column list reads
            // IsEnableJobSurveyCode from it.
            SetAdditionalColumns();
        }

        /// <summary>
        /// Replaces the whole collection with every column unselected, in the order
        /// EnumsHelper.GetValues yields them. Earlier selections and their count are dropped, but
        /// visibility flags set by SetSelectedColumnsNumber are not reset here.
        /// </summary>
        private void SetAdditionalColumns()
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper>();
            var enumvalues = EnumsHelper.GetValues<Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns>();
            foreach (var columnName in enumvalues)
            {
                // JobSurveyCode is offered only when a configuration exists and enables it; with
                // no configuration it is left out.
                if (columnName == Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.JobSurveyCode
                    && (_vesselConfiguration == null || (_vesselConfiguration != null && !_vesselConfiguration.IsEnableJobSurveyCode)))
                {
                    continue;
                }
                this.AdditionalColumnsWrapper.Add(new WorkBasketAdditionalColumnsWrapper
                {
                    IsSelected = false,
                    AdditionalColumnText = EnumsHelper.GetKeyValue(columnName)
                });
            }
        }

        /// <summary>
        /// Does nothing when the item text is blank. Otherwise it recounts selections over the
        /// whole collection, so three columns with two ticked give 2, and then applies the
        /// visibility flag matching only the item that changed.
        /// </summary>
        private void SetSelectedColumnsNumber(WorkBasketAdditionalColumnsWrapper selectedItem)
        {
            if (AdditionalColumnsWrapper != null && selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AdditionalColumnText))
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Sum(x => x.IsSelected ? 1 : 0);

                if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.JobSurveyCode))
                {
                    this.IsJobSurveyCodeVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.ClassCode))
                {
                    this.IsClassCodeVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.AlternativeNumber))
                {
                    this.IsAlternativeNumberVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.EquipmentCategory))
                {
                    this.IsEquipmentCategoryVisible = selectedItem.IsSelected;
                }
                else if (selectedItem.AdditionalColumnText == EnumsHelper.GetKeyValue(Framework.Common.Model.Marine.PMSWorkBasket.WorkBasketAdditionalColumns.ComponentCode))
                {
                    // The backing field is written directly, which skips any setter notification,
                    // so the change event for ShowComponentCodeColumn is raised by hand.
                    _showComponentCodeColumn = selectedItem.IsSelected;
                    this.RaisePropertyChanged(() => this.ShowComponentCodeColumn);
                }
            }
        }

        /// <summary>
        /// Enabled for a ToBeCompleted order when the safety precautions flag is on, or for any
        /// order whose detail requires an HSE assessment, whatever its status.
        /// </summary>
        bool CanViewHseAssessment()
        {
            return SelectedWorkOrder != null && ((SelectedWorkOrder.JobStatus == JobStatus.ToBeCompleted && this._enableHseAndSafetyPrecautionsInSWO) || SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.HSEAssessmentRequired);
        }

        /// <summary>
        /// Uses a different test from CanViewHseAssessment: the order must be ToBeCompleted or have
        /// a non-blank ScheduleTaskId. For example, an Open order that requires an assessment but
        /// has no ScheduleTaskId passes the Can check yet navigates nowhere.
        /// </summary>
        void ViewHseAssessment()
        {
            if (SelectedWorkOrder != null && (SelectedWorkOrder.JobStatus == JobStatus.ToBeCompleted || (SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId))))
            {
                NavigateToHseAssessment(SelectedWorkOrder);
            }
        }

        /// <summary>
        /// The first branch tests SelectedWorkOrder rather than the parameter. With work planning
        /// access and a planning status that is set and not Aborted, Archived, Closed or Withdrawn,
        /// it offers Control of Work instead of HSE editing. Otherwise it opens the editable link
        /// view or, failing its flags, the read-only view.
        /// </summary>
        private void NavigateToHseAssessment(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            if (_hasWorkPlanningAccess && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId) && (SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Aborted) && SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Archived) && SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed) && SelectedWorkOrder.WorkBasketJobDetail.WorkPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Withdrawn)))
            {
                var dialogParameters = new DialogParameters()
                {
                    Header = "Alert",
                    Content = "HSE/Safety Precautions cannot be updated as Control of Work is planned for this Work Order.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = response =>
                    {
                        // The dialog result is nullable; only an explicit true from the OK button
                        // navigates, so Close or a dismissed dialog does nothing.
                        if (response.HasValue && response.Value)
                        {
                            // Set before NavigateToWorkPlanningModule is called.
                            this._isCOWNavigationFromReportWorkDone = true;
                            this.NavigateToWorkPlanningModule();
                        }
                    }
                };

                this.VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                if (selectedWorkOrder != null && selectedWorkOrder.WorkBasketJobDetail != null && (selectedWorkOrder.JobStatus == JobStatus.ToBeCompleted || (selectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(selectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId))))
                {
                    // Opens the editable link view when risk assessment is allowed for work
                    // orders, when a ToBeCompleted order has safety precautions enabled, or when
                    // the job shows the rounds icon.
                    if (this._pmsWorkOrdersCanUseRiskAssessment || (selectedWorkOrder.JobStatus == JobStatus.ToBeCompleted && this._enableHseAndSafetyPrecautionsInSWO) || (selectedWorkOrder.WorkBasketJobDetail != null && selectedWorkOrder.WorkBasketJobDetail.HasRoundsJobIcon))
                    {
                        var navparams = new PMSNavigationParameter()
                        {
                            ScheduleTaskId = selectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                            VesselId = selectedWorkOrder.WorkBasketJobDetail.VesselId,
                            ComponentId = selectedWorkOrder.WorkBasketJobDetail.ComponentId,
                            SystemAreaId = selectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                            WorkOrderId = selectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                            SaveAction = () => { this.RefreshList(true); }
                        };
                        // Rounds jobs are linked through the job id and rounds counting sources;
                        // all other jobs use the work order id and planned maintenance sources.
                        if (selectedWorkOrder.WorkBasketJobDetail != null && selectedWorkOrder.WorkBasketJobDetail.HasRoundsJobIcon)
                        {
                            navparams.SourceId = selectedWorkOrder.WorkBasketJobDetail.JobId;
                            navparams.SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.RoundsCounting);
                            navparams.SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.RoundsCounting);
                        }
                        else
                        {
                            navparams.SourceId = selectedWorkOrder.WorkBasketJobDetail.WorkOrderId;
                            navparams.SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenance);
                            navparams.SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.PlannedMaintenance);
                        }
                        VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(this.NavigationContext, navparams);
                    }
                    else
                    {
                        // Read-only view; it carries ParentId instead of a save callback, so no
                        // list refresh is requested.
                        var navparams = new PMSNavigationParameter()
                        {
                            ScheduleTaskId = selectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId,
                            VesselId = selectedWorkOrder.WorkBasketJobDetail.VesselId,
                            ComponentId = selectedWorkOrder.WorkBasketJobDetail.ComponentId,
                            SystemAreaId = selectedWorkOrder.WorkBasketJobDetail.SystemAreaId,
                            WorkOrderId = selectedWorkOrder.WorkBasketJobDetail.WorkOrderId,
                            ParentId = ID,
                        };
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(this.NavigationContext, navparams);
                    }
                }
            }
        }

        /// <summary>
        /// Needs the permission and a selected vessel.
        /// </summary>
        private bool CanNavigateToInactiveComponentWorkOrders()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "723B9696-9F93-4E45-80AB-363258221121").Permission && SelectedVessel != null;
        }

        void NavigateToInactiveComponentWorkOrders()
        {
            // Sends a null vessel id when no vessel is selected.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToInactiveComponentWorkOrdersView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Creates the header view model only once, but reassigns the vessel id and craft callback
        /// on every call, replacing any earlier callback. The cached vessel name keeps its previous
        /// value when the refresh yields no vessel detail.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = vesselId;
            this.VesselHeaderDetail.ShowCraftDetails = true;
            this.VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;
            await this.VesselHeaderDetail.RefreshDetail();
            if (this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null)
            {
                _vesselName = this.VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Forwards a craft change to the filter view only when both the filter view and the craft
        /// exist.
        /// </summary>
        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            if (WorkBasketFilterView != null && vessel != null)
            {
                WorkBasketFilterView.OnSelectedCraftChanged(vessel);
            }
        }
    }
}
