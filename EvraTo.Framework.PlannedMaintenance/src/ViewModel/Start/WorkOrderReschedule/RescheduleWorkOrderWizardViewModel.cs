/*
 * Runs the wizard used to request, approve, acknowledge or view a reschedule of a planned
 * maintenance work order. RefreshAsync reads the caller's parameter dictionary and loads vessel,
 * component, header, job and history data in ordered stages, because later loads read fields set
 * by earlier ones. It then builds the shared RescheduleWorkOrderDetailViewModel that all five
 * wizard steps edit. Finish and SaveAsDraft copy the step data into that object's entity and save
 * it, and the SaveExecuted handler broadcasts refresh messages, stores links and attachments, and
 * closes the wizard. Acknowledge mode uses a separate service call instead of a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Models;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    /// <summary>
    /// Represents the Reschedule Work Order wizard.
    /// </summary>
    public class RescheduleWorkOrderWizardViewModel : WizardViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Upper bound received as "PercentageValue" (0 when omitted); copied into
        /// SharedData.MaxCounterExtentionPercentage and the step parameters.
        /// </summary>
        private int _maximumPercentageValue;
        /// <summary>
        /// Upper bound received as "MonthValue" (0 when omitted); feeds
        /// SharedData.MaximumExtensionMonths and the step parameters.
        /// </summary>
        private int _maximumExtendedMonths;
        /// <summary>
        /// When true, Next skips step validation, and Finish on a Pending request only closes the
        /// wizard.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Revise history of an existing request; its first entry supplies the revisit comment on
        /// edit, and the whole list goes to the steps.
        /// </summary>
        List<ReviseRescheduleHistory> _reviseRescheduleHistory;
        #region Parameters
        /// <summary>
        /// Work order the request is built for; starts equal to _selectedWorkOrderId, but
        /// GetAssociatedJobs may replace it with the id of a matching associated job.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Work order id exactly as passed in, kept unchanged for the steps even when _workOrderId
        /// is swapped.
        /// </summary>
        private string _selectedWorkOrderId;
        /// <summary>
        /// Status of an existing request; null means a new request, and ExtractParameters turns
        /// Cancel, Return and Reject into null.
        /// </summary>
        private string _rescheduleStatusId;
        private string _vesselId;
        private string _parentId;
        private string _systemAreaId;
        private DateTime _dueDate;
        private string _scheduleTaskId;
        /// <summary>
        /// Optional request id from the caller, used as the fallback for both PorId and
        /// PorRequestId when the header details carry none.
        /// </summary>
        private string _porId;
        private string _componentId;       
        /// <summary>
        /// Top-level parent found by GetParentComponent; the component details, hierarchy and
        /// associated job lookups all depend on it.
        /// </summary>
        private string _parentComponentId;
        private string _parentSystemAreaId;
        private string _frequencyTypeId;
        /// <summary>
        /// Nullable, so an omitted "FrequencyValue" stays null rather than 0.
        /// </summary>
        private int? _frequencyValue;
        /// <summary>
        /// True when opened to acknowledge a request; changes the title, is passed to the summary
        /// step, and routes Finish to AcknowledgeAsync.
        /// </summary>
        private bool _isAcknowledged;
        #endregion Parameters
        /// <summary>
        /// Jobs sharing the parent component and interval, fetched only for new, Draft or
        /// Reschedule requests and handed to the detail step.
        /// </summary>
        List<RescheduleMappedWODetail> _jobs;
        /// <summary>
        /// Loaded during refresh only when the request has no risk assessment yet; given to the
        /// risk assessment step as its starting content.
        /// </summary>
        private Common.Module.ViewModel.PlannedMaintenance.RiskAssessmentViewModel _defaultRiskAssessment;
        /// <summary>
        /// Kept as a field so SaveAsDraft can push this step's data into SharedData even when
        /// another step is current.
        /// </summary>
        private RiskAssessmentWizardStepViewModel _riskAssessmentStep;
        
        /// <summary>
        /// Schedule and JobRescheduleCount values for the vessel, read by GetAssociatedJobs to find
        /// the allowed reschedule count.
        /// </summary>
        private List<VesselAttributeSpecificValue> _vesselSpecificAttributes;

        #region view model change
        /// <summary>
        /// Holds the header of the top parent component (_parentComponentId), not of the component
        /// passed in; stays unset when no component id was given.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        /// <summary>
        /// Gets or sets the ComponentDetail.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                this.Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }
        /// <summary>
        /// After GetHeaderDetails runs this is never null, because an empty view model is assigned
        /// when nothing is found.
        /// </summary>
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// Gets or sets the HeaderDetail.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                this.Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Gets or sets the vesselHeaderDetail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }
            set
            {
                this.Set(() => VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// Ordered by descending Index; set to null when the lookup returns nothing.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Gets or sets the Component Hierarchy
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                this.Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        /// <summary>
        /// As with HeaderDetails, an empty view model is assigned when no actual details are
        /// returned.
        /// </summary>
        private RescheduleActualDetailsViewModel _actualDetails;
        /// <summary>
        /// Gets or sets the ActualDetails
        /// </summary>
        public RescheduleActualDetailsViewModel ActualDetails
        {
            get
            {
                return this._actualDetails;
            }
            set
            {
                this.Set(() => ActualDetails, ref this._actualDetails, value);
            }
        }
        #endregion view model change
        private RelayCommand _saveAsDraftCommand;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the save as draft command.
        /// </summary>
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                // Created on first access without a can-execute predicate, so the command stays
                // enabled; the Validate call inside SaveAsDraft decides whether anything is saved.
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft));
            }
        }


        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RescheduleWorkOrderWizardViewModel class.
        /// </summary>
        public RescheduleWorkOrderWizardViewModel()
            : base("Reschedule Work Order", "Reschedule Work Order", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("RescheduleWorkOrderGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors

        #region Base Override Methods
        /// <summary>
        /// Moves forward only when the current step validates; in view mode nothing is edited, so
        /// validation is skipped.
        /// </summary>
        protected override void Next()
        {
            if ((CurrentStep != null && CurrentStep.Validate()) || this._isViewMode)
            {
                base.Next();
            }
        }
        /// <summary>
        /// Clears the dirty flags of the shared data, of its three collections and each of their
        /// items, of the wizard and of the navigation context, so none of them still reports
        /// changes when base.PrepareCancel runs. AcknowledgeAsync and SaveAttachmentsAndLinks also
        /// call it before closing after a save.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null)
            {
                this.SharedData.ClearIsDirty();

                if (SharedData.Attachments != null)
                {
                    SharedData.Attachments.ClearIsDirty();
                    if (SharedData.Attachments.Any())
                    {
                        SharedData.Attachments.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }

                if (SharedData.SupportingWorkOrders != null)
                {
                    SharedData.SupportingWorkOrders.ClearIsDirty();
                    if (SharedData.SupportingWorkOrders.Any())
                    {
                        SharedData.SupportingWorkOrders.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }

                if (SharedData.ComponentJobHistoryList != null)
                {
                    SharedData.ComponentJobHistoryList.ClearIsDirty();
                    if (SharedData.ComponentJobHistoryList.Any())
                    {
                        SharedData.ComponentJobHistoryList.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
            }

            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            base.PrepareCancel();
        }


        /// <summary>
        /// Refresh the data.
        /// </summary>
        /// <param name="parameter">The parameter passed with this refresh request.</param>
        /// <returns>The async task.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            //-- The shared data must be cleared.
            if (SharedData != null)
            {
                // Setting SharedData to null matters: after the loads, a new request is built only
                // when SharedData is still null.
                SharedData.Cleanup();
                SharedData = null;
            }

            ExtractParameters(parameter);

            // Acknowledge mode takes priority. An existing request that is not Draft or Reschedule
            // reads as approval, except a Pending request opened in view mode, which keeps the
            // plain title. Example: status Pending with view mode false gives "Approve Reschedule
            // Request".
            if (_isAcknowledged)
            {
                this.Description = this.Title = "Acknowledge Reschedule Request";
            }
            else if (!string.IsNullOrWhiteSpace(_rescheduleStatusId)
                && _rescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)
                && _rescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule)
                && (!(!string.IsNullOrWhiteSpace(_rescheduleStatusId) && _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending)) || !this._isViewMode))
            {
                this.Description = this.Title = "Approve Reschedule Request";
            }
            else
            {
                this.Description = this.Title = "Reschedule Work Order";
            }
            // A fresh token replaces any from an earlier refresh, so all loads below share one
            // cancellation scope.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // The three calls here are independent of each other, but this batch must finish
            // before the next: GetComponentDetails reads _parentComponentId, and GetAssociatedJobs
            // later reads the vessel attributes and vessel header.
            await Task.WhenAll(GetVesselHeaderDetail(), GetParentComponent(token), GetVesselSpecificAttributes(token));
            // HeaderDetails from this batch is read by GetAssociatedJobRequest, GetRevisitHistory,
            // GetRescheduleDetailsForEdit and the new-request defaults below.
            await Task.WhenAll(GetHeaderDetails(token), GetComponentDetails(token), GetRescheduleActualDetails(token));
            // Runs before the edit lookup because it may replace _workOrderId, which
            // GetRescheduleDetailsForEdit uses as a fallback.
            await GetAssociatedJobs(token);
            // Must precede the edit lookup, which copies the first history entry's revisit comment
            // into the loaded request.
            await GetRevisitHistory(token);
            await GetRescheduleDetailsForEdit(token);


            // GetRescheduleDetailsForEdit assigns SharedData whenever it runs its lookup, so this
            // branch covers a new request for which that lookup was skipped; after it SharedData
            // is set on every path.
            if (string.IsNullOrWhiteSpace(_rescheduleStatusId) && SharedData == null)
            {
                // OriginalInterval and RequestedInterval both start from the header's interval, so
                // a new request opens with no change requested.
                SharedData = new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail() { PstId = _scheduleTaskId, OriginalInterval = this.HeaderDetails?.IntervalValue }, NavigationContext)
                {
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselId = _vesselId,
                    VesselName = _vesselHeaderDetail?.VesselDetail?.Name,
                    RequestedInterval = HeaderDetails?.IntervalValue.HasValue == true ? HeaderDetails.IntervalValue : null,
                    PjiId = _frequencyTypeId,
                    PwoId = _workOrderId,
                    ParentComponentId = this.ComponentDetails?.ComponentId,
                    ParentSystemAreaId = this.ComponentDetails?.SystemAreaId,
                    IsViewMode = this._isViewMode
                };
            }

            // A Pending request opened in view mode is flagged as a reschedule request; Finish
            // then closes instead of saving.
            if (_isViewMode && _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending))
            {
                SharedData.IsRescheduleRequest = true;
            }
            // The limits are assigned before the two Calculate calls, which derive the allowed
            // ranges from them and the original interval.
            SharedData.MaxCounterExtentionPercentage = _maximumPercentageValue;
            SharedData.MaximumExtensionMonths = _maximumExtendedMonths;
            this.SharedData.CalculateMaximumIntervalDays(this.SharedData.OriginalInterval);
            this.SharedData.CalculateMaximumCounterExtension(this.SharedData.OriginalInterval);
            // Detached again in Cleanup; this handler drives the messages and the close after a
            // save.
            this.SharedData.SaveExecuted += SharedData_SaveExecuted;
            this.SharedData.SetStartMarkDirty();
           // Same test as in SaveAsDraft: a request with no PorRequestId, or one saved without
           // risk assessment entries, gets a default assessment for the vessel with the
           // RescheduleWorkOrder source.
           if (string.IsNullOrWhiteSpace(this.SharedData.PorRequestId) 
                || (!string.IsNullOrWhiteSpace(this.SharedData.PorRequestId) 
                    && (this.SharedData.Entity.RiskAssessment == null || (this.SharedData.Entity.RiskAssessment != null && !this.SharedData.Entity.RiskAssessment.Any()))))
            {
                this._defaultRiskAssessment = new Common.Module.ViewModel.PlannedMaintenance.RiskAssessmentViewModel(this.NavigationContext, SharedData.VesselId, null,EnumsHelper.GetKeyValue(RiskAssessmentSource.RescheduleWorkOrder), SharedData.GetCriticalRA);
                await this._defaultRiskAssessment.Refresh();
            }
            // The old steps are cleaned up before the five new ones are built from the data loaded
            // above; the first step becomes current and selected.
            this.Steps.CleanupItems();
            this.Steps.Clear();
            this.Steps.AddRange(this.CreateItems(NavigationContext));
            RaisePropertyChanged(() => this.Steps);
            this.CurrentStep = Steps.FirstOrDefault();
            this.CurrentStep.IsSelected = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets vessel specific attribute
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            base.AddIsBusy();
            // Only these two attribute types are requested, matching the two lookups in
            // GetAssociatedJobs.
            var vlkIds = new List<string>()
                {
                     EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Schedule),
                     EnumsHelper.GetKeyValue(VesselSpecificAttributeType.JobRescheduleCount),
                };
            // On cancellation _vesselSpecificAttributes keeps its previous value, and the busy
            // counter is released in every case.
            try
            {
                _vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest()
                {
                    VesselId = _vesselId,
                    VlkIds = vlkIds
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
        }


        /// <summary>
        /// Gets the Wizard Items.
        /// </summary>
        /// <param name="navigationContext">The NavigationContext.</param>
        /// <returns>The Wizard Items.</returns>
        protected override IEnumerable<WizardStepViewModel<RescheduleWorkOrderDetailViewModel>> CreateItems(INavigationContext navigationContext)
        {
            // The steps all work on SharedData, so an empty list is returned when it is missing.
            if (this.SharedData != null)
            {
                #region view model change

                // One parameter object is shared by all five steps, carrying the loaded details,
                // the history and the extension limits.
                var rescheduleParameters = new RescheduleWorkOrderParameters
                {
                    ComponentDetails = this.ComponentDetails,
                    ComponentHierarchy = this.ComponentHierarchy,
                    HeaderDetails = this.HeaderDetails,
                    VesselHeaderDetail = this.VesselHeaderDetail,
                    ComponentId = this._componentId,
                    SystemAreaId = this._systemAreaId,
                    IntervalTypeId = this._frequencyTypeId,
                    IntervalValue = this._frequencyValue,
                    ReviseRescheduleHistory = this._reviseRescheduleHistory,
                    SelectedWorkOrderId = this._selectedWorkOrderId,
                    MaxExtensionMonths = _maximumExtendedMonths,
                    MaxExtensionPercentage = _maximumPercentageValue,
                    ActualWorkOrderDetails=this.ActualDetails
                };
                
                
                
                // Create wizard steps
                var rescheduleDetailWizardStepViewModel = new RescheduleDetailWizardStepViewModel(base.NavigationContext, base.SharedData, this.RaiseCommandChanges, rescheduleParameters, this._jobs);
                var supportingJobsWizardStepViewModel = new SupportingJobsWizardStepViewModel(base.NavigationContext, base.SharedData, this.RaiseCommandChanges, rescheduleParameters);
                this._riskAssessmentStep = new RiskAssessmentWizardStepViewModel(base.NavigationContext, base.SharedData,  RaiseCommandChanges, rescheduleParameters)
                {
                    RiskAssessment = _defaultRiskAssessment
                };
                var attachmentsWizardStep = new AttachmentChecklistWizardStepViewModel(base.NavigationContext, base.SharedData, this.RaiseCommandChanges, rescheduleParameters);
                var summaryStep = new RescheduleSummaryWizardStepViewModel(base.NavigationContext, base.SharedData, this.RaiseCommandChanges, rescheduleParameters, _isAcknowledged);
                #endregion view model change


                // The list order is the order the wizard walks: details, supporting jobs, risk
                // assessment, attachments, summary.
                return new List<WizardStepViewModel<RescheduleWorkOrderDetailViewModel>>
                { rescheduleDetailWizardStepViewModel,
                   supportingJobsWizardStepViewModel,
                  _riskAssessmentStep,
                  attachmentsWizardStep,
                  summaryStep
                };
            }
            else
            {
                return new List<WizardStepViewModel<RescheduleWorkOrderDetailViewModel>>();
            }
        }

        /// <summary>
        /// The Finish logic.
        /// </summary>
        /// <returns>The async task.</returns>
        protected override async Task Finish()
        {
            // A Pending request opened in view mode has nothing to save, so Finish only closes.
            if (this.SharedData.IsRescheduleRequest && this.SharedData.IsViewMode)
            {
                this.Close();
            }
            else
            {
                // In acknowledge mode the summary step's acknowledgement flag must be set;
                // otherwise the user sees an info alert and the wizard stays open.
                if (_isAcknowledged)
                {
                    if (this.CurrentStep != null &&
                       this.CurrentStep is RescheduleSummaryWizardStepViewModel && ((RescheduleSummaryWizardStepViewModel)this.CurrentStep).IsAcknowledged)
                    {
                        await this.AcknowledgeAsync();
                    }
                    else
                    {
                        base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Kindly acknowledge the work order.");
                    }
                }
                else
                {
                    // Submitting requires SharedData to validate. A reschedule request is sent as
                    // Pending; otherwise the status already on SharedData is kept.
                    if (this.SharedData != null && this.SharedData.Validate())
                    {
                        if (this.SharedData.IsRescheduleRequest)
                        {
                            this.SharedData.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending);
                        }

                        await this.RequestReschedule();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the acknowledgement with the interval and request ids from SharedData. A cancelled
        /// call leaves response null, so nothing is announced and the wizard stays open.
        /// </summary>
        private async Task AcknowledgeAsync()
        {
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            UpdateResponse<RescheduleWorkOrderDetail> response = null;
            base.AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.AcknowledgeWorkOrderRescheduleRequest(new RescheduleRequest()
                    {
                        IntervalTypeId = this.SharedData.PjiId,
                        IntervalValue = this.SharedData.Interval,
                        PorId = this.SharedData.PorId,
                        PorRequestId = this.SharedData.PorRequestId,
                        RescheduleStatus = this.SharedData.RescheduleStatusId,
                        VesselId = this._vesselId,
                        WorkOrderId = this._workOrderId,
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null)
            {
                base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Reschedule request acknowledged successfully.");
                // Notifies the parent view through the _parentId token, the pending reviews list
                // and reschedule listeners, then clears dirty state before CloseAfterSave.
                Messenger.Default.Send<bool>(true, this._parentId);
                Messenger.Default.Send<bool>(true, "RefreshPendingReviews");
                Messenger.Default.Send<bool>(true, "RescheduleWorkOrderToken");
                this.PrepareCancel();
                this.CloseAfterSave();
            }
        }
         
        /// <summary>
        /// Also refreshes the draft command, but only once it has been created by a first access to
        /// SaveAsDraftCommand.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (null != this._saveAsDraftCommand)
            {
                this._saveAsDraftCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private async Task GetRevisitHistory(CancellationToken cancelToken)
        {
            // Only an existing request, with a header that carries both PorRequestId and PwoId,
            // has a history; otherwise _reviseRescheduleHistory keeps its current value.
            if (this.HeaderDetails != null
                && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorRequestId) && !string.IsNullOrWhiteSpace(this.HeaderDetails.PwoId))
            {
                base.AddIsBusy();
                try
                {
                    this._reviseRescheduleHistory = await base.VMService.DataService.VesselPMSService.GetReviseRescheduleHistory(this.HeaderDetails.PorRequestId, this.HeaderDetails.PwoId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    base.RemoveIsBusy();
                }
            }
        }

        private async Task GetAssociatedJobs(CancellationToken token)
        {
            // Results from an earlier refresh are dropped first, so for any status other than new,
            // Draft or Reschedule, _jobs ends up null.
            if (this._jobs != null)
            {
                this._jobs.Clear();
                this._jobs = null;
            }

            if (string.IsNullOrWhiteSpace(_rescheduleStatusId)
                || _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)
                || _rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reschedule))
            {
                base.AddIsBusy();

                var request = GetAssociatedJobRequest();

                try
                {
                    this._jobs = await base.VMService.DataService.VesselServiceCoreAPI.GetAssociatedJobsToReschedule(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    base.RemoveIsBusy();
                }
            }

            if (this._jobs != null && this._jobs.Any())
            {
                // A cap of 1 applies when the interval type is blank, no attributes were loaded,
                // the interval type matches neither group, or the matching attribute is missing.
                var _maxResheduleCount = 1;

                if (!string.IsNullOrWhiteSpace(this._frequencyTypeId) && this._vesselSpecificAttributes != null && this._vesselSpecificAttributes.Any())
                {
                    // Hours, Days and CalendarYear intervals take the JobRescheduleCount
                    // attribute; CalendarMonths and CalendarWeeks take Schedule.
                    if (this._frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Hours) || this._frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Days) ||
                    this._frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarYear))
                    {
                        var vesselAttributeCalenderRescheduleMaxCount = this._vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.JobRescheduleCount));
                        if (vesselAttributeCalenderRescheduleMaxCount != null)
                        {
                            // The vessel-specific value takes precedence over the global one. If
                            // the text does not parse, TryParse sets the cap to 0, so every job
                            // with a RescheduleCount of 0 or more matches below.
                            int.TryParse(vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue ?? vesselAttributeCalenderRescheduleMaxCount.GlobalValue, out _maxResheduleCount);
                        }
                    }

                    else if (this._frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarMonths) ||
                    this._frequencyTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarWeeks))
                    {
                        var vesselAttributeCalenderRescheduleMaxCount = this._vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Schedule));
                        if (vesselAttributeCalenderRescheduleMaxCount != null)
                        {
                            int.TryParse(vesselAttributeCalenderRescheduleMaxCount.VesselSpecificValue ?? vesselAttributeCalenderRescheduleMaxCount.GlobalValue, out _maxResheduleCount);
                        }

                    }
                }

                // The first job that is postponed with a pending request, has reached the cap, or
                // whose request id equals its own PorId becomes the wizard's work order. Example:
                // with a cap of 2, a job whose RescheduleCount is 2 is picked and its PwoId
                // replaces _workOrderId.
                var selectedJob = _jobs.FirstOrDefault(x => (x.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Postponed) && x.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending))
                || (x.RescheduleCount >= _maxResheduleCount) || (!string.IsNullOrWhiteSpace(x.PorRequestId) && x.PorId == x.PorRequestId));
                    if (selectedJob != null)
                    {
                        this._workOrderId = selectedJob.PwoId;
                    }
            }
        }

        /// <summary>
        /// VesselId comes from the loaded vessel header rather than _vesselId, and RescheduleCount
        /// is taken from the header details, 0 when the header holds no count.
        /// </summary>
        private RescheduleAssociatedJobRequest GetAssociatedJobRequest()
        {
            var request = new RescheduleAssociatedJobRequest()
            {
                VesselId = _vesselHeaderDetail != null && _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null,
                ParentComponentId = _parentComponentId,
                IntervalTypeId = _frequencyTypeId,
                IntervalValue = _frequencyValue
            };

            if (this._headerDetails != null)
            {
                request.RescheduleCount = this._headerDetails.RescheduleCount ?? 0;
            }
            return request;
        }

        /// <summary>
        /// After a successful save, notifies the parent (_parentId token), the pending reviews list
        /// and the work order list with Postponed. It then starts saving links and attachments
        /// without awaiting; that task closes the wizard when it finishes.
        /// </summary>
        private void SharedData_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send(eventArgs.Data, _parentId);
                Messenger.Default.Send(true, "RefreshPendingReviews");
                Messenger.Default.Send<JobStatus?>(JobStatus.Postponed, "WorkOrderRefreshToken");
                Task saveVesselAssociation = SaveAttachmentsAndLinks();
            }
            else
            {
                // A failed or missing save result only releases the busy counter and leaves the
                // wizard open.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The finally block runs even when a save throws, so once this starts the dirty flags are
        /// cleared and the wizard closes in every case.
        /// </summary>
        private async Task SaveAttachmentsAndLinks()
        {
            base.AddIsBusy();
            try
            {
                if (this.SharedData != null)
                {
                    // A module link is saved only when a related record was chosen through
                    // SelectedVdiId.
                    if (!string.IsNullOrWhiteSpace(this.SharedData.SelectedVdiId))
                    {
                        await this.SaveVesModuleAssociation();
                    }

                    if (this.SharedData.Attachments != null)
                    {
                        // Attachments are stored under PorRequestId.
                        await this.SaveAttachments(this.SharedData.PorRequestId, this.SharedData.Attachments);
                    }
                }
            }
            finally
            {
                base.RemoveIsBusy();
                this.PrepareCancel();
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Save Vessel Module Association Mapping.
        /// </summary>
        /// <returns>Async task for saving module association.</returns>
        private async Task SaveVesModuleAssociation()
        {
            // Links this request (PorRequestId, else PorId) as a PWO source to the selected ICR
            // record; VmaId comes from LinkedDrydockDetail when one exists, otherwise it is null.
            var request = new VesselModuleAssociationRequest
            {
                SourcePkId = this.SharedData?.PorRequestId ?? this.SharedData?.PorId,
                ModuleAssociations = new List<VesModuleAssociationDetail> 
                { 
                    new VesModuleAssociationDetail 
                    {
                        VmaId = this.SharedData.LinkedDrydockDetail != null ? this.SharedData.LinkedDrydockDetail.VmaId : null,
                        VesId = this._vesselId,
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PlannedMaintenance),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PWO),
                        SourceId =  this.SharedData?.PorRequestId ?? this.SharedData?.PorId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ICR),
                        RelatedId=this.SharedData.SelectedVdiId,
                        IsDeleted = false,
                    },
                }
            };

            // A default token can never be cancelled, so this call does not follow the wizard's
            // current token.
            CancellationToken token = new CancellationToken();
            try
            {
                if (request != null && request.ModuleAssociations != null && request.ModuleAssociations.Any())
                {
                    UpdateResponse<bool> response = await base.VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
                }
            }
            catch (OperationCanceledException) { }
        }        

        /// <summary>
        /// Save Attachments.
        /// </summary>
        /// <param name="requestId">Request Id.</param>
        /// <param name="attachments">Attachments.</param>
        /// <returns>Async task for saving attachments.</returns>
        private async Task SaveAttachments(string requestId, DocumentDetailCollectionViewModel attachments)
        {
            try
            {
                // The upload is skipped when there are no attachments or when the vessel id or
                // request id is blank.
                if (attachments != null && attachments.Any() && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(requestId))
                {
                    await attachments.UploadAttachments(this._vesselId, requestId, DocumentCategory.RescheduleWorkOrder);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Copies the current step's edits into SharedData first, since only the detail and risk
        /// assessment steps are updated this way here, then marks the request Draft.
        /// </summary>
        private void SaveAsDraft()
        {
            if (this.SharedData != null && this.SharedData.Validate())
            {
                if (this.CurrentStep != null && this.CurrentStep is RescheduleDetailWizardStepViewModel && (RescheduleDetailWizardStepViewModel)this.CurrentStep != null)
                {
                    ((RescheduleDetailWizardStepViewModel)this.CurrentStep).UpdateSharedObject();
                }
                if (this.CurrentStep != null && this.CurrentStep is RiskAssessmentWizardStepViewModel && (RiskAssessmentWizardStepViewModel)this.CurrentStep != null)
                {
                    ((RiskAssessmentWizardStepViewModel)this.CurrentStep).UpdateSharedObject();
                }

                this.SharedData.RescheduleStatusId = EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft);

                // For a request without a saved risk assessment, the risk step's data is copied
                // even when that step is not current, so the default assessment is part of the
                // draft.
                if (string.IsNullOrWhiteSpace(this.SharedData.PorRequestId)
                    || (!string.IsNullOrWhiteSpace(this.SharedData.PorRequestId)
                        && (this.SharedData.Entity.RiskAssessment == null || (this.SharedData.Entity.RiskAssessment != null && !this.SharedData.Entity.RiskAssessment.Any()))))
                {
                    this._riskAssessmentStep.UpdateSharedObject();
                }


                // Not awaited, because the command handler is synchronous; the outcome arrives
                // through SaveExecuted.
                RequestReschedule();
            }
        }

        /// <summary>
        /// Copies the collections edited in the steps into SharedData.Entity before Save. A
        /// non-empty ComponentJobHistoryList replaces MappedWorkOrder; an empty one leaves
        /// MappedWorkOrder as it was.
        /// </summary>
        private async Task RequestReschedule()
        {
            if (this.SharedData != null)
            {
                if (this.SharedData.Entity != null && this.SharedData.ComponentJobHistoryList != null && this.SharedData.ComponentJobHistoryList.Any())
                {
                    if (this.SharedData.Entity.MappedWorkOrder == null)
                    {
                        this.SharedData.Entity.MappedWorkOrder = new List<RescheduleLinkedWorkOrder>();
                    }
                    this.SharedData.Entity.MappedWorkOrder.Clear();
                    this.SharedData.Entity.MappedWorkOrder.AddRange(this.SharedData.ComponentJobHistoryList.Select(x => x.Entity).ToList());
                }

                if (this.SharedData.Entity != null && this.SharedData.SupportingWorkOrders != null && this.SharedData.SupportingWorkOrders.Any())
                {
                    if (this.SharedData.Entity.SupportingWorkOrders == null)
                    {
                        this.SharedData.Entity.SupportingWorkOrders = new List<UnplannedWorkOrderDetail>();
                    }

                    this.SharedData.Entity.SupportingWorkOrders.Clear();
                    // On approval, each recurring supporting order gets a number of orders to
                    // create, covering the span from its own due date to the latest new due date
                    // of the rescheduled orders.
                    if(this.SharedData.IsApprove)
                    {
                        // With no orders to reschedule this is null, and a recurring order then
                        // gets a count of 0, as it does for a recurrence value of zero.
                        var estMaxRescDate = this.SharedData.Entity.WorkOrdersToReschedule == null || (this.SharedData.Entity.WorkOrdersToReschedule != null
                        && !this.SharedData.Entity.WorkOrdersToReschedule.Any()) ? null : this.SharedData.Entity.WorkOrdersToReschedule.Select(x => x.NewDueDate).Max();
                        this.SharedData.SupportingWorkOrders.ToList().ForEach(x =>
                        {
                            if (x.IsRecurrence)
                            {
                                // One unit of CalendarWeeks counts as 7 days and one unit of
                                // CalendarMonths as 30; any other interval counts as 1.
                                var intervalValue = x.RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarWeeks) ? 7 : x.RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarMonths) ? 30 : 1;
                                // Example: a latest new due date 90 days after the order's
                                // DueDate, with a recurrence of 2 CalendarWeeks, gives 90 / (2 ×
                                // 7).
                                x.NoOfWorkOrderToCreate = (estMaxRescDate.HasValue && x.RecurrenceValue > 0) ? (((estMaxRescDate - x.DueDate).Value.Days) / (x.RecurrenceValue * intervalValue)) : 0;
                            }
                        });
                       
                    }
                    this.SharedData.Entity.SupportingWorkOrders.AddRange(this.SharedData.SupportingWorkOrders.Select(x => x.Entity).ToList());
                    if (this.SharedData.Entity.SupportingWorkOrders != null && this.SharedData.Entity.SupportingWorkOrders.Any())
                    {
                        // Ids beginning "TempSWOId_" exist only in the wizard; clearing them sends
                        // those supporting orders to Save without an id.
                        this.SharedData.Entity.SupportingWorkOrders
                            .Where(x => !string.IsNullOrWhiteSpace(x.WorkOrderId) && x.WorkOrderId.StartsWith("TempSWOId_"))
                            .ToList().ForEach(y => y.WorkOrderId = null);
                    }
                }
              
                // The result is reported through the SaveExecuted event, handled in
                // SharedData_SaveExecuted.
                await this.SharedData.Save();
            }
        }

        /// <summary>
        /// Resolves the top-level parent of _componentId; on cancellation _parentComponentId keeps
        /// its previous value.
        /// </summary>
        private async Task GetParentComponent(CancellationToken token)
        {
            base.AddIsBusy();
            try
            {
                _parentComponentId = await VMService.DataService.VesselServiceCoreAPI.GetTopParentComponent(new GetTopParentComponentRequest() { VesselId = _vesselId, ComponentId = _componentId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Skips the lookup when no component was passed in, but looks up _parentComponentId, so
        /// ComponentDetails describes the top parent. The hierarchy is loaded only after details
        /// are found.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            base.AddIsBusy();
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(this._parentComponentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                this._parentSystemAreaId = componentDetail.SystemAreaId;
                await GetComponentHierarchy(cancelToken);
            }
        }

        private async Task GetRescheduleDetailsForEdit(CancellationToken cancelToken)
        {
            // Runs when a status was passed, when the header shows an existing request
            // (PorRequestId, PorId and RescheduleStatusId all set), or in view or acknowledge mode
            // with a PorId.
            if (!string.IsNullOrWhiteSpace(_rescheduleStatusId)
                || (this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorRequestId) 
                    && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorId) && !string.IsNullOrWhiteSpace(this.HeaderDetails.RescheduleStatusId))
                || ((this._isViewMode || this._isAcknowledged) && !string.IsNullOrWhiteSpace(this._porId)))
            {
                RescheduleWorkOrderDetail response = null;
                try
                {
                    // Header values take priority, and each field falls back to a passed
                    // parameter; _porId serves as the fallback for both PorId and PorRequestId.
                    var request = new RescheduleRequest()
                    {
                        PorId = this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorId) ? this.HeaderDetails.PorId : this._porId,
                        PorRequestId = this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorRequestId) ? this.HeaderDetails.PorRequestId : this._porId,
                        RescheduleStatus = _rescheduleStatusId ?? (this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.RescheduleStatusId) ? this.HeaderDetails.RescheduleStatusId : null),
                        VesselId = this._vesselId,
                        WorkOrderId = this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.PwoId) ? this.HeaderDetails.PwoId : this._workOrderId
                    };
                    response = await base.VMService.DataService.VesselPMSService.GetRescheduleWorkOrderForEdit(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy counter is released after the lookup whether it completed or was
                    // cancelled.
                    base.RemoveIsBusy();
                }

                // Takes the comment of the first history entry only.
                if (this._reviseRescheduleHistory != null && this._reviseRescheduleHistory.Any() && response != null)
                {
                    response.RevisitComment = this._reviseRescheduleHistory.FirstOrDefault().RevisitComment;
                }
                if (response != null)
                {
                    // Extensions stored in months are converted to days before the view model is
                    // built.
                    ConvertedMonthsToDays(response);

                    SharedData = new RescheduleWorkOrderDetailViewModel(response, NavigationContext)
                    {
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId,
                        VesselName = _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
                        ParentComponentId = this.ComponentDetails?.ComponentId,
                        ParentSystemAreaId = this.ComponentDetails?.SystemAreaId,
                        IsViewMode = this._isViewMode
                    };
                }
                else
                {
                    // When the lookup returns nothing, a fresh request is built with the same
                    // fields RefreshAsync uses for a new request.
                    SharedData = new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail() { PstId = _scheduleTaskId, OriginalInterval = this.HeaderDetails?.IntervalValue }, NavigationContext)
                    {
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId,
                        VesselId = _vesselId,
                        VesselName = _vesselHeaderDetail?.VesselDetail?.Name,
                        RequestedInterval = this.HeaderDetails?.IntervalValue.HasValue == true ? HeaderDetails.IntervalValue : null,
                        PjiId = _frequencyTypeId,
                        PwoId = _workOrderId,
                        ParentComponentId = this.ComponentDetails?.ComponentId,
                        ParentSystemAreaId = this.ComponentDetails?.SystemAreaId,
                        IsViewMode = this._isViewMode
                    };
                }
            }
        }

        /// <summary>
        /// Converted Months to Days.
        /// </summary>
        /// <param name="response">Reschedule WO details.</param>
        private void ConvertedMonthsToDays(RescheduleWorkOrderDetail response)
        {
            // Example: a CalendarMonths interval with ExtendedBy 2 gives 60; other interval types
            // are left unchanged.
            var noOfDays = 30;
            if (response != null && !string.IsNullOrWhiteSpace(response.PjiId) && response.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarMonths))
            {
                response.ExtendedBy = response.ExtendedBy * noOfDays;
                response.ApprovedExtendedBy = response.ApprovedExtendedBy * noOfDays;
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            base.AddIsBusy();
            // Starts as an empty list, so a skipped or cancelled lookup ends in the null
            // assignment below.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId)
                    && !string.IsNullOrWhiteSpace(this._parentComponentId))
                {
                    var request = new GetComponentHierarchyRequest()
                    {
                        VesselId = this._vesselId,
                        ComponentId = _parentComponentId,
                        SystemAreaId = null
                    };
                    componentHierarchy = await base.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Entries are wrapped in reverse Index order.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>((componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, base.NavigationContext))));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// True only when header details exist and their due-date interval type is running hours.
        /// </summary>
        private bool CheckIsRunningHours()
        {
            return this._headerDetails != null && this._headerDetails.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours);
        }

        private async Task GetHeaderDetails(CancellationToken token)
        {
            base.AddIsBusy();
            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await base.VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (headerDetails != null)
            {
                if (!string.IsNullOrWhiteSpace(headerDetails.IntervalTypeShortName))
                {
                    // The short interval name is trimmed before the header view model is built
                    // from it.
                    headerDetails.IntervalTypeShortName = headerDetails.IntervalTypeShortName.Trim();
                }
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext);
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The five keys read without a ContainsKey check are required; a missing one makes the
        /// indexer throw KeyNotFoundException. A parameter that is not a dictionary leaves every
        /// field as an earlier refresh set it.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Both ids start equal; only _workOrderId may change later.
                    this._workOrderId =
                    this._selectedWorkOrderId = (string)param["WorkOrderId"];
                    this._parentId = (string)param["ParentId"];
                    this._dueDate = Convert.ToDateTime(param["DueDate"]);
                    this._scheduleTaskId = (string)param["ScheduleTaskId"];
                    this._porId = param.ContainsKey("PorId") ? (string)param["PorId"] : null;
                    this._vesselId = (string)param["VesselId"];
                    this._componentId = param.ContainsKey("ComponentId") ? (string)param["ComponentId"] : null;
                    this._systemAreaId = param.ContainsKey("SystemAreaKey") ? (string)param["SystemAreaKey"] : null;
                    this._rescheduleStatusId = param.ContainsKey("RescheduleStatus") ? (string)param["RescheduleStatus"] : null;

                    // From here on, cancelled, returned and rejected requests are handled like new
                    // requests.
                    if(this._rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Cancel)
                        || this._rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Return)
                        || this._rescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reject))
                    {
                        this._rescheduleStatusId = null;
                    }

                    this._frequencyTypeId = param.ContainsKey("FrequencyTypeId") ? (string)param["FrequencyTypeId"] : null;
                    // The value must be a boxed int or null; unboxing any other numeric type
                    // throws.
                    this._frequencyValue = param.ContainsKey("FrequencyValue") ? (int?)param["FrequencyValue"] : null;
                    this._isAcknowledged = param.ContainsKey("IsAcknowledged") ? (bool)param["IsAcknowledged"] : false;
                    this._isViewMode = param.ContainsKey("IsViewMode") ? (bool)param["IsViewMode"] : false;
                    // Convert.ToInt32 accepts numeric or string values here, unlike the direct
                    // casts above.
                    this._maximumPercentageValue = param.ContainsKey("PercentageValue") ? Convert.ToInt32(param["PercentageValue"]) : 0;
                    this._maximumExtendedMonths = param.ContainsKey("MonthValue") ? Convert.ToInt32(param["MonthValue"]) : 0;
                }
            }
        }

        /// <summary>
        /// Reuses the existing header view model and only points it at the current vessel; this
        /// load takes no cancellation token.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            base.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            base.RemoveIsBusy();
        }

        private async Task GetRescheduleActualDetails(CancellationToken token)
        {
            base.AddIsBusy();
            RescheduleActualDetails details = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    details = await base.VMService.DataService.VesselPMSService.GetWORescheduleActualDetails(_workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (details != null)
            {
                ActualDetails = new RescheduleActualDetailsViewModel(details, NavigationContext);
            }
            else
            {
                ActualDetails = new RescheduleActualDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The SaveExecuted handler is detached before SharedData is cleaned up, then each loaded
        /// view model and list is released and set to null before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SharedData != null)
            {
                this.SharedData.SaveExecuted -= SharedData_SaveExecuted;
                this.SharedData.Cleanup();
                this.SharedData = null;
            }

            if (this._reviseRescheduleHistory != null)
            {
                this._reviseRescheduleHistory.Clear();
                this._reviseRescheduleHistory = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (this._headerDetails != null)
            {
                this._headerDetails.Cleanup();
                this._headerDetails = null;
            }
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }
            if (this._jobs != null)
            {
                this._jobs.Clear();
                this._jobs = null;
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_defaultRiskAssessment != null)
            {
                _defaultRiskAssessment.Cleanup();
                _defaultRiskAssessment = null;
            }
            if (this._actualDetails != null)
            {
                _actualDetails.Cleanup();
                _actualDetails = null;
            }
            base.Cleanup();
        }
        #endregion Base Override Methods
    }
}
