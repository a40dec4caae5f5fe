/*
 * Loads the possible workflow scenarios for one JSA job and role, and decides which status columns
 * the dialog shows. RefreshAsync copies the navigation parameter into private fields, fetches
 * scenarios from the marine API, narrows them against the completed status-tracker entries, then
 * sets the Show flags. Request building, filtering and visibility all read the fields that
 * ExtractParameters writes, so it must run first. Cleanup releases the scenario collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class JSAPossibleScenariosDialogViewModel : BaseNavigationViewModel
    {
        private string _parentId;
        private string _roleId;
        /// <summary>
        /// Tracker entries from the navigation parameter; only entries flagged IsCompleted are
        /// used, and the last of them is treated as the current status.
        /// </summary>
        private List<JsaStatusTrackerResponse> _trackerList;
        private string _jobId;

        private SpecialisedObservableCollection<JsaPossibleScenarioResponseViewModel> _possibleScenarios;
        public SpecialisedObservableCollection<JsaPossibleScenarioResponseViewModel> PossibleScenarios
        {
            get => _possibleScenarios;
            set => Set(() => PossibleScenarios, ref _possibleScenarios, value);
        }

        private string _jsaName;
        public string JsaName
        {
            get => _jsaName;
            set => Set(() => JsaName, ref _jsaName, value);
        }

        /// <summary>
        /// Every Show flag starts true and is only ever set to false in this class, so a later
        /// refresh cannot bring back a column that an earlier one hid.
        /// </summary>
        private bool _showPlanned = true;
        public bool ShowPlanned
        {
            get { return _showPlanned; }
            set { Set(() => ShowPlanned, ref _showPlanned, value); }
        }

        private bool _showApprovalPending = true;
        public bool ShowApprovalPending
        {
            get { return _showApprovalPending; }
            set { Set(() => ShowApprovalPending, ref _showApprovalPending, value); }
        }

        private bool _showOfficeApprovalPending = true;
        public bool ShowOfficeApprovalPending
        {
            get { return _showOfficeApprovalPending; }
            set { Set(() => ShowOfficeApprovalPending, ref _showOfficeApprovalPending, value); }
        }

        private bool _showApproved = true;
        public bool ShowApproved
        {
            get { return _showApproved; }
            set { Set(() => ShowApproved, ref _showApproved, value); }
        }

        private bool _showComplete = true;
        public bool ShowComplete
        {
            get { return _showComplete; }
            set { Set(() => ShowComplete, ref _showComplete, value); }
        }

        private bool _showCancelled = true;
        public bool ShowCancelled
        {
            get { return _showCancelled; }
            set { Set(() => ShowCancelled, ref _showCancelled, value); }
        }
        
        /// <summary>
        /// Only in design mode is an empty collection created here; at run time PossibleScenarios
        /// stays null until RefreshAsync assigns one.
        /// </summary>
        public JSAPossibleScenariosDialogViewModel() : base("Possible Scenarios", "Possible Scenarios", null)
        {
            if (IsInDesignMode)
            {
                PossibleScenarios = new SpecialisedObservableCollection<JsaPossibleScenarioResponseViewModel>();
            }
        }

        /// <summary>
        /// Scenarios must be loaded before UpdateVisibilities, because its second pass inspects the
        /// loaded collection.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetJsaPossibleScenarios();
            UpdateVisibilities();
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the fields from a previous call unchanged.
            if (parameter is JSANavigationParameter)
            {
                JSANavigationParameter param = (parameter as JSANavigationParameter);
                if (param != null)
                {
                    _roleId = param.RoleId;
                    _parentId = param.ParentId;
                    _trackerList = param.TrackerList;
                    _jobId = param.JobId;
                }
            }
        }

        private async Task GetJsaPossibleScenarios()
        {
            // The busy count is raised before the call and lowered in the finally block, so it is
            // balanced on success, cancellation or error. A new cancellation token replaces the
            // current one before the request is sent.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = GetJsaPossibleScenarioRequest();
            List<JsaPossibleScenarioResponse> scenarioList = null;
            try
            {
                // A null request (blank role id) skips the call, leaving scenarioList null, which
                // ends up as an empty collection.
                if (request != null)
                {
                    scenarioList = await VMService.DataService.SSMarineAPI.GetJsaPossibleScenarios(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            // A fresh list of completed entries is passed because FilterWorkflows removes entries
            // from its argument as it recurses; _trackerList itself is not shortened.
            if (_trackerList != null && _trackerList.Any(t => t.IsCompleted)) scenarioList = FilterWorkflows(_trackerList.Where(t => t.IsCompleted).ToList(), scenarioList);
            // A new collection is assigned in every case, so after a refresh PossibleScenarios is
            // non-null; a null result from filtering (completed or cancelled) gives an empty one.
            if (scenarioList != null && scenarioList.Any()) PossibleScenarios = new SpecialisedObservableCollection<JsaPossibleScenarioResponseViewModel>(NavigationContext, scenarioList.Select(x => new JsaPossibleScenarioResponseViewModel(x, NavigationContext)));
            else PossibleScenarios = new SpecialisedObservableCollection<JsaPossibleScenarioResponseViewModel>(NavigationContext);
        }

        /// <summary>
        /// Walks the tracker entries from last to first, keeping only scenarios whose list for that
        /// entry's status holds the entry's role, then removes the entry and recurses. Example:
        /// entries Planned, ApprovalPending(role A), Approved(role B): the Approved step keeps
        /// scenarios with B in ApprovedList; the ApprovalPending step keeps those with A in
        /// ApprovalPendingList; the Planned step returns the rest. The trackerList argument is
        /// modified in place.
        /// </summary>
        private List<JsaPossibleScenarioResponse> FilterWorkflows(List<JsaStatusTrackerResponse> trackerList, List<JsaPossibleScenarioResponse> scenarios)
        {
            if (trackerList != null && trackerList.Any() && scenarios != null && scenarios.Any())
            {
                var lastTracker = trackerList.LastOrDefault();
                if (lastTracker != null && lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Planned))
                {
                    return scenarios;
                }
                else if (lastTracker != null && lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovalPending))
                {
                    scenarios = scenarios.Where(s => s.ApprovalPendingList != null && s.ApprovalPendingList.Any(l => l.RoleId == lastTracker.RoleId)).ToList();
                    trackerList.Remove(lastTracker);
                    return FilterWorkflows(trackerList, scenarios);
                }
                else if (lastTracker != null && lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.OfficeApprovalPending))
                {
                    scenarios = scenarios.Where(s => s.OfficeApprovalPendingList != null && s.OfficeApprovalPendingList.Any(l => l.RoleId == lastTracker.RoleId)).ToList();
                    // If the remaining history has no ApprovalPending entry, scenarios with no
                    // approval-pending step are preferred, but only when at least one exists;
                    // otherwise the set is left as filtered.
                    if (!trackerList.Any(t => t.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.ApprovalPending)) && scenarios.Any(s => s.ApprovalPendingList == null || !s.ApprovalPendingList.Any())) scenarios = scenarios.Where(s => s.ApprovalPendingList == null || !s.ApprovalPendingList.Any()).ToList();
                    trackerList.Remove(lastTracker);
                    return FilterWorkflows(trackerList, scenarios);
                }
                else if (lastTracker != null && lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Approved))
                {
                    scenarios = scenarios.Where(s => s.ApprovedList != null && s.ApprovedList.Any(l => l.RoleId == lastTracker.RoleId)).ToList();
                    // Same rule one stage later: without an OfficeApprovalPending entry, scenarios
                    // lacking that step are preferred when any exist.
                    if (!trackerList.Any(t => t.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.OfficeApprovalPending)) && scenarios.Any(s => s.OfficeApprovalPendingList == null || !s.OfficeApprovalPendingList.Any())) scenarios = scenarios.Where(s => s.OfficeApprovalPendingList == null || !s.OfficeApprovalPendingList.Any()).ToList();
                    trackerList.Remove(lastTracker);
                    return FilterWorkflows(trackerList, scenarios);
                }
                else if (lastTracker != null && (lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Completed) || lastTracker.StatusId == EnumsHelper.GetKeyValue<JSAStatus>(JSAStatus.Cancelled)))
                {
                    // A completed or cancelled job has no scenarios left to show.
                    return null;
                }
            }
            // Reached when either list is empty or the last entry's status matches none of the
            // branches; the scenarios are returned unchanged.
            return scenarios;
        }

        /// <summary>
        /// First pass hides every column up to and including the current status, for example
        /// Approved hides Planned through Approved, leaving Complete and Cancelled. Second pass
        /// hides any column still shown that no scenario has entries for.
        /// </summary>
        private void UpdateVisibilities()
        {
            // Null when there is no tracker list or no completed entry, which falls to the default
            // case and changes no flag.
            var lastTracker = _trackerList?.Where(t => t.IsCompleted)?.LastOrDefault()?.StatusId;
            switch (lastTracker)
            {
                case var _ when lastTracker == EnumsHelper.GetKeyValue(JSAStatus.Completed) || lastTracker == EnumsHelper.GetKeyValue(JSAStatus.Cancelled):
                    ShowPlanned = false;
                    ShowApprovalPending = false;
                    ShowOfficeApprovalPending = false;
                    ShowApproved = false;
                    ShowComplete = false;
                    ShowCancelled = false;
                    break;
                case var _ when lastTracker == EnumsHelper.GetKeyValue(JSAStatus.Approved):
                    ShowPlanned = false;
                    ShowApprovalPending = false;
                    ShowOfficeApprovalPending = false;
                    ShowApproved = false;
                    break;
                case var _ when lastTracker == EnumsHelper.GetKeyValue(JSAStatus.OfficeApprovalPending):
                    ShowPlanned = false;
                    ShowApprovalPending = false;
                    ShowOfficeApprovalPending = false;
                    break;
                case var _ when lastTracker == EnumsHelper.GetKeyValue(JSAStatus.ApprovalPending):
                    ShowPlanned = false;
                    ShowApprovalPending = false;
                    break;
                case var _ when lastTracker == EnumsHelper.GetKeyValue(JSAStatus.Planned):
                    ShowPlanned = false;
                    break;
                default:
                    break;
            }

            // Skipped for an empty collection. If every scenario has a null Entity, All is true
            // over the empty set and every flag still shown becomes false.
            if (_possibleScenarios != null && _possibleScenarios.Any())
            {
                if (_showPlanned && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.PlannedList == null || !s.Entity.PlannedList.Any())) ShowPlanned = false;
                if (_showApprovalPending && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.ApprovalPendingList == null || !s.Entity.ApprovalPendingList.Any())) ShowApprovalPending = false;
                if (_showOfficeApprovalPending && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.OfficeApprovalPendingList == null || !s.Entity.OfficeApprovalPendingList.Any())) ShowOfficeApprovalPending = false;
                if (_showApproved && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.ApprovedList == null || !s.Entity.ApprovedList.Any())) ShowApproved = false;
                if (_showComplete && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.CompletedList == null || !s.Entity.CompletedList.Any())) ShowComplete = false;
                if (_showCancelled && _possibleScenarios.Where(s => s.Entity != null).All(s => s.Entity.CancelledList == null || !s.Entity.CancelledList.Any())) ShowCancelled = false;
            }
        }

        /// <summary>
        /// A request is built only when the role id is non-blank; JobId is passed as it stands,
        /// possibly null.
        /// </summary>
        private JsaPossibleScenarioRequest GetJsaPossibleScenarioRequest()
        {
            return !string.IsNullOrWhiteSpace(_roleId) ?  new JsaPossibleScenarioRequest()
            {
                RoleId = _roleId,
                JobId = _jobId
            } : null;
        }

        /// <summary>
        /// The backing field is cleaned and cleared directly, so no property-change notification is
        /// raised, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_possibleScenarios != null)
            {
                _possibleScenarios.Cleanup();
                _possibleScenarios = null;
            }
            base.Cleanup();
        }
    }
}
