/*
 * Runs a dialog that lists maintenance jobs related to a parent work order and lets the user
 * choose which ones to link, or just view the linked ones. RefreshAsync reads a
 * PMSNavigationParameter, may replace its ids with the parent's details from the service, loads
 * the vessel and work order headers in parallel, and then fills RelatedJobs in one of two ways
 * depending on IsInViewMode. Selecting a job enables a jump to the HSE assessment screen. The risk
 * factor and safety precaution count of the selected job are refreshed through a save callback and
 * a messenger message keyed by this dialog's ID. Save hands the chosen and unlinked jobs back
 * through the RelatedJobsForSave callback and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using GetMaxRiskRequest = EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest;
using MaxRiskResponse = EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review
{
    public class SelectRelatedJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor

        public SelectRelatedJobsDialogViewModel()
            : base("Select Related Jobs", "Select Related Jobs")
        {
            // The token is prefixed with this instance's ID, so only messages aimed at this dialog
            // reach UpdateSafetyPrecautionCount. Cleanup unregisters the same handler and token.
            Messenger.Default.Register<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Callback supplied by the caller through the navigation parameter. Save invokes it with
        /// the jobs to persist, and a null value simply skips that step.
        /// </summary>
        public Action<List<COWRelatedJobsDetailResponse>> RelatedJobsForSave;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get => _workOrderDetail;
            set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }

        public SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get => _relatedJobs;
            set => Set(() => RelatedJobs, ref _relatedJobs, value);
        }

        public COWRelatedJobsDetailResponseViewModel SelectedRelatedJob
        {
            get => _selectedRelatedJob;
            set
            {
                // Set returns true only when the value actually changes, so the command state is
                // re-evaluated only on a real change of selection.
                if (Set(() => SelectedRelatedJob, ref _selectedRelatedJob, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                // SelectAllAction runs only on a real change. GetCOWRelatedJobsForMappingAsync
                // writes the backing field instead, so loading does not overwrite the individual
                // selections.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }

        public RelayCommand AddHseSafetyPrecautionsCommand
        {
            get { return _addHseSafetyPrecautionsCommand ?? (_addHseSafetyPrecautionsCommand = new RelayCommand(AddHseSafetyPrecautions, CanAddHseSafetyPrecautions)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // The parent lookup must come after ExtractParameters because it reads _ppwId. It may
            // replace the ids read from the parameter before the headers and jobs are loaded with
            // them.
            ExtractParameters(parameter);
            await GetParentCOWDetailForNavigationAsync();

            if (IsInViewMode)
            {
                Title = "View Related Jobs";
            }

            AddIsBusy();

            // Any earlier refresh's token is released and a fresh one is created, so the header
            // and job loads below all share one cancellation scope.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The two header loads do not depend on each other, so they run together. The job
                // list is loaded only after both finish.
                await Task.WhenAll(
                               GetVesselHeaderDetail(cancelToken),
                               GetWorkOrderDetails(cancelToken)
                               );

                // View mode shows only the jobs already mapped, including PwhId in the request.
                // Otherwise it loads every job that is available for mapping, with pre-selection.
                if (IsInViewMode)
                {
                    await GetCOWMappedRelatedJobsDetailAsync(cancelToken);
                }
                else
                {
                    await GetCOWRelatedJobsForMappingAsync(cancelToken);
                }

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            _addHseSafetyPrecautionsCommand?.RaiseCanExecuteChanged();
            _saveCommand?.RaiseCanExecuteChanged();
        }

        public override bool Validate()
        {
            // Only jobs the user has ticked are validated. A null or empty list, or one with
            // nothing selected, counts as valid.
            var isValid = true;
            if (_relatedJobs != null && _relatedJobs.Any())
            {
                _relatedJobs.ToList().ForEach(x =>
                {
                    if (x.IsSelected && !x.Validate())
                        isValid = false;
                });
            }

            return isValid;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Ids taken from the navigation parameter. GetParentCOWDetailForNavigationAsync can
        /// overwrite all of them except _vesselId and _pwhId.
        /// </summary>
        private string _vesselId;
        private string _ppwId;
        private string _pwoId;
        private string _scheduleTaskId;
        private string _systemAreaId;
        private string _componentId;
        /// <summary>
        /// Jobs the caller already holds as mapped. When this has entries, it decides the initial
        /// selection in mapping mode instead of each job's PpwId.
        /// </summary>
        private List<COWRelatedJobsDetailResponse> _mappedRelatedJobs;
        private string _pwhId;
        private COWNavigationDetail _parentCOWDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        private SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> _relatedJobs;
        private COWRelatedJobsDetailResponseViewModel _selectedRelatedJob;
        private bool _isSelectAll;
        private bool _isInViewMode;
        private RelayCommand _addHseSafetyPrecautionsCommand;
        private RelayCommand _saveCommand;

        #endregion

        #region Private Methods

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every id unchanged, including any values from a
            // previous refresh.
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _ppwId = navigationParameter.WorkPlanningId;
                _pwoId = navigationParameter.SourceId;
                _scheduleTaskId = navigationParameter.ScheduleTaskId;
                _systemAreaId = navigationParameter.SystemAreaId;
                _componentId = navigationParameter.ComponentId;

                _pwhId = navigationParameter.WorkOrderHistoryId;
                RelatedJobsForSave = navigationParameter.RelatedJobsForSave;
                _mappedRelatedJobs = navigationParameter.MappedRelatedJobs;
                IsInViewMode = navigationParameter.IsInViewMode;
            }
        }

        private void SelectAllAction()
        {
            // Every job's IsSelected is forced to match the new IsSelectAll value. Command state
            // is then refreshed, because selection affects what can execute.
            if (IsSelectAll)
            {
                RelatedJobs.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                RelatedJobs.ToList().ForEach(x => x.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is updated before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            await VesselHeaderDetail.RefreshDetail();
        }

        private async Task GetParentCOWDetailForNavigationAsync()
        {
            // This uses the token that is current before RefreshAsync creates its new one, so it
            // is not cancelled together with the header and job loads.
            CancellationToken cancel = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // Without a work planning id there is no lookup, and _parentCOWDetails keeps
                // whatever an earlier refresh stored.
                if (!string.IsNullOrWhiteSpace(_ppwId))
                {
                    _parentCOWDetails = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(_ppwId, cancel);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // When parent details exist, they replace the ids so that headers and jobs are loaded
            // for the parent work order rather than the one the dialog was opened with.
            if (_parentCOWDetails != null)
            {
                _ppwId = _parentCOWDetails.PpwId;
                _pwoId = _parentCOWDetails.SourceId;
                _scheduleTaskId = _parentCOWDetails.ScheduleTaskId;
                _componentId = _parentCOWDetails.ComponentId;
                _systemAreaId = _parentCOWDetails.SystemAreaId;
            }
        }

        private async Task GetWorkOrderDetails(CancellationToken token)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                // A schedule task id marks a planned job, which is loaded as a work order header.
                // Without one, _pwoId is read as unplanned work. Both calls use the same _pwoId.
                if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_pwoId, token);
                }
                else
                {
                    data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_pwoId, token);
                }
            }
            catch (OperationCanceledException) { }

            // If the call is cancelled or returns nothing, the previous WorkOrderDetail stays in
            // place rather than being cleared.
            if (data != null)
            {
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext, false)
                {
                    VesselId = _vesselId
                };
            }
        }

        private async Task GetCOWRelatedJobsForMappingAsync(CancellationToken token)
        {
            // The list is replaced before the call, so a cancelled or empty response leaves an
            // empty list rather than the previous jobs.
            RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();

            List<COWRelatedJobsDetailResponse> response = null;
            var request = new COWRelatedJobsDetailRequest()
            {
                PpwId = _ppwId,
                PwoId = _pwoId,
                VesselId = _vesselId
            };
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWRelatedJobsForMapping(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each job reports selection changes back through OnSelectedItemChange, so that
                // Save and the HSE command re-evaluate as the user ticks items.
                RelatedJobs.AddRange(response.Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    OnSelectedItemChange = RaiseCommandChanges,
                }));
                if (RelatedJobs != null && RelatedJobs.Any())
                {
                    RelatedJobs.ForEach(x =>
                    {
                        // Pre-selection rule: when the caller supplied mapped jobs, a job is
                        // ticked only if a non-deleted mapped entry has the same PwoId. For
                        // example, with mapped entries A (active) and B (deleted), only job A is
                        // ticked. With no mapped jobs, every job that already has a PpwId is
                        // ticked.
                        if (_mappedRelatedJobs != null && _mappedRelatedJobs.Any())
                        {
                            if (_mappedRelatedJobs.Any(y => y.PwoId == x.PwoId && !y.IsDeleted))
                                x.IsSelected = true;
                        }
                        else if (!string.IsNullOrWhiteSpace(x.PpwId))
                        {
                            x.IsSelected = true;
                        }
                    });
                    // Select-all starts ticked only when every job is selected. The backing field
                    // is set directly so SelectAllAction does not run, and the selection is never
                    // changed here.
                    _isSelectAll = !RelatedJobs.Any(x => !x.IsSelected);
                    RaisePropertyChanged(nameof(IsSelectAll));
                }
            }
        }

        private async Task GetCOWMappedRelatedJobsDetailAsync(CancellationToken token)
        {
            RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();

            List<COWRelatedJobsDetailResponse> response = null;
            var request = new COWRelatedJobsDetailRequest()
            {
                PpwId = _ppwId,
                PwoId = _pwoId,
                VesselId = _vesselId,
                PwhId = _pwhId
            };

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWMappedRelatedJobsDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // View mode jobs get IsInViewMode but no OnSelectedItemChange hook, because
                // selection is not edited here.
                RelatedJobs.AddRange(response.Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)
                {
                    IsInViewMode = IsInViewMode,
                    VesselId = _vesselId
                }));
            }
        }

        private bool CanAddHseSafetyPrecautions()
        {
            return SelectedRelatedJob != null;
        }

        private void AddHseSafetyPrecautions()
        {
            // The HSE screen is opened only for the job currently highlighted, which is a separate
            // thing from the jobs that are ticked.
            if (RelatedJobs != null && SelectedRelatedJob != null)
            {
                // Ids come from the highlighted job, not from the dialog's own ids. SaveAction
                // calls back into OnHseMapped, and ParentId carries the same ID that prefixes this
                // dialog's messenger token.
                var parameter = new PMSNavigationParameter()
                {
                    ScheduleTaskId = _selectedRelatedJob.PstId,
                    VesselId = _selectedRelatedJob.VesselId,
                    ComponentId = _selectedRelatedJob.PtrId,
                    SystemAreaId = _selectedRelatedJob.PgrId,
                    WorkOrderId = _selectedRelatedJob.PwoId,
                    SourceId = _selectedRelatedJob.PwoId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenance),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.PlannedMaintenance),
                    SaveAction = OnHseMapped,
                    ParentId = ID,
                    IsInViewMode = IsInViewMode
                };
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, parameter);
            }
        }

        private void OnHseMapped()
        {
            if (_selectedRelatedJob != null)
            {
                // The call is started without being awaited, so the HSE screen's save action
                // returns at once while the risk refresh runs in the background.
                UpdateHseRiskFactorAsync();
            }
        }

        private async Task UpdateHseRiskFactorAsync()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();

            var request = new GetMaxRiskRequest()
            {
                VesselId = _vesselId,
                SourceId = _selectedRelatedJob.PwoId,
                MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedMaintenance)
            };

            MaxRiskResponse response = null;

            try
            {
                if (request != null)
                {
                    // The maximum risk is looked up by the highlighted job's PwoId as a planned
                    // maintenance source.
                    response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Convert.ToInt32 turns the response value into the job's integer risk factor. The
                // description and rating id are copied as returned.
                _selectedRelatedJob.WorkOrderMaxRiskFactor = Convert.ToInt32(response.MaxRiskFactor);
                _selectedRelatedJob.WorkOrderMaxRiskFactorRatId = response.MaxRiskFactorRatId;
                _selectedRelatedJob.WorkOrderMaxRiskFactorDesc = response.MaxRiskFactorDesc;
                // The colour is recomputed only when both a rating id and a factor are present.
                // Otherwise the job keeps its previous colour.
                if (!string.IsNullOrWhiteSpace(_selectedRelatedJob.WorkOrderMaxRiskFactorRatId) && _selectedRelatedJob.WorkOrderMaxRiskFactor.HasValue)
                {
                    _selectedRelatedJob.MaxRiskColor = _selectedRelatedJob.GetRiskColor(_selectedRelatedJob.WorkOrderMaxRiskFactor.Value);
                }
            }
        }

        private void UpdateSafetyPrecautionCount(bool safetyPrecautionsSaved)
        {
            // A false message, or no highlighted job, is ignored. The count is updated only for
            // the job that is highlighted when the message arrives.
            if (safetyPrecautionsSaved)
            {
                if (_selectedRelatedJob != null)
                {
                    // The task is not awaited; the handler returns right away and the count is
                    // updated when the call completes.
                    GetMappedSafetyPrecautionAsync();
                }
            }
        }

        private async Task GetMappedSafetyPrecautionAsync()
        {
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();

            var request = new MappedSafetyPrecautionRequest()
            {
                SourceId = _selectedRelatedJob.PwoId,
                MlaIdSourceType = EnumsHelper.GetKeyValue(SafetyPrecautionSource.PlannedMaintenance)
            };

            List<MappedSafetyPrecautionResponse> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetMappedSafetyPrecaution(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or failed response leaves the old count in place. For example, if the job
            // showed 3 precautions and the service returns none, it still shows 3.
            if (response != null && response.Any())
            {
                _selectedRelatedJob.SafetyPrecautionsCount = response.Count;
            }
        }

        private bool CanSave()
        {
            // Save is always enabled; Save itself gates on Validate instead.
            return true;
        }

        private void Save()
        {
            if (Validate())
            {
                if (RelatedJobs != null && RelatedJobs.Any())
                {

                    foreach (var item in RelatedJobs)
                    {
                        // A job that has a PpwId but is now unticked is flagged as deleted, so it
                        // is sent back for unlinking rather than dropped silently.
                        if (!string.IsNullOrWhiteSpace(item.PpwId) && !item.IsSelected)
                            item.IsDeleted = true;
                    }

                    List<COWRelatedJobsDetailResponse> data = new List<COWRelatedJobsDetailResponse>();
                    // Only ticked or deleted-flagged jobs are returned, as their underlying Entity
                    // objects. For example, with jobs A (ticked), B (linked and unticked) and C
                    // (unlinked and unticked), A and B are sent back and C is left out.
                    data.AddRange(RelatedJobs.Where(x => x.IsSelected || x.IsDeleted).Select(x => x.Entity));
                    RelatedJobsForSave?.Invoke(data);

                }
                // The dialog closes after a valid save even when the list is empty, which means
                // the callback is not invoked at all. A failed validation keeps it open.
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            // Child view models are cleaned up and released so they do not keep this dialog alive.
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_relatedJobs != null)
            {
                _relatedJobs.Cleanup();
                _relatedJobs = null;
            }

            if (_selectedRelatedJob != null)
            {
                _selectedRelatedJob.Cleanup();
                _selectedRelatedJob = null;
            }

            // Matches the constructor's registration, so that messages sent after close no longer
            // reach this instance.
            Messenger.Default.Unregister<bool>(this, ID + "SafetyPrecautionsSaved", UpdateSafetyPrecautionCount);

            base.Cleanup();
        }

        #endregion
        
    }
}
