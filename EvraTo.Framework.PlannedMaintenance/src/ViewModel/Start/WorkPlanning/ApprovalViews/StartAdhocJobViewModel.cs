/*
 * Drives a screen that starts an ad hoc work planning job on a vessel after checking the chosen
 * start date. RefreshAsync reads the vessel and work planning ids from the navigation parameter
 * and loads the header, linked records, risk and user data in parallel. It then loads the job
 * detail into SharedObject and, from that, the jobs running at the same time. StartWorkCommand
 * checks the start date against the plan and completion dates, the linked JSA window and the
 * permit windows, then sends the start request. The result is reported to the user, passed to the
 * caller's callback on success, and the view is closed. Other commands open linked jobs, links and
 * the HSE assessment in view mode.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using GetMaxRiskRequest = EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest;
using MaxRiskResponse = EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews
{
    /// <summary>
    /// Holds the ids from navigation in fields that every loader reads, so ExtractParameters must
    /// run before any fetch. Each loader skips its service call when those ids are blank.
    /// </summary>
    public class StartAdhocJobViewModel : BaseNavigationViewModel
    {
        #region Variables

        //action to be invoked on save successful
        private Action<bool> OnWorkPlanningJobSaved;

        //pms navigation parameter
        private PMSNavigationParameter _pmsParameters;

        //navigation variables
        private string _vesselId;
        /// <summary>
        /// Work planning id from the navigation parameter. It is the key for every detail, link,
        /// risk and start call, and the source id for risk and HSE.
        /// </summary>
        private string _workPlanningId;
        private string _parentNavigationId;

        //passed paremeters
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        //logged in user detail
        private EvraTo.DataServices.Shared.Contracts.Common.User _userDetail;

        //bound properties
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Header detail sets the default start date and gives the plan and completion dates that
        /// the start date validation checks against.
        /// </summary>
        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        private bool _hasPerformingAuthorityOtherJobs;
        private bool _hasOtherJobs;
        private bool _hasSimops;
        /// <summary>
        /// Full job detail. After GetWorkPlanningDetailAsync it is never null, and
        /// GetSimultaneousJobs reads its vessel, job, plan date and crew ids.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        private SpecialisedObservableCollection<LinkedWorkPlanningHseResponseViewModel> _linkedHseDetails;
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _performingAuthorityOtherJobs;
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _otherSimultaneousJobs;
        /// <summary>
        /// Risk colour and description come from the highest leading digit in the max risk
        /// description; see SetRiskAssessmentProperties.
        /// </summary>
        private KPI _riskColor;
        private string _riskDescription;

        //locals
        private int _maxRiskCount = 0;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set
            {
                Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value);
            }
        }

        private DateTime? _selectedWorkPlanningStartDate = default(DateTime?);
        public DateTime? SelectedWorkPlanningStartDate
        {
            get { return _selectedWorkPlanningStartDate; }
            set
            {
                // Set returns true only when the value really changes, so the form is marked dirty
                // only on a real change. Loading the default from the header writes the field
                // directly and skips this.
                if (Set(() => SelectedWorkPlanningStartDate, ref _selectedWorkPlanningStartDate, value))
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// These three flags have no setter. GetSimultaneousJobs writes their fields and raises
        /// PropertyChanged for them by hand.
        /// </summary>
        public bool HasPerformingAuthorityOtherJobs
        {
            get { return _hasPerformingAuthorityOtherJobs; }
        }

        public bool HasOtherJobs
        {
            get { return _hasOtherJobs; }
        }

        public bool HasSimops
        {
            get { return _hasSimops; }
        }

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get { return _linkedPermits; }
            set
            {
                Set(() => LinkedPermits, ref _linkedPermits, value);
            }
        }

        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get { return _linkedJsaDetails; }
            set
            {
                Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value);
            }
        }

        public SpecialisedObservableCollection<LinkedWorkPlanningHseResponseViewModel> LinkedHseDetails
        {
            get { return _linkedHseDetails; }
            set
            {
                Set(() => LinkedHseDetails, ref _linkedHseDetails, value);
            }
        }

        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> PerformingAuthorityOtherJobs
        {
            get { return _performingAuthorityOtherJobs; }
            set
            {
                Set(() => PerformingAuthorityOtherJobs, ref _performingAuthorityOtherJobs, value);
            }
        }

        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> OtherSimultaneousJobs
        {
            get { return _otherSimultaneousJobs; }
            set
            {
                Set(() => OtherSimultaneousJobs, ref _otherSimultaneousJobs, value);
            }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        /// <summary>
        /// The binding name is spelled RiskDesription, so views must bind to that exact name.
        /// </summary>
        public string RiskDesription
        {
            get { return _riskDescription; }
            set { Set(() => RiskDesription, ref _riskDescription, value); }
        }

        //save/Edit
        private RelayCommand _startWorkCommand;
        public RelayCommand StartWorkCommand
        {
            get
            {
                // Commands are created on first read and cached. Cleanup clears some of them, so
                // the next read after cleanup builds a new one.
                return _startWorkCommand ?? (_startWorkCommand = new RelayCommand(StartWork));
            }
        }

        //view links command
        private RelayCommand<SimultaneousJobDetailResponseViewModel> _navigateViewLinksCommand;
        public RelayCommand<SimultaneousJobDetailResponseViewModel> NavigateViewLinksCommand
        {
            get
            {
                return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand<SimultaneousJobDetailResponseViewModel>(NavigateViewLinks));
            }
        }

        //view adhoc command
        private RelayCommand<SimultaneousJobDetailResponseViewModel> _viewAdhocJobCommand;
        public RelayCommand<SimultaneousJobDetailResponseViewModel> ViewAdhocJobCommand
        {
            get
            {
                return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand<SimultaneousJobDetailResponseViewModel>(ViewAdhocJoc));
            }
        }

        //view hse command
        private RelayCommand _viewHseCommand;
        public RelayCommand ViewHseCommand
        {
            get
            {
                return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The validation rules are registered once here. In design mode a blank vessel header is
        /// created so the designer has something to bind to.
        /// </summary>
        public StartAdhocJobViewModel() : base(" Start", " Start")
        {
            CreateValidations();
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        #endregion

        #region Life cycle
        /// <summary>
        /// Order matters: parameters first, then the parallel load, then the job detail, and last
        /// the simultaneous jobs, which read SharedObject set by the step before.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetViewDataAsync();
            await GetWorkPlanningDetailAsync();
            await GetSimultaneousJobs();
        }

        /// <summary>
        /// Loads other jobs that overlap this one and splits them into two groups: jobs with the
        /// same performing authority and all others.
        /// </summary>
        private async Task GetSimultaneousJobs()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<SimultaneousJobDetailResponse> response = null;

            try
            {
                // Both vessel and job id must be present, or no call is made and both groups stay
                // empty.
                if (!string.IsNullOrWhiteSpace(SharedObject.VesselId) &&
                    !string.IsNullOrWhiteSpace(SharedObject.PpwId))
                {
                    WorkPlanningSimultaneousJobRequest request = new WorkPlanningSimultaneousJobRequest()
                    {
                        VesselId = SharedObject.VesselId,
                        PpwId = SharedObject.PpwId,
                        PlanDate = SharedObject.PlanDate,
                        PerformingAuthorityCrewId = SharedObject.PerformingAuthorityCrwId,
                        PerformingAuthorityCrewIdTp = SharedObject.PerformingAuthorityCrwIdTp
                    };

                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningSimultaneousJobs(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { } // don't alert  
            finally { RemoveIsBusy(); }

            // Both flags and both collections are reset before the new result is applied, so a
            // refresh with no overlaps clears what an earlier load showed.
            _hasPerformingAuthorityOtherJobs = false;
            RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);

            _hasOtherJobs = false;
            RaisePropertyChanged(() => HasOtherJobs);

            PerformingAuthorityOtherJobs = null;
            OtherSimultaneousJobs = null;

            if (response != null && response.Any())
            {
                if (response.Any(x => x.IsPerformingAuthoritySame))
                {
                    _hasPerformingAuthorityOtherJobs = true;
                    RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);

                    // Each item gets the vessel id copied from SharedObject, since
                    // NavigateViewLinks and ViewAdhocJoc build their navigation from the selected
                    // item and this view's vessel.
                    PerformingAuthorityOtherJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext,
                                                                    response.Where(x => x.IsPerformingAuthoritySame).
                                                                            Select(y =>
                                                                            new SimultaneousJobDetailResponseViewModel(y, NavigationContext)
                                                                            {
                                                                                VesselId = SharedObject.VesselId
                                                                            }));
                }

                // One response can fill both groups. For example, three jobs with one
                // same-authority job give one item here and two in OtherSimultaneousJobs.
                if (response.Any(x => !x.IsPerformingAuthoritySame))
                {
                    _hasOtherJobs = true;
                    RaisePropertyChanged(() => HasOtherJobs);

                    OtherSimultaneousJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext,
                                                                    response.Where(x => !x.IsPerformingAuthoritySame).
                                                                            Select(y =>
                                                                            new SimultaneousJobDetailResponseViewModel(y, NavigationContext)
                                                                            {
                                                                                VesselId = SharedObject.VesselId
                                                                            }));
                }
            }

            // HasSimops is true when either group has at least one job.
            _hasSimops = (_hasPerformingAuthorityOtherJobs || _hasOtherJobs);
            RaisePropertyChanged(() => HasSimops);
        }

        /// <summary>
        /// Loads the full job detail into SharedObject. If the ids are blank or the call is
        /// cancelled, it falls back to an empty detail so later steps never see null.
        /// </summary>
        private async Task GetWorkPlanningDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse detail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    detail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { } // don't alert  
            finally { RemoveIsBusy(); }

            if (detail != null)
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(detail, NavigationContext, false);
            }
            else
            {
                // The fallback keeps the vessel id and marks the source as a planning workpack.
                SharedObject = new WorkPlanningDetailResponseViewModel(NavigationContext, false)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.PlanningWorkpack)
                };
            }
        }

        private void CreateValidations()
        {
            // Rules are checked in order and the first failure is returned. With a plan date of
            // the 10th and a completion date of the 20th, the 9th fails the plan date rule and the
            // 21st fails the completion date rule. An empty string means the date is valid.
            AddPropertyValidation(() => SelectedWorkPlanningStartDate, () =>
            {
                if (!SelectedWorkPlanningStartDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }

                if (SelectedWorkPlanningStartDate < WorkPlanningHeaderDetail.PlanDate)
                {
                    return "Start date cannot be less than plan date";
                }

                // The completion date rule applies only when an estimated completion date exists.
                if (WorkPlanningHeaderDetail.EstimatedCompletionDate != null && 
                    SelectedWorkPlanningStartDate > WorkPlanningHeaderDetail.EstimatedCompletionDate)
                {
                    return "Start date cannot be greater than esimated completion date.";
                }
                return string.Empty;
            });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Starts seven loaders together on one shared cancellation token and waits for all of
        /// them. Most loaders catch their own cancellation. The vessel header gets no token and
        /// refreshes on its own.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var asyncCalls = new List<Task> { GetVesselHeaderDetail(), GetWorkPlanningHeaderDetail(cancelToken),
                                                        GetLinkedPermitDetail(cancelToken), GetLinkedJsaDetail(cancelToken),
                                                        GetMaxRisk(cancelToken), GetLinkedHseDetail(cancelToken),
                                                        GetLoggedInUserDetails(cancelToken)};
                // Task.WhenAll rethrows a loader's exception here. A cancellation ends the load
                // quietly, and busy state is always removed in finally.
                await Task.WhenAll(asyncCalls);

            }
            catch (OperationCanceledException) { return; } // don't alert  
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// The token is accepted for the same signature as the other loaders but is not passed to
        /// the session call.
        /// </summary>
        private async Task GetLoggedInUserDetails(System.Threading.CancellationToken token)
        {
            try
            {
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Loads the header and uses its plan date as the default start date.
        /// </summary>
        private async Task GetWorkPlanningHeaderDetail(System.Threading.CancellationToken cancelToken)
        {
            WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (WorkPlanningHeaderDetails != null)
            {
                WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails, NavigationContext);

                if (WorkPlanningHeaderDetail != null)
                {
                    // Writes the backing field and raises the change by hand, bypassing the setter
                    // so the loaded default does not mark the form dirty.
                    _selectedWorkPlanningStartDate = WorkPlanningHeaderDetail.PlanDate;
                    RaisePropertyChanged(() => SelectedWorkPlanningStartDate);
                }
            }
        }

        /// <summary>
        /// Reuses the existing header view model when there is one and only points it at the
        /// current vessel before refreshing.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private async Task GetLinkedPermitDetail(System.Threading.CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningEPermitResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // An empty or missing response leaves LinkedPermits unchanged.
            if (response != null && response.Any())
            {
                int counter = 0;
                // counter is captured by the lambda and increased as the collection enumerates, so
                // permits get the scope names PermitDetail1, PermitDetail2 and so on, in response
                // order.
                LinkedPermits = new SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext,
                                                                        response.Select((x) => new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)
                                                                        {
                                                                            WorkPlanningSharedSizeScope = "PermitDetail" + ++counter
                                                                        }));
            }
        }

        private async Task GetLinkedJsaDetail(System.Threading.CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (linkedJsaDetail != null && linkedJsaDetail.Any())
            {
                // Only the first linked JSA is kept; ValidateJsaEstimateDate checks only this one.
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(), NavigationContext);
            }
        }

        private async Task GetLinkedHseDetail(System.Threading.CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningHseResponse> linkedHseDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    linkedHseDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningHse(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // An empty or missing response leaves LinkedHseDetails unchanged.
            if (linkedHseDetail != null && linkedHseDetail.Any())
            {
                LinkedHseDetails = new SpecialisedObservableCollection<LinkedWorkPlanningHseResponseViewModel>(NavigationContext,
                                                                        linkedHseDetail.Select((x) => new LinkedWorkPlanningHseResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// If the parameter is not a PMSNavigationParameter, the fields keep their earlier values;
        /// on a first load they stay null and every fetch skips its call.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _pmsParameters = parameter as PMSNavigationParameter;
            if (_pmsParameters != null)
            {
                _vesselId = _pmsParameters.VesselId;
                _parentNavigationId = _pmsParameters.ParentId;
                _workPlanningId = _pmsParameters.WorkPlanningId;
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningJobSaved;
            }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failed check, so at most one of the JSA or
        /// permit alerts is shown. SaveWork is started without being awaited, so the command
        /// returns while the save runs on.
        /// </summary>
        private void StartWork()
        {
            if (Validate() && ValidateJsaEstimateDate() && ValidatePermitDate())
            {
                var task = SaveWork();
            }
        }

        /// <summary>
        /// With no linked JSA the check passes. Otherwise the start date must lie within the JSA
        /// window, both ends included. Comparisons on DateTime? are false when either side is null,
        /// so a missing date fails.
        /// </summary>
        private bool ValidateJsaEstimateDate()
        {
            if (LinkedJsaDetails != null)
            {
                if (LinkedJsaDetails.EstimatedEndDate >= _selectedWorkPlanningStartDate &&
                    _selectedWorkPlanningStartDate >= LinkedJsaDetails.EstimatedStartDate)
                {
                    return true;
                }
                VMService.DialogService.Alert("Jsa start and end date should be as per the start date of job.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// With no permits the check passes. Otherwise at least one permit's window must contain
        /// the start date. For permits covering the 1st to the 5th and the 10th to the 15th, the
        /// 12th passes and the 7th fails.
        /// </summary>
        private bool ValidatePermitDate()
        {
            if (LinkedPermits != null && LinkedPermits.Any())
            {
                if (LinkedPermits.Where((x) => x.PermitToDate >= _selectedWorkPlanningStartDate &&
                    _selectedWorkPlanningStartDate >= x.PermitFromDate).Count() > 0)
                {
                    return true;
                }
                VMService.DialogService.Alert("Permit start and end date should be as per the start date of job.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the links view for the selected job, using this view's vessel and the selected
        /// job's id.
        /// </summary>
        private void NavigateViewLinks(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter pMSNavigationParameter = new PMSNavigationParameter
            {
                VesselId = this.SharedObject?.VesselId,
                WorkPlanningId = selectedJob.PpwId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(this.NavigationContext, pMSNavigationParameter);
        }

        /// <summary>
        /// Opens the selected job in view mode, with this view as parent, and no authority detail,
        /// so the target view gets no crew authority from here.
        /// </summary>
        private void ViewAdhocJoc(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter pMSNavigationParameter = new PMSNavigationParameter
            {
                VesselId = this.SharedObject?.VesselId,
                ParentId = ID,
                UserAuthorityDetail = null,
                WorkPlanningId = selectedJob.PpwId,
                StatusId = selectedJob.StatusId,
                IsInViewMode = true,
                SourceId = selectedJob.SourceId,
                SourceTypeId = selectedJob.SourceTypeId
            };

            // Change-in-scope jobs open in the COW plan dialog. Every other source type opens in
            // the ad hoc job view.
            if (selectedJob.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.ChangeInScope))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, pMSNavigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, pMSNavigationParameter);
            }
        }

        /// <summary>
        /// Sends the start request and reports the outcome. When the request cannot be built, no
        /// call is made and the failure message is shown.
        /// </summary>
        private async Task SaveWork()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var request = GetStartWorkPlanningJobRequest();
            UpdateResponse<bool> response = null;
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.StartWorkPlanningJob(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { } // don't alert  
            catch (Exception) { } // response stays null, so failure is reported below
            finally { RemoveIsBusy(); }
            // Only an explicit true result counts as success. A null response, a false result, a
            // cancellation or a failed call all report failure.
            if (response != null && response.Result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Informational, "Work started successfully.");
                if (OnWorkPlanningJobSaved != null)
                {
                    // The caller's callback is only told about success. It is never called with
                    // false.
                    OnWorkPlanningJobSaved(true);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to start work.");
            }

            // The view closes after both success and failure.
            CloseAfterSave();
        }

        /// <summary>
        /// A request is built only with a job id, a vessel id and a chosen start date. Crew fields
        /// come from the authority detail passed in and user fields from the session user, and each
        /// is null when its source is missing.
        /// </summary>
        private StartWorkPlanningJobRequest GetStartWorkPlanningJobRequest()
        {
            if (!string.IsNullOrWhiteSpace(_workPlanningId) && !string.IsNullOrWhiteSpace(_vesselId) && _selectedWorkPlanningStartDate.HasValue)
            {
                return new StartWorkPlanningJobRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    StartDate = this._selectedWorkPlanningStartDate,
                    CrwId = this._userAuthorityDetail != null ? this._userAuthorityDetail.CrwId : null,
                    CrwIdTp = this._userAuthorityDetail != null ? this._userAuthorityDetail.CrwTempId : null,
                    RankId = this._userAuthorityDetail != null ? this._userAuthorityDetail.RankId : null,
                    UserId = _userDetail != null ? _userDetail.UserId : null,
                    RoleId = this._userDetail != null ? this._userDetail.PrimaryRole?.RoleId : null
                };
            }
            return null;
        }

        /// <summary>
        /// Asks for the highest risk on this job's assessment. No response, a cancellation or a
        /// blank description leave the risk properties as they were.
        /// </summary>
        private async Task GetMaxRisk(System.Threading.CancellationToken cancelToken)
        {
            MaxRiskResponse response = null;
            GetMaxRiskRequest request = GetMaxRiskRequest();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                SetRiskAssessmentProperties(response.MaxRiskFactorDesc);
            }
        }

        /// <summary>
        /// Uses the work planning id as source with the PMS ad hoc risk source type, the same pair
        /// GetHSEAssessmentRequest passes for the HSE view.
        /// </summary>
        private GetMaxRiskRequest GetMaxRiskRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
            {
                return new GetMaxRiskRequest()
                {
                    SourceId = _workPlanningId,
                    MlaIdSource = EnumsHelper.GetKeyValue(RiskAssessmentSource.PMSAdHoc),
                    VesselId = _vesselId
                };
            }
            return null;
        }

        /// <summary>
        /// Reads the first character of the description as the risk level and keeps it only if it
        /// is higher than the level stored. For example, a stored 3 with a new description starting
        /// with 5 moves to 5 and Red, and a later description starting with 2 changes nothing.
        /// </summary>
        private void SetRiskAssessmentProperties(string riskFactorDescription)
        {
            if (!string.IsNullOrWhiteSpace(riskFactorDescription) && _maxRiskCount < Convert.ToInt32(riskFactorDescription.Substring(0, 1)))
            {
                _maxRiskCount = Convert.ToInt32(riskFactorDescription.Substring(0, 1));
                RiskDesription = riskFactorDescription;
                RiskColor = GetRiskColor(_maxRiskCount);
            }
        }

        /// <summary>
        /// Maps level 1 or 2 to Amber, 3 or 4 to ORANGE and 5 or 6 to Red. Any other number,
        /// including 0, falls back to Amber.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Amber;
                case 3:
                case 4:
                    return KPI.ORANGE;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Amber;
            }
        }

        /// <summary>
        /// Opens the linked HSE assessment for this job in view mode.
        /// </summary>
        private void ViewHse()
        {
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, GetHSEAssessmentRequest(true));
        }

        /// <summary>
        /// SkipDefault and IsSafetyPrecautionsHidden are always set to true here; only the view
        /// mode flag depends on the caller.
        /// </summary>
        private PMSNavigationParameter GetHSEAssessmentRequest(bool isViewMode = false)
        {
            return new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                SourceId = _workPlanningId,
                SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.PMSAdHoc),
                IsInViewMode = isViewMode,
                SkipDefault = true,
                IsSafetyPrecautionsHidden = true
            };
        }

        /// <summary>
        /// Cleans up the two child view models this class created, then drops the data, the save
        /// callback and some cached commands, so the view model no longer holds the caller or
        /// loaded records. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workPlanningHeaderDetail != null)
            {
                _workPlanningHeaderDetail.Cleanup();
                _workPlanningHeaderDetail = null;
            }
            _sharedObject = null;
            _linkedPermits = null;
            _linkedJsaDetails = null;
            _linkedHseDetails = null;
            OnWorkPlanningJobSaved = null;
            _performingAuthorityOtherJobs = null;
            _otherSimultaneousJobs = null;
            _startWorkCommand = null;
            _viewAdhocJobCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
