/*
 * A dialog view model that loads the jobs related to a work-planning entry, lets the user tick
 * some or all of them, and sends the ticked ones to the PMS service to be unlinked. RefreshAsync
 * first copies the navigation parameter into private id fields, because the later requests are
 * built from those fields. It then loads the related jobs, and after that loads the vessel header
 * and work order header concurrently. Each related job item calls RaiseCommandChanges when its
 * selection changes, so the Save button's enabled state is re-evaluated. When the unlink succeeds,
 * the dialog closes and the caller's callback receives the work-planning id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class UnlinkRelatedJobsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter and called with the work-planning id after
        /// a successful unlink; it stays null when the parameter is of another type, hence the null
        /// check before calling it.
        /// </summary>
        private Action<string> OnWorkPlanningJobSaved;

        #region Private Field
        /// <summary>
        /// Ids filled by ExtractParameter; if RefreshAsync receives any other parameter type they
        /// keep their previous values, or null on the first refresh.
        /// </summary>
        private string _vesselId;
        private string _ppwId;
        private string _sourceId;
        private string _pstId;
        private string _pjbId;
        private string _pwhId;
        private SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> _relatedJobs;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        private bool _isSelectAll;
        #endregion

        #region Public Property
        public SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                // Set returns true only when the value really changes, so SelectAllAction runs
                // once per change and not when the same value is assigned again.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }
        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    // Created lazily on first access with CanSave as its predicate;
                    // RaiseCommandChanges re-queries that predicate whenever selections change.
                    _saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave);
                }
                return _saveCommand;
            }
        }
        #endregion

        public UnlinkRelatedJobsDialogViewModel() : base("Unlink Related Jobs", "Unlink Related Jobs", (BaseIconViewModel)null) { }

        #region Public Overrides
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameter(parameter);
            // Awaited before the busy indicator and the header loads; the method keeps its own
            // busy count around the service call.
            await GetCOWMappedRelatedJobsDetailAsync();
            AddIsBusy();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            try
            {
                // Both headers load at the same time under one token; the finally block clears the
                // busy indicator even if either load throws.
                await Task.WhenAll(GetVesselHeaderDetail(cancelToken), GetWorkOrderDetails(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The check is needed because the command may not have been created yet when selection
            // changes arrive.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        private void ExtractParameter(object parameter)
        {
            if (parameter is PMSNavigationParameter p)
            {
                _vesselId = p.VesselId;
                _ppwId = p.WorkPlanningId;
                _sourceId = p.SourceId;
                _pjbId = p.JobId;
                _pstId = p.ScheduleTaskId;
                _pwhId = p.WorkOrderHistoryId;
                OnWorkPlanningJobSaved = p.OnWorkPlanningDetailsSaved;
            }
        }

        #region Load Data
        /// <summary>
        /// Get Related Jobs
        /// </summary>
        private async Task GetCOWMappedRelatedJobsDetailAsync()
        {
            // A fresh collection on each refresh, so a cancelled or empty load shows an empty list
            // instead of the previous items.
            RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();
            List<COWRelatedJobsDetailResponse> response = null;

            COWRelatedJobsDetailRequest request = new COWRelatedJobsDetailRequest()
            {
                PpwId = _ppwId,
                PwoId = _sourceId,
                VesselId = _vesselId,
                PwhId = _pwhId
            };
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves response null, so the list stays empty;
                // other exceptions propagate to RefreshAsync.
                response = await VMService.DataService.VesselPMSService.GetCOWMappedRelatedJobsDetail(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each item is put in view mode, given the vessel id and wired to
                // RaiseCommandChanges so ticking it updates Save.
                RelatedJobs.AddRange(response.Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    IsInViewMode = true,
                    OnSelectedItemChange = RaiseCommandChanges,
                }));
            }

        }

        /// <summary>
        /// Set Vessel Header Details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            // Reused across refreshes; it is created once with this view model's ID and then only
            // has its vessel id replaced before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Get Job Details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetWorkOrderDetails(CancellationToken token)
        {
            WorkOrderHeaderDetail data = null;

            try
            {
                // When a schedule task id is present, the header comes from the work order
                // endpoint of the core API; otherwise from the unplanned work endpoint. Both are
                // keyed by the source id.
                if (!string.IsNullOrWhiteSpace(_pstId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_sourceId, token);
                }
                else
                {
                    data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_sourceId, token);
                }
            }
            catch (OperationCanceledException) { }
            // On cancellation data stays null, and any WorkOrderDetail from an earlier refresh is
            // kept.
            if (data != null)
            {
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext, false)
                {
                    VesselId = _vesselId
                };
            }
        }

        #endregion

        #region Commands

        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                RelatedJobs.ToList().ForEach(x => x.IsSelected = true);
                // Assigning true again is not a change for Set, so it does not call
                // SelectAllAction a second time.
                IsSelectAll = true;
            }
            else
            {
                RelatedJobs.ToList().ForEach(x => x.IsSelected = false);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// For example, three jobs with one ticked gives true; none ticked, or a collection cleared
        /// by Cleanup, gives false.
        /// </summary>
        private bool CanSave() => RelatedJobs != null && RelatedJobs.Any(x => x.IsSelected == true);

        private void Save()
        {
            // RelayCommand takes a synchronous action, so the task is started and not awaited; the
            // outcome is reported through the alerts in SaveAsync.
            var saveTask = SaveAsync();
        }
        /// <summary>
        /// Unlinks the selected related jobs
        /// </summary>
        private async Task SaveAsync()
        {
            UpdateResponse<bool> response = null;
            CancellationToken token = GetCurrentCancellationToken();

            // Both id lists come from the same filter over the same collection, so position i in
            // each list refers to the same job; ticking the first and third of three jobs gives
            // two-element lists in that order.
            COWUnlinkRelatedJobRequest request = new COWUnlinkRelatedJobRequest()
            {
                VesselId = _vesselId,
                PpwIds = RelatedJobs.Where(x => x.IsSelected == true).Select(x => x.PpwId).ToList(),
                SourceIds = RelatedJobs.Where(x => x.IsSelected == true).Select(x => x.PwoId).ToList(),
            };

            AddIsBusy();
            try
            {
                // Any exception, including cancellation, leaves response null and leads to the
                // error alert below.
                response = await VMService.DataService.VesselPMSService.UnlinkRelatedJobFromCOW(request, token);
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Related job(s) unlinked successfully.");
                // The dialog is closed before the caller's callback runs with the work-planning
                // id.
                CloseAfterSave();
                if (OnWorkPlanningJobSaved != null)
                {
                    OnWorkPlanningJobSaved(_ppwId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Related job(s) failed to unlink.");
            }
        }
        #endregion      

        #region Cleanup
        public override void Cleanup()
        {
            // Each child view model is cleaned up and its reference cleared; dropping the command
            // means a later access would build a new one.
            if (_relatedJobs != null)
            {
                _relatedJobs.Cleanup();
                _relatedJobs = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
