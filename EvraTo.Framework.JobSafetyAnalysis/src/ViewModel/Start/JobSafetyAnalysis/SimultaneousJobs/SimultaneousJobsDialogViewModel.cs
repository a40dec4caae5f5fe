/*
 * Shows the jobs that run at the same time as a given job, with the vessel header and the job's
 * title and criticality. Refresh takes a string-keyed dictionary and copies its entries into
 * fields and observable properties. It then starts a vessel header load only when no header was
 * passed in, and formats the job text from the passed job. Cleanup releases the job collection and
 * the vessel header before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.SimultaneousJobs
{
    public class SimultaneousJobsDialogViewModel : BaseNavigationViewModel
    {
        #region Private fields
        private string? _vesselId;
        private string? _parentId;
        #endregion

        #region Constructor
        public SimultaneousJobsDialogViewModel() : base("Simultaneous Operations", "Simultaneous Operations Dialog")
        {
        }
        #endregion

        #region Observable properties
        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel>? _simultaneousJobs;
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel>? SimultaneousJobs
        {
            get { return _simultaneousJobs; }
            set { Set(() => SimultaneousJobs, ref _simultaneousJobs, value); }
        }

        private JsaJobDetailResponseViewModel? _parameter;
        public JsaJobDetailResponseViewModel? Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        private string? _jobNumber;
        public string? JobNumber
        {
            get { return _jobNumber; }
            set { Set(() => JobNumber, ref _jobNumber, value); }
        }

        private string? _jobName;
        public string? JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        private bool _isCritical;
        public bool IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }
        private VesselHeaderDetailViewModel? _vesselHeaderDetail;
        public VesselHeaderDetailViewModel? VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        private List<SystemAreaHierarchyResponse>? _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse>? SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// The order matters. ExtractParameters must run first because the header load reads
        /// VesselHeaderDetail and _vesselId, and SetJobDetails reads _parameter, all of which it
        /// sets.
        /// </summary>
        protected override void Refresh(object? parameter)
        {
            ExtractParameters(parameter);
            // The load is started but not awaited. It runs synchronously up to its first await,
            // then SetJobDetails runs while the header detail is still being fetched.
            Task getDetails = GetVesselHeaderDetails();
            SetJobDetails();
        }
        #endregion

        #region Private methods
        private void ExtractParameters(object? parameter)
        {
            // Any parameter that is not a Dictionary<string, object> leaves every field and
            // property as it was.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object>? param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // A missing key sets the value to null, so a later Refresh without that key
                    // clears what an earlier one set.
                    _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                    _parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
                    // The "as" casts give null instead of throwing when an entry holds a value of
                    // some other type.
                    Parameter = param.ContainsKey("ParamterDetails") ? param["ParamterDetails"] as JsaJobDetailResponseViewModel : null;
                    VesselHeaderDetail = param.ContainsKey("VesselDetail") ? param["VesselDetail"] as VesselHeaderDetailViewModel : null;
                    SystemAreaHierarchyList = param.ContainsKey("SystemAreaKey") ? param["SystemAreaKey"] as List<SystemAreaHierarchyResponse> : null;
                    var data = param.ContainsKey("SimultaneousJobsList") ? param["SimultaneousJobsList"] as List<JsaJobDetailResponse> : null;
                    // The collection is replaced only when the list has at least one job. A
                    // missing or empty list keeps the previous collection, which is null on the
                    // first refresh.
                    if(data != null && data.Any())
                    {
                        // Each response is wrapped in a view model that shares this view model's
                        // NavigationContext.
                        SimultaneousJobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext,
                            data.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)));
                    }
                }
            }
        }

        private async Task GetVesselHeaderDetails()
        {
            // A header passed in under "VesselDetail" is used as given and is not reloaded.
            if (VesselHeaderDetail != null)
                return;
            VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID) { VesselId = _vesselId };

            // The busy indicator stays raised for the duration of the detail fetch.
            AddIsBusy();
            if (VesselHeaderDetail != null)
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            RemoveIsBusy();
        }

        private void SetJobDetails()
        {
            if (_parameter != null)
            {
                // JobNumber holds the combined text. For example, job number "J-12" and name "Hull
                // survey" give "J-12 - Hull survey".
                JobNumber = _parameter.JobNumber + " - " + _parameter.JobName;
                JobName = _parameter.JobName;
                // A null IsCriticalOperation counts as not critical.
                IsCritical = _parameter.IsCriticalOperation == null ? false : (bool)_parameter.IsCriticalOperation;
            }
        }
        #endregion

        #region cleanup
        /// <summary>
        /// Fields are cleared directly, so no change notifications are raised. The base cleanup
        /// runs last, after the owned children are released.
        /// </summary>
        public override void Cleanup()
        {
            if(_simultaneousJobs != null) 
            { 
                _simultaneousJobs.Cleanup();
                _simultaneousJobs = null;
            }
            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
