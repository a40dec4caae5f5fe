/*
 * Dialog that searches the JSA jobs of one vessel and copies a selected job into the create-job
 * wizard. Refresh reads the vessel id, name and parent id from a dictionary parameter, then starts
 * loading the vessel's system areas without waiting for it. Search builds a request from the
 * vessel id, job name text and selected system area, then replaces Jobs with the results. Both
 * loaders drop the current cancellation token and create a new one before calling the service, so
 * they share one token. Changing the selected job, and finishing a search, re-evaluate whether
 * CopyJob can run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JsaSearch
{
    public class JsaSearchDialogViewModel : BaseNavigationViewModel
    {
        #region Constructor

        /// <summary>
        /// Default contructor
        /// </summary>
        public JsaSearchDialogViewModel() : base("JSA Search", "JSA Search")
        {
            // In the designer, one sample job with fixed values fills the list so the layout can
            // be previewed; at run time, the constructor sets nothing.
            if (IsInDesignMode)
            {
                JobName = "Validation";
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                Jobs.Add(new JsaJobDetailResponseViewModel(new JsaJobDetailResponse
                {
                    EstimatedEndDate = DateTime.Now,
                    EstimatedStartDate = DateTime.Now.AddDays(-10),
                    ForeName = "Alex",
                    JobName = "Validation new job",
                    LastName = "Morgan",
                    RefNumber = 107
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion
        #region Field
        private string _vesselId;
        private string _parentId;
        private string _vesselName;

        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel> _jobs;
        private JsaJobDetailResponseViewModel _selectedJob;
        private string _jobName;

        private string _systemAreaId;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        private Lookup _selectedSystemArea;

        private RelayCommand _navigateVesselCommand;
        private RelayCommand _copyJobCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Property
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel> Jobs
        {
            get
            {
                return _jobs;
            }
            set
            {
                Set(() => Jobs, ref _jobs, value);
            }
        }

        public JsaJobDetailResponseViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }
        public string JobName
        {
            get
            {
                return _jobName;
            }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }


        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        public Lookup SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                Set(() => SelectedSystemArea, ref _selectedSystemArea, value);
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        public RelayCommand CopyJobCommand
        {
            get
            {
                return _copyJobCommand ?? (_copyJobCommand = new RelayCommand(CopyJob, CanCopyJob));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        #endregion
        #region Function

        protected override void Refresh(object parameter)
        {

            // Must run before the load below, because GetSystemAreaList reads the _vesselId that
            // this step sets.
            ExtractParameters(parameter);
            // The task is not awaited, so Refresh returns before the system areas arrive.
            Task task = GetSystemAreaList();

        }

        public override void RaiseCommandChanges()
        {
            if (CopyJobCommand != null)
            {
                // Re-evaluates CanCopyJob, so the copy button follows the current SelectedJob.
                CopyJobCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private async Task GetSystemAreaList()
        {
            // Each AddIsBusy is matched by the RemoveIsBusy in the finally block, so the busy
            // state clears even when the call is cancelled.
            AddIsBusy();
            List<Lookup> systemAreaList = null;
            // Replaces the current token before the call; GetJobs does the same with the same
            // members.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // With no vessel id, no call is made and the list stays null.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    systemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call, a null result or an empty result leaves the previous
            // SystemAreaList as it was, unlike GetJobs, which clears its list.
            if (systemAreaList != null && systemAreaList.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(NavigationContext, systemAreaList);
            }
        }

        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }

        private async Task GetJobs()
        {
            AddIsBusy();
            List<JsaJobDetailResponse> jobs = null;
            // Built before the token is replaced; it is null when no vessel id is known, and in
            // that case no service call is made.
            JsaJobDetailRequest request = GetJobRequest();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (request != null)
                {
                    jobs = await VMService.DataService.VesselJSAService.GetJsaSearchResult(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobs != null && jobs.Any())
            {
                // Each response is wrapped in its own view model that shares this dialog's
                // navigation context.
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext, jobs.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)));
            }
            else
            {
                // No results, a cancelled call or a missing request all replace Jobs with an empty
                // collection, so earlier results disappear.
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext);
            }
            // Needed here because Jobs was replaced but SelectedJob was not touched by this
            // method.
            RaiseCommandChanges();
        }

        private JsaJobDetailRequest GetJobRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The job name is sent as entered, so it may be null or empty.
                JsaJobDetailRequest request = new JsaJobDetailRequest
                {
                    VesselId = _vesselId,
                    JobName = _jobName
                };

                if (_selectedSystemArea != null)
                {
                    // The selected system area's Identifier is sent as a single-item
                    // JobTypeIdList; with no area selected, the list is not set at all.
                    request.JobTypeIdList = new List<string> { _selectedSystemArea.Identifier };
                }

                return request;
            }
            return null;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the three fields with their previous values.
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // A missing key gives null. A key whose value is null gives an empty string
                    // from Convert.ToString, and IsNullOrWhiteSpace treats that the same as a
                    // missing vesselId.
                    _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                    _vesselName = param.ContainsKey("VesselName") ? Convert.ToString(param["VesselName"]) : null;
                    _parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
                }
            }
        }

        private bool CanSearch()
        {
            return true;
        }

        private void Search()
        {
            Task task = GetJobs();
        }

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Clears only the search criteria; the current Jobs list stays until the next search.
        /// </summary>
        private void Clear()
        {
            JobName = null;
            SelectedSystemArea = null;
        }

        private bool CanCopyJob()
        {
            // Reads the field, so the result changes only when SelectedJob is set and
            // RaiseCommandChanges runs.
            return _selectedJob != null;
        }

        private void CopyJob()
        {
            // Opens the wizard in create mode (IsInEditMode false), seeded with the selected job's
            // JobId and the vessel id and name, and then closes this dialog.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext,
                new JSANavigationParameter
                {
                    vesselId = _vesselId,
                    JobId = SelectedJob.JobId,
                    vesselName = _vesselName,
                    IsInEditMode = false
                });
            CloseAfterSave();
        }

        private void NavigateVessel()
        {
            // Without a vessel id, the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }
        #endregion

        #region Override Function
        public override void Cleanup()
        {
            // Nulling the command fields means a later read of a command property creates a new
            // command.
            _navigateVesselCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _copyJobCommand = null;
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
            // The selected lookup is only released, not cleaned up; the cleanup of _systemAreaList
            // just above covers the list itself.
            if (_selectedSystemArea != null)
            {
                _selectedSystemArea = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
