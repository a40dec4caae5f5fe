/*
 * Loads and shows the control-of-work details of one work planning record on a tab. Refresh copies
 * the record's ids from the navigation parameter and starts a background load. That load runs
 * three fetches at the same time under one cancellation token: the planning detail, the first
 * linked JSA and the linked permits. The detail feeds the risk name, description and colour. The
 * command opens a dialog for the loaded planning record, and Cleanup releases the child view
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ControlOfWorkDetailsTabViewModel : TabItemViewModel<PMSNavigationParameter>
    {
        #region ======ctor=====
        /// <summary>
        /// The base class receives the tab title and two flags that are passed through unchanged.
        /// </summary>
        public ControlOfWorkDetailsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "CONTROL OF WORK", true, true)
        {
        }
        #endregion

        /// <summary>
        /// These ids come from the last non-null parameter passed to Refresh. The three loaders and
        /// the navigation command read them.
        /// </summary>
        private string _vesselId;
        private string _workPlanningId;
        private string _workOrderId;
        private string _scheduleTaskId;
        private string _jobId;
        private string _jobName;
        private string _componentId;

        /// <summary>
        /// Set only when the loaded detail has a non-empty RiskFactorName; otherwise the value from
        /// an earlier refresh stays. For example, "High" becomes "High Risk".
        /// </summary>
        private string _cowRiskFactorName;
        public string CowRiskFactorName
        {
            get => _cowRiskFactorName;
            set => Set(() => CowRiskFactorName, ref _cowRiskFactorName, value);
        }

        /// <summary>
        /// Built as the RiskFactor value (or its default when null), then ". ", then the risk name,
        /// e.g. "&lt;factor&gt;. High Risk".
        /// </summary>
        private string _cowRiskFactorDescription;
        public string CowRiskFactorDescription
        {
            get => _cowRiskFactorDescription;
            set => Set(()=> CowRiskFactorDescription , ref _cowRiskFactorDescription , value);
        }


        private string _maxCowRiskColor;
        public string MaxCowRiskColor
        {
            get => _maxCowRiskColor;
            set => Set(() => MaxCowRiskColor, ref _maxCowRiskColor, value);
        }


        private WorkPlanningDetailResponseViewModel _workPlanningDetail;
        public WorkPlanningDetailResponseViewModel WorkPlanningDetail
        {
            get => _workPlanningDetail;
            set => Set(() => WorkPlanningDetail, ref _workPlanningDetail, value);
        }

        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get => _linkedJsaDetails;
            set => Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value);
        }
        
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get => _linkedPermits;
            set => Set(() => LinkedPermits, ref _linkedPermits, value);
        }

        /// <summary>
        /// Holds the last value computed by the LinksCount getter; nothing else reads it.
        /// </summary>
        private int _cowLinksCount;

        /// <summary>
        /// Computed on every read as the permit count plus one when a JSA is present, so 2 permits
        /// and a JSA give 3. Changes to its inputs raise no notification, so RefreshAsync raises it
        /// by hand.
        /// </summary>
        public int LinksCount
        {
            get => _cowLinksCount = (_linkedPermits != null && _linkedPermits.Any() ? _linkedPermits.Count() : 0) + (_linkedJsaDetails == null ? 0 : 1);
        }

        #region ======Commands=====
        private RelayCommand _viewWorkPlanningJobDetailsCommand;
        /// <summary>
        /// Created on first access and cached; Cleanup clears it, so a later access builds a new
        /// one.
        /// </summary>
        public RelayCommand ViewWorkPlanningJobDetailsCommand => _viewWorkPlanningJobDetailsCommand ?? (_viewWorkPlanningJobDetailsCommand = new RelayCommand(ViewWorkPlanningJobDetails));
        #endregion

        #region ======Methods=======
        
        public override void Refresh(PMSNavigationParameter parameter)
        {
            // A null parameter keeps the previous ids, and the data is still reloaded with them.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _workPlanningId = parameter.WorkPlanningId;
                _workOrderId = parameter.WorkOrderId;
                _scheduleTaskId = parameter.ScheduleTaskId;
                _jobId = parameter.JobId;
                _jobName = parameter.JobName;
                _componentId =  parameter.ComponentId;
            }
            // The task is discarded, so base.Refresh runs while the loads may still be in
            // progress.
            _ = RefreshAsync();
            base.Refresh(parameter);
        }

        private async Task RefreshAsync()
        {
            // Without a work planning id nothing is loaded and the busy state is not touched.
            if (string.IsNullOrWhiteSpace(_workPlanningId))
            {
                return;
            }
            // The current token is released and replaced, so all three loads of this refresh share
            // the new token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Each loader catches its own cancellation, so these waits finish independently of
                // one another.
                await Task.WhenAll(GetWorkPlanningDetailAsync(token),
                    GetLinkedJsaDetail(token),
                    GetLinkedPermitDetail(token));
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                // Placed in finally so every AddIsBusy is matched even when a load throws.
                RemoveIsBusy();
            }
            // Raised after all loads so the count reflects both the JSA and the permits.
            RaisePropertyChanged(() => LinksCount);
        }

        private async Task GetWorkPlanningDetailAsync(CancellationToken token)
        {
            // Stays null when an id is missing, when the call is cancelled or when the service
            // returns null.
            WorkPlanningDetailResponse detail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    detail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(_vesselId, _workPlanningId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            
            if (detail != null)
            {
                WorkPlanningDetail = new WorkPlanningDetailResponseViewModel(detail, NavigationContext);
            }
            else
            {
                // A null detail still produces a non-null view model, holding only the vessel id
                // and the crew-work-outside-office-plans source type, so later code and the
                // command can read WorkPlanningDetail.
                WorkPlanningDetail = new WorkPlanningDetailResponseViewModel(NavigationContext)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.CrewWorkOutsideOfOfficePlans)
                };
            }
            
            // Reads the field that the line above has just set through the property.
            if (_workPlanningDetail != null && !string.IsNullOrWhiteSpace(_workPlanningDetail.RiskFactorName)){
                CowRiskFactorName = _workPlanningDetail.RiskFactorName + " Risk";
                CowRiskFactorDescription = _workPlanningDetail.RiskFactor.GetValueOrDefault().ToString() + ". " + CowRiskFactorName;
                MaxCowRiskColor = _workPlanningDetail.RiskColor;
            }

        }
        
        private async Task GetLinkedJsaDetail(CancellationToken cancelToken)
        {
            // Stays null when an id is missing or the call is cancelled.
            List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Only the first JSA is shown. A null or empty result leaves the previous
            // LinkedJsaDetails in place rather than clearing it.
            if (linkedJsaDetail != null && linkedJsaDetail.Any())
            {
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(), NavigationContext)
                {
                    VesselId = _vesselId
                };
            }
        }

        private async Task GetLinkedPermitDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningEPermitResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // As with the JSA, an empty result keeps the previous collection, which can leave
            // LinksCount counting stale permits.
            if (response != null && response.Any())
            {
                // Gives each permit its own size-sharing scope, numbered in result order starting
                // at 1: "PermitDetail1", "PermitDetail2", and so on.
                var counter = 0;
                LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext, 
                    response.Select(x => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext) {WorkPlanningSharedSizeScope = "PermitDetail" + ++counter }));
            }
        }

        private void ViewWorkPlanningJobDetails()
        {
            // Navigation needs a job number, so the blank fallback detail built by
            // GetWorkPlanningDetailAsync does nothing here.
            if (WorkPlanningDetail != null && !string.IsNullOrWhiteSpace(WorkPlanningDetail.JobNumber))
            {
                // Opens in view mode with this tab as parent. The planning values come from the
                // loaded detail; the work order id becomes SourceId, and the job and component ids
                // are passed as stored.
                var navParam = new PMSNavigationParameter
                {
                    VesselId = WorkPlanningDetail.VesselId,
                    ParentId = ID,
                    IsInViewMode = true,
                    WorkPlanningId = WorkPlanningDetail.PpwId,
                    SourceTypeId = WorkPlanningDetail.SourceTypeId,
                    StatusId = WorkPlanningDetail.StatusId,
                    SourceId = _workOrderId, 
                    ScheduleTaskId = _scheduleTaskId,
                    JobId = _jobId,
                    JobName = _jobName,
                    ComponentId = _componentId
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navParam);
            }
        }
        
        public override void Cleanup()
        {
            
            // Children are cleaned up and cleared through their fields, which bypasses the setters
            // so no change notifications are raised while tearing down.
            if (_workPlanningDetail != null)
            {
                _workPlanningDetail.Cleanup();
                _workPlanningDetail = null;
            }

            if (_linkedJsaDetails != null)
            {
                _linkedJsaDetails.Cleanup();
                _linkedJsaDetails = null;
            }

            if (_linkedPermits != null)
            {
                _linkedPermits.Cleanup();
                _linkedPermits = null;
            }

            _viewWorkPlanningJobDetailsCommand = null;
            
            // Runs last, after this tab's own children and command are released.
            base.Cleanup();
        }
        #endregion
    }
}
