/*
 * Drives one wizard step that gathers HSE risk assessment and safety precaution data for a
 * reported work order, shown as a set of tabs. The constructor starts an unawaited load that
 * fetches the current user, builds the tabs once and refreshes each with a single navigation
 * parameter built from the shared ReportWorkOrderViewModel. Validate checks the tabs' selections
 * and the acknowledgement flag, GoNext copies tab results into the shared data, and
 * SaveStepDataAsync later persists HSE and safety precautions. Because tab creation is
 * asynchronous, every method that reads a tab field checks it for null first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class RiskAssessmentWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Tab view models stay null until InitialiseTabs runs; _cowTab is created only when a work
        /// planning id exists, and _linksTab only when it does not, so at most one of the two is
        /// ever set.
        /// </summary>
        private LinkHseAssessmentTabViewModel _hseTab;
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;
        private ControlOfWorkDetailsTabViewModel _cowTab;
        private ReportWorkDoneLinksTabViewModel _linksTab;

        /// <summary>
        /// Taken from the shared data at construction; a non-blank value changes which tabs exist,
        /// adds work order fields to the refresh parameters and skips e-permit validation.
        /// </summary>
        private string _workPlanningId;
        /// <summary>
        /// In view mode Validate accepts the step as soon as HSE is acknowledged, and no selection
        /// alerts are shown.
        /// </summary>
        private bool _isInViewMode;

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        private ComponentSearchResponseViewModel _componentDetail;
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get => _componentDetail;
            set => Set(() => ComponentDetail, ref _componentDetail, value);
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        private User _loggedInUser;
        public User LoggedInUser
        {
            get => _loggedInUser;
            set => Set(() => LoggedInUser, ref _loggedInUser, value);
        }

        private TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        #region Command
        /// <summary>
        /// Backing field for the lazily created command; Cleanup nulls it, so a later read of the
        /// property builds a fresh RelayCommand.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion

        /// <summary>
        /// Only the work planning id and view mode are captured here; SharedData itself is kept by
        /// the base class and read later by every other method.
        /// </summary>
        public RiskAssessmentWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool isInViewMode = false)
            : base(context, "Risk and Safety", raiseCommandChangesAction, sharedData, 5)
        {
            _isInViewMode = isInViewMode;
            _workPlanningId = sharedData?.WorkPlanningId;

            SelectedVessel = selectedVessel;

            // The task is kept in a local and not awaited, so the constructor returns before the
            // user is loaded and before any tab exists.
            var x = GetStepDataAsync();
        }
        /// <summary>
        /// While this step is selected the e-permits list is editable; OnUnSelected switches it
        /// back to view mode when the step is left.
        /// </summary>
        protected override void OnSelected()
        {
            if (SharedData != null && SharedData.EPermitsList != null)
            {
                SharedData.EPermitsList.IsViewMode = false;
            }
            base.OnSelected();
        }

        protected override void OnUnSelected()
        {
            if (SharedData.EPermitsList != null)
            {
                SharedData.EPermitsList.IsViewMode = true;
            }
            base.OnUnSelected();
        }

        /// <summary>
        /// Returns true when base validation, at least one non-deleted HSE work activity, at least
        /// one selected safety precaution, the acknowledgement flag and, where required, the
        /// e-permits all pass, or when in view mode with acknowledgement.
        /// </summary>
        public override bool Validate()
        {
            bool isSafetyPrecautionsValidSelection = ValidateSafetyPrecautions() && ValidateHse();
            bool isHseAndSafetyPrecautionsAcknowledged = SharedData != null && SharedData.IsHseAndSafetyPrecautionsAcknowledged;
            bool isEpFlapValid = true;
            bool isLinksTabValid = true;

            if (!_isInViewMode)
            {
                // At most one of the two alerts appears, so a user missing both selections and
                // acknowledgement sees only the selection message first.
                if (!isSafetyPrecautionsValidSelection)
                {
                    VMService.DialogService.Alert("HSE and safety precautions are mandatory before proceeding to the next step.");
                }
                else if (!isHseAndSafetyPrecautionsAcknowledged)
                {
                    VMService.DialogService.Alert("Review and Acknowledge HSE.");
                }

                // E-permits are validated only for a step not loaded from work planning and only
                // when the shared data says a JSA permit is required.
                if (string.IsNullOrWhiteSpace(_workPlanningId) && SharedData != null && SharedData.IsJsaPermitRequired && SharedData.EPermitsList != null)
                {
                    isEpFlapValid = SharedData.EPermitsList.ValidateEPermits() && isEpFlapValid;
                }
            }
            else if (!isHseAndSafetyPrecautionsAcknowledged)
            {
                VMService.DialogService.Alert("Review and Acknowledge HSE.");
            }

            // && binds tighter than ||, so the whole first chain is one operand. Example: view
            // mode, acknowledged, no precautions selected gives false for the chain and true for
            // the second operand, so the step passes.
            return base.Validate() && isSafetyPrecautionsValidSelection && isHseAndSafetyPrecautionsAcknowledged && isEpFlapValid && isLinksTabValid ||
                ((_isInViewMode && isHseAndSafetyPrecautionsAcknowledged) ? true : false);
        }

        /// <summary>
        /// Copies tab results into the shared data so later steps and the save can use them. Each
        /// block runs only when its tab holds data, so zero hazards or zero selected precautions
        /// leave the earlier shared values untouched.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (_hseTab != null && _hseTab.RiskAssessment != null && _hseTab.RiskAssessment.HazardCount > 0)
                {
                    SharedData.MaxRiskFactorDesc = _hseTab.RiskAssessment.RiskDesription;
                    SharedData.MaxRiskColor = _hseTab.RiskAssessment.RiskColor;
                    SharedData.MappedHseCount = _hseTab.RiskAssessment.HazardCount;
                    SharedData.RiskAssessmentForNavigation = _hseTab.RiskAssessment.GetSaveRequest();
                }

                if (_safetyPrecautionsTab != null && _safetyPrecautionsTab.SafetyPrecaution != null && _safetyPrecautionsTab.SafetyPrecaution.SelectedSafetyPrecautionsCount > 0)
                {
                    // Builds a new collection holding just the selected wrappers;
                    // SaveStepDataAsync later requires this property to be non-null before saving
                    // precautions.
                    SharedData.SelectedSafetyPrecautions = new SpecialisedObservableCollection<SafetyPrecautionWrapper>(_safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList.Where(x => x.IsSelected));
                    SharedData.IsOtherSafetyPrecautionEnabled = _safetyPrecautionsTab.SafetyPrecaution.IsOtherSafetyPrecautionEnabled;
                    SharedData.OtherSafetyPrecaution = _safetyPrecautionsTab.SafetyPrecaution.OtherSafetyPrecaution;
                }

                if (_cowTab != null && _cowTab.LinkedPermits != null && _cowTab.LinkedPermits.Any())
                {
                    SharedData.LinkedPermits = _cowTab.LinkedPermits;
                }
            }

            base.GoNext();
        }

        #region Commands
        /// <summary>
        /// Does nothing unless a component detail is set; otherwise it passes this step's ID, the
        /// component's system area and the shared PtrId to the component add or edit navigation.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (ComponentDetail != null && SharedData != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, SharedData.PtrId, null, _selectedVessel);
            }
        }
        #endregion

        #region Get Data
        /// <summary>
        /// Loads the user only when none is held yet. A cancelled load is swallowed, and the tabs
        /// are still built and refreshed with the user left null.
        /// </summary>
        private async Task GetStepDataAsync()
        {
            if (_loggedInUser == null)
            {
                try
                {
                    LoggedInUser = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                    // Task is cancelled, do nothing;
                }
            }

            InitialiseTabs();
            RefreshTabs();
        }
        #endregion
        /// <summary>
        /// Runs its body only once, while _tabItems is null. Tab order is control of work first
        /// when a work planning id exists, then HSE, then safety precautions, then links when no
        /// work planning id exists, and the first of these is selected.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabItems == null)
            {
                TabItems = new TabCollectionViewModel(NavigationContext);

                //------------Control of work------------------------------//
                if (!string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    _cowTab = new ControlOfWorkDetailsTabViewModel(NavigationContext);
                    TabItems.Add(_cowTab);
                }

                //------------Link Hes Assessment------------------------------//
                _hseTab = new LinkHseAssessmentTabViewModel(NavigationContext)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
                TabItems.Add(_hseTab);

                //------------Safety Precautions tab------------------------------//
                _safetyPrecautionsTab = new SafetyPrecautionsTabViewModel(NavigationContext)
                {
                    ExternalChanges = this.RaiseCommandChanges
                };
                TabItems.Add(_safetyPrecautionsTab);

                //------------Links tab------------------------------//
                //Links to permits are not applicable when the WRD has been loaded from the  WP
                if (string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    _linksTab = new ReportWorkDoneLinksTabViewModel(NavigationContext)
                    {
                        ExternalChanges = this.RaiseCommandChanges
                    };
                    TabItems.Add(_linksTab);
                }
                TabItems.SelectedItem = TabItems.FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds one parameter object and hands the same instance to every existing tab. A
        /// non-blank PwhId selects the historical sources; otherwise PwoId is used. Example: PwhId
        /// blank and PwoId set gives SourceId = PwoId, risk source PlannedMaintenanceSystem and
        /// safety precaution source WorkOrder.
        /// </summary>
        private void RefreshTabs()
        {
            var navParams = new PMSNavigationParameter
            {
                VesselId = SelectedVessel?.Identifier,
                ParentId = this.ID,
                SourceId = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? SharedData.PwhId : SharedData.PwoId,
                SourceTypeId = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.HistoricalWorkOrder) : EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenanceSystem),
                SafetyPrecautionSourceTypeId = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? EnumsHelper.GetKeyValue(SafetyPrecautionSource.HistoricalWorkOrder) : EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrder),
                IsInViewMode = _isInViewMode,
                WorkPlanningId = _workPlanningId,
                SharedObject = SharedData
            };

            // Work order, schedule task, job and component ids are passed only when the step came
            // from work planning, matching the control of work tab that exists only then.
            if (SharedData != null && !string.IsNullOrWhiteSpace(_workPlanningId))
            {
                navParams.WorkOrderId = SharedData.PwoId;
                navParams.ScheduleTaskId = SharedData.PstId;
                navParams.JobId = SharedData.PjbId;
                navParams.JobName = SharedData.JobName;
                navParams.ComponentId = SharedData.PtrId;
            }

            if (_hseTab != null)
            {
                _hseTab.Refresh(navParams);
            }

            if (_cowTab != null)
            {
                _cowTab.Refresh(navParams);
            }

            if (_safetyPrecautionsTab != null)
            {
                _safetyPrecautionsTab.Refresh(navParams);
            }

            if (_linksTab != null)
            {
                _linksTab.Refresh(navParams);
            }
        }

        #region Save Logic
        /// <summary>
        /// Persists HSE first, then safety precautions. When isEditRWD is false, each is also saved
        /// against the parent work order history id with the historical source type, so the data
        /// ends up under both sources.
        /// </summary>
        public async Task SaveStepDataAsync(string parentWorkOrderHistoryId, bool isEditRWD)
        {
            if (_hseTab != null)
            {
                try
                {
                    await _hseTab.SaveAsync();

                    // The first SaveAsync stores against the source set by RefreshTabs; the tab is
                    // then pointed at the history record and saved again, so this order must be
                    // kept.
                    if (!isEditRWD)
                    {
                        _hseTab.SetSourceAndSourceTypeIdForRA(parentWorkOrderHistoryId, EnumsHelper.GetKeyValue(RiskAssessmentSource.HistoricalWorkOrder));
                        await _hseTab.SaveAsync();
                    }
                }
                catch (OperationCanceledException)
                {
                    // Task is cancelled, do nothing;
                }
            }

            // SelectedSafetyPrecautions is set only by GoNext when at least one precaution was
            // selected, so without that call no precaution save or message happens.
            if (_safetyPrecautionsTab != null && SharedData != null && SharedData.SelectedSafetyPrecautions != null)
            {
                bool safetyPrecautionSavedForWO = false;
                bool safetyPrecautionSavedForHistory = false;

                try
                {
                    UpdateResponse<bool> response = await _safetyPrecautionsTab.SafetyPrecaution.SaveSafetyPrecautions();

                    if (response != null)
                    {
                        safetyPrecautionSavedForWO = response.Result;
                    }
                    else
                    {
                        safetyPrecautionSavedForWO = true;
                    }

                    if (!isEditRWD)
                    {
                        safetyPrecautionSavedForHistory = await SaveSafetyPrecautionForHistory(parentWorkOrderHistoryId);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Task is cancelled, do nothing;
                }

                // Success needs the work order save and, unless editing, the history save. A
                // cancellation leaves both flags false, so failure messages appear. Example: not
                // editing, WO save true, history false shows only the history failure message.
                if (safetyPrecautionSavedForWO && (isEditRWD || safetyPrecautionSavedForHistory))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Safety precaution details saved successfully.");
                }
                else
                {
                    if (!safetyPrecautionSavedForWO)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failed, "Failed to save safety precaution details for WO.");
                    }

                    if (!isEditRWD && !safetyPrecautionSavedForHistory)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failed, "Failed to save safety precaution details for work order history.");
                    }
                }
            }
        }
        #endregion

        #region Custom Method
        /// <summary>
        /// True only when the safety precaution tab and its list exist and at least one entry is
        /// selected; an empty or missing list fails.
        /// </summary>
        private bool ValidateSafetyPrecautions()
        {
            bool isSafetyPrecautionsValidSelection = _safetyPrecautionsTab != null && _safetyPrecautionsTab.SafetyPrecaution != null &&
                                                        _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList != null &&
                                                        _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList.Any(x => x.IsSelected);

            return isSafetyPrecautionsValidSelection;
        }

        /// <summary>
        /// True only when the HSE tab has at least one work activity not marked deleted; a list of
        /// only deleted activities fails.
        /// </summary>
        private bool ValidateHse()
        {
            bool isHseValidSelection = _hseTab != null && _hseTab.RiskAssessment != null && _hseTab.RiskAssessment.WorkActivityList != null && _hseTab.RiskAssessment.WorkActivityList.Any(x => !x.IsDeleted);

            return isHseValidSelection;
        }

        /// <summary>
        /// Returns false without calling the service when the history id is blank. The busy
        /// indicator is added before the call and always removed in finally, and a cancelled call
        /// leaves the response null, which also yields false.
        /// </summary>
        private async Task<bool> SaveSafetyPrecautionForHistory(string parentWorkOrderHistoryId)
        {
            if (!string.IsNullOrWhiteSpace(parentWorkOrderHistoryId))
            {
                AddIsBusy();
                UpdateResponse<bool> response = null;
                MappedSafetyPrecautionRequest request = new MappedSafetyPrecautionRequest()
                {
                    SourceId = parentWorkOrderHistoryId,
                    MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.HistoricalWorkOrder),
                    SafetyPrecautionList = FetchSafetyPrecautionListForSave(parentWorkOrderHistoryId)
                };

                try
                {
                    if (request != null)
                        response = await VMService.DataService.VesselServiceCoreAPI.SaveMappedSafetyPrecaution(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // Task is cancelled, do nothing;
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    return response.Result;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps each selected precaution to a record tied to the history id with the historical
        /// source type; returns null when nothing is selected.
        /// </summary>
        private List<MappedSafetyPrecautionResponse> FetchSafetyPrecautionListForSave(string parentWorkOrderHistoryId)
        {
            if (SharedData != null && SharedData.SelectedSafetyPrecautions != null && SharedData.SelectedSafetyPrecautions.Any())
            {
                return new List<MappedSafetyPrecautionResponse>(SharedData.SelectedSafetyPrecautions.Select(s => new MappedSafetyPrecautionResponse()
                {
                    PspId = s.PspId,
                    PspSourceId = parentWorkOrderHistoryId,
                    VesId = s.VesId,
                    MlaIdAttribute = s.AttributeId,
                    MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.HistoricalWorkOrder),
                    PspValue = s.IsSelected,
                    PspComment = s.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Others) ? s.PspComment : null,
                }));
            }

            return null;
        }
        #endregion

        #region Dispose Method
        /// <summary>
        /// Releases the component, vessel, command, tab collection and user references held by this
        /// step, cleaning those that support it, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            if (_tabItems != null)
            {
                // The tab collection is cleaned and its field cleared directly; the individual tab
                // fields such as _hseTab are left as they are.
                _tabItems.Cleanup();
                _tabItems = null;
            }

            if (_loggedInUser != null)
            {
                _loggedInUser = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
