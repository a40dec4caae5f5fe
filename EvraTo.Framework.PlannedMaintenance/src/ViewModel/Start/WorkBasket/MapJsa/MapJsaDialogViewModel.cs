/*
 * Backs a dialog that finds a job safety analysis (JSA) job for a vessel and maps it to a work
 * order. Refresh reads the navigation parameters, then loads the vessel's system areas and the
 * work order's recommended permits at the same time. Search builds a request from the job name and
 * selected system area and replaces Jobs with the result. Selecting a job re-checks which commands
 * can run. Map rejects a job whose start date is still ahead, asks for confirmation when the job's
 * permits don't cover the recommended ones, and on success notifies the parent and closes; Add,
 * Copy and View navigate to JSA screens instead.
 */
#region using

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.MapJsa
{
    public class MapJsaDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Filled by GetRecommendedPermits and left null when there is no work order id or the load
        /// is cancelled. HasMatchedPermits treats null or empty as "nothing required", and the list
        /// is also handed on to the JSA wizard through GetJsaParameter.
        /// </summary>
        private List<PPMJobParameterMap> _recommendedPermits;

        // Parameters
        private string _vesselId;

        /// <summary>
        /// Used as the Messenger token when a mapping succeeds, so only recipients registered under
        /// this id get the notification.
        /// </summary>
        private string _parentId;
        private string _vesselName;
        private string _workOrderId;
        private string _componentId;
        private string _jobId;

        // JSA
        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel> _jobs;

        /// <summary>
        /// Backing field of SelectedJob. CanMap, CanCopyJob and CanViewJob all depend on it being
        /// non-null, and it supplies the job id, permits and dates used by the map and view
        /// requests.
        /// </summary>
        private JsaJobDetailResponseViewModel _selectedJob;

        private string _jobName;
        private string _systemAreaId;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        /// <summary>
        /// When set, its Identifier becomes the single entry of JobTypeIdList in the search
        /// request; null means no system area filter.
        /// </summary>
        private Lookup _selectedSystemArea;

        // Commands
        private RelayCommand _navigateVesselCommand;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _mapCommand;
        private RelayCommand _addJobCommand;
        private RelayCommand _copyJobCommand;
        private RelayCommand _viewJobCommand;

        // Search
        private CancellationTokenSource _searchTokenSource;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Replaced as a whole by GetJobs rather than edited in place; after a search it is an
        /// empty collection, not null, when nothing is found.
        /// </summary>
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel> Jobs
        {
            get { return _jobs; }
            set
            {
                Set(() => Jobs, ref _jobs, value);
            }
        }

        public JsaJobDetailResponseViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                // Set returns true only when the value actually changes, so re-selecting the same
                // job does not re-raise command changes.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }

        /// <summary>
        /// Sent unchanged as the search text, including null after Clear.
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get { return _systemAreaList; }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set { Set(() => SelectedSystemArea, ref _selectedSystemArea, value); }
        }

        public RelayCommand NavigateVesselCommand
        {
            // Each command is created on first access. RaiseCommandChanges checks the fields
            // rather than these properties, so notifying never creates a command that the view has
            // not bound yet.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        public RelayCommand MapCommand
        {
            get { return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap)); }
        }

        public RelayCommand AddJobCommand
        {
            get { return _addJobCommand ?? (_addJobCommand = new RelayCommand(AddJob, CanAddJob)); }
        }

        public RelayCommand CopyJobCommand
        {
            get { return _copyJobCommand ?? (_copyJobCommand = new RelayCommand(CopyJob, CanCopyJob)); }
        }

        public RelayCommand ViewJobCommand
        {
            get { return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob)); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// In design mode a single sample job and a job name are supplied so the designer has data
        /// to show; at run time the data comes only from Refresh.
        /// </summary>
        public MapJsaDialogViewModel()
            : base("Map JSA", "Map JSA Dialog view", null)
        {
            if (IsInDesignMode)
            {
                JobName = "Validation";

                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext.DesignContext());
                Jobs.Add(new JsaJobDetailResponseViewModel(new JsaJobDetailResponse { EstimatedEndDate = DateTime.Now, EstimatedStartDate = DateTime.Now.AddDays(-10), ForeName = "Alex", JobName = "Validation new job", LastName = "Sample", RefNumber = 107 }, NavigationContext.DesignContext()));
            }
        }

        #endregion Constructors

        #region Override methods

        /// <summary>
        /// The parameters must be extracted first, because both loads read the vessel and work
        /// order ids. The task is not awaited, so Refresh returns before the loads complete.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            var task = GetData();
        }

        /// <summary>
        /// Only the commands whose can-execute depends on the selected job are raised here. Search
        /// and Clear always return true, so they never need re-evaluating.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null)
            { MapCommand.RaiseCanExecuteChanged(); }

            if (_addJobCommand != null)
            { AddJobCommand.RaiseCanExecuteChanged(); }

            if (_copyJobCommand != null)
            { CopyJobCommand.RaiseCanExecuteChanged(); }

            if (_viewJobCommand != null)
            { ViewJobCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        #endregion Override methods

        #region Async methods

        private async Task GetData()
        {
            // The token is requested from the base class and shared by both loads below, so a
            // single release covers both.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Both loads run concurrently. Each one catches its own cancellation, so WhenAll
            // completes normally even when the token is cancelled.
            await Task.WhenAll(new Task[] { GetSystemAreaList(token), GetRecommendedPermits(token) });
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is restored
        /// even on cancellation. A null or empty result leaves the existing SystemAreaList
        /// unchanged rather than clearing it.
        /// </summary>
        private async Task GetSystemAreaList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> systemAreaList = null;

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    systemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }

            if (systemAreaList != null && systemAreaList.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(NavigationContext, systemAreaList);
            }
        }

        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The request is built before the token source is created. With no vessel id the request
        /// is null, no call is made, and Jobs ends up as an empty collection.
        /// </summary>
        private async Task GetJobs()
        {
            AddIsBusy();
            List<JsaJobDetailResponse> jobs = null;
            var request = GetJobRequest();

            // The search uses its own token, so it does not cancel the loads GetData started.
            if (_searchTokenSource != null)
            {
                // Cancelling the previous search makes its pending call end in
                // OperationCanceledException, so an earlier slow result is not used as the final
                // list.
                _searchTokenSource.Cancel();
                _searchTokenSource.Dispose();
            }
            _searchTokenSource = new CancellationTokenSource();
            var token = _searchTokenSource.Token;

            try
            {
                if (request != null)
                {
                    jobs = await VMService.DataService.VesselJSAService.GetJsaSearchResult(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed, cancelled or empty search all give an empty collection, so the job grid
            // shows no rows instead of the previous results.
            if (jobs != null && jobs.Any())
            {
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext, jobs.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)));
            }
            else
            {
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext);
            }
            // The list was just replaced, so the map, copy and view commands are re-evaluated
            // against the current selection.
            RaiseCommandChanges();
        }

        #endregion Async methods

        #region Private methods

        /// <summary>
        /// Returns null when the vessel id is blank. For example, a vessel id of "V1", a job name
        /// of "Pump" and a selected area with Identifier "A7" give VesselId "V1", JobName "Pump",
        /// JobTypeIdList ["A7"], with cancelled JSAs excluded.
        /// </summary>
        private JsaJobDetailRequest GetJobRequest()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new JsaJobDetailRequest
                {
                    VesselId = _vesselId,
                    JobName = _jobName,
                    IsNotIncludeCancelledJsa = true
                };

                if (_selectedSystemArea != null)
                {
                    request.JobTypeIdList = new List<string> { _selectedSystemArea.Identifier };
                }

                return request;
            }

            return null;
        }

        /// <summary>
        /// With a blank work order id nothing is fetched and any earlier value of
        /// _recommendedPermits is kept.
        /// </summary>
        private async Task GetRecommendedPermits(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (!String.IsNullOrWhiteSpace(_workOrderId))
                {
                    _recommendedPermits = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRecommendedPermit(_workOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// A parameter that is not a string/object dictionary leaves every field unchanged. A key
        /// that is missing sets its field to null; a key present with a null value gives an empty
        /// string through Convert.ToString(object), which the later IsNullOrWhiteSpace checks treat
        /// the same as missing.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<String, object>)
            {
                var paramaterDictionary = parameter as Dictionary<String, object>;

                if (paramaterDictionary != null)
                {
                    _vesselId = paramaterDictionary.ContainsKey("VesselId") ? Convert.ToString(paramaterDictionary["VesselId"]) : null;
                    _vesselName = paramaterDictionary.ContainsKey("VesselName") ? Convert.ToString(paramaterDictionary["VesselName"]) : null;
                    _parentId = paramaterDictionary.ContainsKey("ParentId") ? Convert.ToString(paramaterDictionary["ParentId"]) : null;

                    _workOrderId = paramaterDictionary.ContainsKey("WorkOrderId") ? Convert.ToString(paramaterDictionary["WorkOrderId"]) : null;
                    _componentId = paramaterDictionary.ContainsKey("ComponentId") ? Convert.ToString(paramaterDictionary["ComponentId"]) : null;
                    _jobId = paramaterDictionary.ContainsKey("JobId") ? Convert.ToString(paramaterDictionary["JobId"]) : null;
                }
            }
        }

        #endregion Private methods

        #region Command Methods

        #region Search

        private bool CanSearch()
        { return true; }

        private void Search()
        {
            var task = GetJobs();
        }

        #endregion Search

        #region Clear

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Only the filter inputs are reset. Jobs and SelectedJob stay as they are until the next
        /// search.
        /// </summary>
        private void Clear()
        {
            JobName = null;
            SelectedSystemArea = null;
        }

        #endregion Clear

        #region Navigate to vessel

        /// <summary>
        /// Does nothing when no vessel id was passed in.
        /// </summary>
        private void NavigateVessel()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        #endregion Navigate to vessel

        #region Map

        /// <summary>
        /// Returns true when no permits are recommended. Otherwise the selected job must have a
        /// non-empty permit list in which every recommended PermitId equals some permit's JslId.
        /// For example, recommended {A, B} against job permits {A, C} gives false because B is
        /// missing, while job permits {A, B, C} give true, since extra permits are allowed.
        /// </summary>
        private bool HasMatchedPermits()
        {
            if (_recommendedPermits != null && _recommendedPermits.Any())
            {
                if (_selectedJob != null && _selectedJob.PermitsList != null && _selectedJob.PermitsList.Any())
                {
                    foreach (var recommendedPermit in _recommendedPermits)
                    {
                        if (!_selectedJob.PermitsList.Any(permit => permit.JslId == recommendedPermit.PermitId))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private bool CanMap()
        {
            return _selectedJob != null;
        }

        /// <summary>
        /// The order of checks matters. A job that is not yet valid is rejected before permits are
        /// compared, a permit mismatch needs the user to confirm, and only a valid, matching job
        /// maps straight away.
        /// </summary>
        private void Map()
        {
            if (IsFutureJsa())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "This JSA is not yet valid and it cannot be mapped.");
            }
            else if (!HasMatchedPermits())
            {
                OpenConfirmation();
            }
            else
            {
                var task = MapJsaAsync();
            }
        }

        /// <summary>
        /// Uses local time. A job whose EstimatedStartDate is tomorrow returns true and blocks
        /// mapping; one that started an hour ago returns false.
        /// </summary>
        private bool IsFutureJsa()
        {
            if (_selectedJob != null)
            {
                return _selectedJob.EstimatedStartDate > DateTime.Now;
            }

            return false;
        }

        private void OpenConfirmation()
        {
            VMService.DialogService.Confirm("The recommended permits and the permits added in JSA don't match.\n\nDo you want to continue?", OnConfirmationClosed);
        }

        /// <summary>
        /// The mapping runs only on an explicit yes. False, or null when the dialog is dismissed,
        /// does nothing.
        /// </summary>
        private void OnConfirmationClosed(bool? isYes)
        {
            if (isYes == true)
            {
                var task = MapJsaAsync();
            }
        }

        /// <summary>
        /// The request is built before the busy state is released. A null request, a cancelled call
        /// and a response with OperationSuccess false all end in the same error alert.
        /// </summary>
        private async Task MapJsaAsync()
        {
            AddIsBusy();

            var request = GetRequest();
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();
            // Takes the same base-class token path as GetData, not the separate search token
            // source.
            var token = CreateCurrentCancelationToken();

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "JSA mapped successfully to the work order.");
                // Sends true to recipients registered with _parentId, before the dialog closes.
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "JSA mapping to the work order failed.");
            }
        }

        /// <summary>
        /// Returns null with no selected job, which MapJsaAsync reports as a failed mapping.
        /// UpdatedSite comes from the job, while the work order, vessel and component ids come from
        /// the navigation parameters.
        /// </summary>
        private MapWorkOrderJSARequest GetRequest()
        {
            if (_selectedJob != null)
            {
                return new MapWorkOrderJSARequest
                {
                    JsaJobId = _selectedJob.JobId,
                    WorkOrderId = _workOrderId,
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    UpdatedSite = _selectedJob.UpdatedSite
                };
            }

            return null;
        }

        #endregion Map

        #region Copy job

        private bool CanCopyJob()
        {
            return _selectedJob != null;
        }

        /// <summary>
        /// Opens the create wizard seeded with the selected job's id, outside edit mode, then
        /// closes this dialog. Nothing is mapped here.
        /// </summary>
        private void CopyJob()
        {
            if (_selectedJob != null)
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, GetJsaParameter(_selectedJob.JobId, false));

                CloseAfterSave();
            }
        }

        #endregion Copy job

        #region Add job

        private bool CanAddJob()
        {
            return true;
        }

        /// <summary>
        /// Same wizard as CopyJob but with a null job id, so no existing job is used as a source;
        /// it is always enabled.
        /// </summary>
        private void AddJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, GetJsaParameter(null, false));

            CloseAfterSave();
        }

        /// <summary>
        /// Carries the work order, component and recommended permits into the wizard so the new job
        /// keeps its link to this work order.
        /// </summary>
        private JSANavigationParameter GetJsaParameter(string jobId, bool isInEditMode)
        {
            return new JSANavigationParameter
            {
                vesselId = _vesselId,
                JobId = jobId,
                vesselName = _vesselName,
                IsInEditMode = isInEditMode,
                WorkOrderId = _workOrderId,
                ComponentId = _componentId,
                RecommendedPermits = _recommendedPermits
            };
        }

        #endregion Add job

        #region View job

        private bool CanViewJob()
        {
            return _selectedJob != null;
        }

        private void ViewJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(GetParameters());
        }

        /// <summary>
        /// Builds the filter set for the JSA list view: all risk assessments, six JSA statuses, the
        /// vessel, and, when a job is selected, its id and its estimated start and end dates.
        /// </summary>
        private Dictionary<String, object> GetParameters()
        {
            var parameters = new Dictionary<String, object>();

            var jsaStatus = new List<JSAStatus>
            {
                JSAStatus.Active,
                JSAStatus.Amended,
                JSAStatus.ChangeRequested,
                JSAStatus.FutureActive,
                JSAStatus.Obsolete,
                JSAStatus.PendingChanged,

            };

            parameters.Add("VesselId", _vesselId);
            parameters.Add("IsVesselClickedKey", false);
            // An empty string is sent instead of null when no vessel name was passed.
            parameters.Add("VesselName", !String.IsNullOrWhiteSpace(_vesselName) ? _vesselName : String.Empty);
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("SelectedRiskAssessment", RiskAssessment.All);

            if (!parameters.ContainsKey("JSAStatusList") &&
                 jsaStatus != null && jsaStatus.Any())
            {
                parameters.Add("JSAStatusList", jsaStatus);
            }
            else if (jsaStatus != null && jsaStatus.Any())
            {
                parameters["JSAStatusList"] = jsaStatus;
            }

            // The job id is added only when it is not blank, but the dates are added for any
            // selected job.
            if (_selectedJob != null && !String.IsNullOrWhiteSpace(_selectedJob.JobId))
            {
                parameters.Add("JobId", _selectedJob.JobId);
            }

            if (_selectedJob != null)
            {
                parameters.Add("FromDate", _selectedJob.EstimatedStartDate);
                parameters.Add("ToDate", _selectedJob.EstimatedEndDate);
            }

            return parameters;
        }
        #endregion

        #endregion Command Methods

        #region Base class overrides

        /// <summary>
        /// The commands are dropped so the next property access would recreate them. The search
        /// source is cancelled before it is disposed so that a running search ends, and
        /// base.Cleanup runs last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            _navigateVesselCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _mapCommand = null;
            _addJobCommand = null;
            _copyJobCommand = null;
            _viewJobCommand = null;

            if (_jobs != null)
            {
                _jobs.Cleanup();
                _jobs = null;
            }

            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            if (_systemAreaList != null)
            {
                _systemAreaList.Cleanup();
                _systemAreaList = null;
            }

            if (_selectedSystemArea != null)
            {
                _selectedSystemArea = null;
            }

            if (_searchTokenSource != null)
            {
                _searchTokenSource.Cancel();
                _searchTokenSource.Dispose();
                _searchTokenSource = null;
            }

            base.Cleanup();
        }

        #endregion Base class overrides
    }
}
