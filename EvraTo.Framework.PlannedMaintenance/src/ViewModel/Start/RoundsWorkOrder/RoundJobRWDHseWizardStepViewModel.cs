/*
 * Runs the risk and safety step of a rounds work-order reporting wizard. When the step is
 * selected, it loads the current user and builds two tabs, an HSE risk assessment tab and a safety
 * precautions tab, and each tab loads its own data. Validate blocks moving forward when the shared
 * data says HSE is required. GoNext copies the tabs' risk assessment and selected precautions into
 * the shared RoundsReportWorkOrderViewModel. SaveStepDataAsync later saves both, once for the job
 * and once for a work order history record. The history save for precautions reads the list that
 * GoNext stored in the shared data, so GoNext must have run with at least one selection before
 * that save can succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    ///  Wizard Step for HSE and Safety Precautions.
    /// </summary>
    public class RoundJobRWDHseWizardStepViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {
        /// <summary>
        /// ExternalChanges
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Navigation parameters
        /// </summary>
        private PMSNavigationParameter _parameters;

        /// <summary>
        /// The HSE assessment tab
        /// </summary>
        private LinkHseAssessmentTabViewModel _hseTab;

        /// <summary>
        /// The safety precautions tab
        /// </summary>
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;

        /// <summary>
        /// Gets and sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        /// <summary>
        /// Backing field for the header; Cleanup releases it and sets it back to null.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets and sets the tab items.
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => this.TabItems, ref _tabItems, value); }
        }
        /// <summary>
        /// Backing field that also marks whether the tabs exist: InitialiseTabs builds them only
        /// while it is null, and Cleanup resets it, so selecting the step again after Cleanup would
        /// build fresh tabs.
        /// </summary>
        private TabCollectionViewModel _tabItems;

        /// <summary>
        /// Gets and sets if the step is in view mode.
        /// </summary>
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Gets and sets the logged in user.
        /// </summary>
        public User LoggedInUser
        {
            get { return _loggedInUser; }
            set { Set(() => this.LoggedInUser, ref _loggedInUser, value); }
        }
        /// <summary>
        /// Read directly by GetStepDataAsync, so the user is fetched only once per instance unless
        /// this field is cleared.
        /// </summary>
        private User _loggedInUser;

        /// <summary>
        /// Initializes the instance of <see cref="RoundJobRWDHseWizardStepViewModel"/>
        /// </summary>
        /// <param name="context">The context of the navigation.</param>
        /// <param name="raiseCommandChangesAction">Action to invoke to inform the application that a command action criteria has been modified.</param>
        /// <param name="stepNumber">step number</param>
        /// <param name="parameters">parameters for navigation</param>
        /// <param name="sharedData">sharedata for rounds report work order</param>
        public RoundJobRWDHseWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, int stepNumber, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedData)
            : base(context, "Risk and Safety", raiseCommandChangesAction, sharedData, stepNumber)
        {
            // Kept for InitialiseTabs, which reads VesselId and JobId from it; it must be non-null
            // by the time the step is selected.
            this._parameters = parameters;
        }

        /// <summary>
        /// Parameter-free constructor for design time data access.
        /// </summary>
        public RoundJobRWDHseWizardStepViewModel()
           : base(NavigationContext.DesignContext(), "Risk and Safety", null, null, 2)
        {
            // The design-time base call passes null shared data and step 2, so only the static tab
            // list is built here and no data service is touched.
            if (IsInDesignMode)
            {
                TabItems = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[] { new LinkHseAssessmentTabViewModel(), new SafetyPrecautionsTabViewModel() });
            }
        }

        /// <summary>
        /// Validates the step.
        /// </summary>
        /// <returns>True if the step is valid.</returns>
        public override bool Validate()
        {
            bool isValid = true;
            // When HSE is not required, only the base validation decides the result.
            if (SharedData.IsHSERequired)
            {
                // Both checks read the live tab view models, not SharedData, so they reflect
                // unsaved edits; if the tabs have not finished loading, both fields are null and
                // validation fails.
                isValid = ValidateSafetyPrecautions() && ValidateHse();
                if (!isValid)
                {
                    VMService.DialogService.Alert("HSE and safety precautions are mandatory before proceeding to the next step.");
                }
                // The acknowledgement check runs only after content validation passes, so at most
                // one alert is shown per call.
                if (isValid && !SharedData.IsHseAndSafetyPrecautionsAcknowledged)
                {
                    VMService.DialogService.Alert("Review and Acknowledge HSE and Safety Pacautions.");
                    isValid = false;
                }
            }
            // The non-short-circuit & makes base.Validate() run even when this step is already
            // invalid, so any base-level side effects still happen.
            return base.Validate() & isValid;
        }

        /// <summary>
        /// Copies the risk assessment and safety precautions to the shared data and moves to the next step.
        /// </summary>
        public override void GoNext()
        {
            // Nothing is copied when TabItems is still null, but base.GoNext() below is still
            // called.
            if (SharedData != null && TabItems != null)
            {
                // TabItems is filled by an async load when the step is selected; until that load
                // has finished there is nothing to copy.
                foreach (TabItemViewModel tab in TabItems)
                {
                    if (tab is LinkHseAssessmentTabViewModel)
                    {
                        var hseTab = tab as LinkHseAssessmentTabViewModel;
                        // A tab without a loaded risk assessment leaves the previous values in
                        // SharedData untouched.
                        if (hseTab != null && hseTab.RiskAssessment != null)
                        {
                            // The list reference is shared with the tab rather than rebuilt, so
                            // later edits in the tab stay visible through SharedData.
                            SharedData.WorkActivityList = hseTab.RiskAssessment.WorkActivityList;
                            SharedData.RiskColor = hseTab.RiskAssessment.RiskColor;
                            SharedData.RiskDesription = hseTab.RiskAssessment.RiskDesription;
                        }
                    }
                    else if (tab is SafetyPrecautionsTabViewModel)
                    {
                        var safetyTab = tab as SafetyPrecautionsTabViewModel;
                        if (safetyTab != null && safetyTab.SafetyPrecaution != null && safetyTab.SafetyPrecaution.SafetyPrecautionList != null && safetyTab.SafetyPrecaution.SafetyPrecautionList.Any())
                        {
                            // SelectedSafetyPrecautions is replaced only when at least one item is
                            // selected; with none selected it keeps whatever an earlier pass
                            // stored, which may be null.
                            if (safetyTab.SafetyPrecaution.SafetyPrecautionList.Any(s => s.IsSelected))
                            {
                                // A new collection is created on each pass, so going back and
                                // forward again does not pile up duplicates from earlier passes.
                                SharedData.SelectedSafetyPrecautions = new SpecialisedObservableCollection<SafetyPrecautionWrapper>(NavigationContext);
                                SharedData.SelectedSafetyPrecautions.AddRange(safetyTab.SafetyPrecaution.SafetyPrecautionList.Where(s => s.IsSelected));
                            }
                            // The "other" flag and text are copied whenever the list has items,
                            // even if nothing in it is selected.
                            SharedData.IsOtherSafetyPrecautionSelected = safetyTab.SafetyPrecaution.IsOtherSafetyPrecautionEnabled;
                            SharedData.OtherSafetyPrecaution = safetyTab.SafetyPrecaution.OtherSafetyPrecaution;
                        }
                    }
                }
            }
            base.GoNext();
        }

        /// <summary>
        /// Invoked when the viewmodel is selected  
        /// </summary>
        protected override void OnSelected()
        {
            // The task is not awaited, so base.OnSelected() runs before the user and tabs are
            // ready, and TabItems may stay null briefly after selection.
            Task stepDataTask = GetStepDataAsync();
            base.OnSelected();
        }

        /// <summary>
        /// Loads the logged in user and initialises the tabs.
        /// </summary>
        private async Task GetStepDataAsync()
        {
            if (_loggedInUser == null)
            {
                try
                {
                    // A cancelled fetch is ignored and LoggedInUser stays null, but the tabs are
                    // still built below.
                    LoggedInUser = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                }
            }
            InitialiseTabs();
        }

        /// <summary>
        /// Creates the HSE and safety precautions tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabItems == null)
            {
                // One parameter object is shared by both tabs. The risk assessment is keyed to the
                // rounds job (SourceId = JobId), and ParentId is this step's ID.
                var tabParameters = new PMSNavigationParameter
                {
                    VesselId = _parameters.VesselId,
                    ParentId = ID,
                    SourceId = _parameters.JobId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.RoundsJob),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.Job),
                    IsInViewMode = IsInViewMode
                };
                // ExternalChanges is copied into each tab when the tab is created, so assigning
                // this step's ExternalChanges afterwards does not reach existing tabs.
                _hseTab = new LinkHseAssessmentTabViewModel(NavigationContext, tabParameters) { ExternalChanges = ExternalChanges };
                _safetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext, tabParameters) { ExternalChanges = ExternalChanges };
                // The tabs are published to TabItems before Refresh starts their loads, so the
                // view can bind to them while their data is still loading.
                TabItems = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[] { _hseTab, _safetyPrecautionsTab });
                _hseTab.Refresh(tabParameters);
                _safetyPrecautionsTab.Refresh(tabParameters);
            }
        }

        /// <summary>
        /// Saves the risk assessment and safety precautions for the job and the work order history.
        /// </summary>
        /// <param name="parentWorkOrderHistoryId">The parent work order history id.</param>
        public async Task SaveStepDataAsync(string parentWorkOrderHistoryId)
        {
            if (_hseTab != null)
            {
                if (_hseTab.RiskAssessment != null)
                {
                    // Both flags start false, so a cancellation before a save finishes is reported
                    // as a failure for that save.
                    bool riskAssessmentSavedForJob = false;
                    bool riskAssessmentSavedForHistory = false;
                    try
                    {
                        SaveRiskAssessmentDetailRequest riskAssessmentToSaveForJob = _hseTab.RiskAssessment.GetSaveRequest();
                        // The job save must come first. The next line switches the assessment's
                        // source to the work order history, and the second GetSaveRequest builds
                        // its request from that new source.
                        riskAssessmentSavedForJob = await SaveRiskAssessment(riskAssessmentToSaveForJob);
                        // This changes the tab's risk assessment in place, so after this method
                        // the tab points at the history record, not the job.
                        _hseTab.SetSourceAndSourceTypeIdForRA(parentWorkOrderHistoryId, EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderHistory));
                        SaveRiskAssessmentDetailRequest riskAssessmentToSaveForHistory = _hseTab.RiskAssessment.GetSaveRequest();
                        // If the job save is cancelled, control jumps to the catch and this
                        // history save never runs; both error messages are then shown.
                        riskAssessmentSavedForHistory = await SaveRiskAssessment(riskAssessmentToSaveForHistory);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // Example: job save true and history save false gives only the "for work order
                    // history" error, because each flag is checked on its own.
                    if (riskAssessmentSavedForJob & riskAssessmentSavedForHistory)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Risk assessment details saved successfully.");
                    }
                    else
                    {
                        if (!riskAssessmentSavedForJob)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save risk assessment details for job.");
                        }
                        if (!riskAssessmentSavedForHistory)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save risk assessment details for work order history.");
                        }
                    }
                }
            }
            if (_safetyPrecautionsTab != null)
            {
                bool safetyPrecautionSavedForJob = false;
                bool safetyPrecautionSavedForHistory = false;
                try
                {
                    // With no loaded precautions, the job flag stays false and the job failure
                    // message is shown.
                    if (_safetyPrecautionsTab.SafetyPrecaution != null)
                    {
                        MappedSafetyPrecautionRequest request = _safetyPrecautionsTab.SafetyPrecaution.GetSaveRequest();
                        if (request != null)
                        {
                            safetyPrecautionSavedForJob = await SaveSafetyPrecautionForJob(request);
                        }
                        else
                        {
                            // A null request means there is nothing to save for the job, so it
                            // counts as success.
                            safetyPrecautionSavedForJob = true;
                        }
                    }
                    // SelectedSafetyPrecautions is only set by GoNext when something was selected;
                    // if it is null, the history flag stays false and the history error is shown.
                    if (SharedData != null && SharedData.SelectedSafetyPrecautions != null)
                    {
                        safetyPrecautionSavedForHistory = await SaveSafetyPrecautionForHistory(parentWorkOrderHistoryId);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                // Each half is reported on its own, in the same way as the risk assessment result
                // above.
                if (safetyPrecautionSavedForJob & safetyPrecautionSavedForHistory)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Safety precaution details saved successfully.");
                }
                else
                {
                    if (!safetyPrecautionSavedForJob)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save safety precaution details for job.");
                    }
                    if (!safetyPrecautionSavedForHistory)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save safety precaution details for work order history.");
                    }
                }
            }
        }

        /// <summary>
        /// Checks that at least one safety precaution is selected.
        /// </summary>
        /// <returns>True if valid.</returns>
        private bool ValidateSafetyPrecautions()
        {
            // Passes only when the tab is loaded and at least one precaution is selected; the
            // free-text "other" precaution alone does not satisfy it.
            return _safetyPrecautionsTab != null
                && _safetyPrecautionsTab.SafetyPrecaution != null
                && _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList != null
                && _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Checks that the risk assessment has at least one work activity that is not deleted.
        /// </summary>
        /// <returns>True if valid.</returns>
        private bool ValidateHse()
        {
            // Deleted activities stay in the list marked IsDeleted, so a list holding only deleted
            // entries fails this check.
            return _hseTab != null
                && _hseTab.RiskAssessment != null
                && _hseTab.RiskAssessment.WorkActivityList != null
                && _hseTab.RiskAssessment.WorkActivityList.Any(x => !x.IsDeleted);
        }

        /// <summary>
        /// Saves the risk assessment.
        /// </summary>
        /// <param name="request">The save request.</param>
        /// <returns>True if saved.</returns>
        private async Task<bool> SaveRiskAssessment(SaveRiskAssessmentDetailRequest request)
        {
            // The busy counter goes up before the call and always comes down in finally, even when
            // the call throws.
            AddIsBusy();
            UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    // CancellationToken.None means the call is never cancelled from here. An
                    // OperationCanceledException raised inside is not caught in this method and
                    // reaches the try block in SaveStepDataAsync.
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveRiskAssessmentDetail(request, CancellationToken.None);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
            // No request, no response, or a false result all give false.
            return response != null && response.Result;
        }

        /// <summary>
        /// Saves the safety precautions for the job.
        /// </summary>
        /// <param name="request">The save request.</param>
        /// <returns>True if saved.</returns>
        private async Task<bool> SaveSafetyPrecautionForJob(MappedSafetyPrecautionRequest request)
        {
            AddIsBusy();
            UpdateResponse<bool> response = null;
            try
            {
                // A blank SourceId skips the service call and returns false, which the caller
                // reports as a job save failure.
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveMappedSafetyPrecaution(request, CancellationToken.None);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response != null && response.Result;
        }

        /// <summary>
        /// Saves the selected safety precautions for the work order history.
        /// </summary>
        /// <param name="parentWorkOrderHistoryId">The parent work order history id.</param>
        /// <returns>True if saved.</returns>
        private async Task<bool> SaveSafetyPrecautionForHistory(string parentWorkOrderHistoryId)
        {
            // The busy counter is raised before the request is built; the finally block that
            // lowers it only covers the service call.
            AddIsBusy();
            var request = new MappedSafetyPrecautionRequest
            {
                SourceId = parentWorkOrderHistoryId,
                MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory),
                SafetyPrecautionList = new List<MappedSafetyPrecautionResponse>()
            };
            // Each precaution stored by GoNext is copied with the history ID as its source. Its
            // existing PspId and vessel ID are kept, and PspValue carries its IsSelected flag.
            SharedData.SelectedSafetyPrecautions.ToList().ForEach(s =>
            {
                // A comment is sent only for the "Other" attribute; every other attribute sends
                // null even if its wrapper holds a comment.
                request.SafetyPrecautionList.Add(new MappedSafetyPrecautionResponse
                {
                    PspId = s.PspId,
                    PspSourceId = parentWorkOrderHistoryId,
                    VesId = s.VesId,
                    MlaIdAttribute = s.AttributeId,
                    MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory),
                    PspValue = s.IsSelected,
                    PspComment = s.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other) ? s.PspComment : null
                });
            });
            UpdateResponse<bool> response = null;
            try
            {
                // SourceId comes from parentWorkOrderHistoryId, so a blank history ID skips the
                // call and returns false.
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveMappedSafetyPrecaution(request, CancellationToken.None);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response != null && response.Result;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // Only the header and the tab collection are cleaned up here; the _hseTab and
            // _safetyPrecautionsTab fields are not set back to null.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_tabItems != null)
            {
                // The two tabs are released through the collection that holds them, not one by
                // one.
                _tabItems.Cleanup();
                _tabItems = null;
            }
            base.Cleanup();
        }
    }
}
