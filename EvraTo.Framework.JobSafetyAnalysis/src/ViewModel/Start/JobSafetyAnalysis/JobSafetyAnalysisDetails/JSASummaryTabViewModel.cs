/*
 * Builds the summary tab for one job safety analysis. Each refresh loads three things in parallel:
 * attribute lookups, simultaneous jobs and linked e-permits. It then loads the job summary and, in
 * some statuses, the responsibility acknowledgement log. The loaded job feeds a fixed list of six
 * detail sections, each flagged as pending from permit statuses, crew acknowledgement and open
 * tasks. Selecting a section disposes the previous detail view model and builds a new one from
 * cached fields shared by all sections. A "RefreshJob" messenger broadcast reloads only the job
 * details, and Cleanup must run to drop that subscription and release child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Purchasing;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Parameter, inherited from the base tab, holds the job row, and the status checks below
    /// compare Parameter.Status with enum description text, so Parameter must be set before any
    /// check runs.
    /// </summary>
    public class JSASummaryTabViewModel : TabItemViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// Called after job details load and after section flags are recalculated, so an owner can
        /// update its pending-approval header; when it is null nothing is notified.
        /// </summary>
        public Action RefreshPendingApprovalHeader;

        /// <summary>
        /// Set by the constructor, then overwritten on every Refresh with the selected vessel
        /// identifier, or null, which stops the simultaneous-jobs request from being built.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Copied from the parameter on Refresh; while false, simultaneous jobs are not fetched and
        /// the list keeps whatever it held before.
        /// </summary>
        private bool _isSimopsVisible;
        /// <summary>
        /// Text taken from one attribute lookup entry and handed to the crew list view.
        /// </summary>
        private string _meetingGuidelines;
        /// <summary>
        /// The row from the last Refresh with a non-null parameter; it supplies the job id and
        /// dates for every request, and while it is null the request builders return null.
        /// </summary>
        private JsaJobDetailResponseViewModel _refreshParameter;
        private List<JsaJobDetailResponse> _simultaneousJobs;
        /// <summary>
        /// Replaced on every permit load with a fresh list, which is empty when the service
        /// returned null or the call was cancelled.
        /// </summary>
        private List<LinkedEPermitDetailResponse> _ePermitList;
        /// <summary>
        /// When true, crews acknowledge through PIN/password, so the responsibility acknowledgement
        /// log is neither loaded nor offered.
        /// </summary>
        private bool _crewToolboxTalkAcknowledgementWithPINPassword;

        /// <summary>
        /// The first responsibility-acknowledge audit entry for the job, or null when there is
        /// none.
        /// </summary>
        private JsaAuditLogDetail _responsibleUserAckLog;

        /// <summary>
        /// Gates both open-task checks; nothing in this class assigns it.
        /// </summary>
        private bool _isTaskCompletionMandatory;
        public bool IsTaskCompletionMandatory
        {
            get => _isTaskCompletionMandatory;
            set => Set(() => IsTaskCompletionMandatory, ref _isTaskCompletionMandatory, value);
        }

        /// <summary>
        /// Created once by InitialiseStatusTracker and reused across refreshes until Cleanup.
        /// </summary>
        private JSAStatusTrackerViewModel _statusTracker;
        public JSAStatusTrackerViewModel StatusTracker
        {
            get => _statusTracker;
            set => Set(() => StatusTracker, ref _statusTracker, value);
        }

        private JSAJobDetailViewModel _selectedJSADetails;
        public JSAJobDetailViewModel SelectedJSADetails
        {
            get => _selectedJSADetails;
            set => Set(() => SelectedJSADetails, ref _selectedJSADetails, value);
        }

        private SpecialisedObservableCollection<ManageJsaSummaryDetailsSectionViewModel> _detailSectionList;
        public SpecialisedObservableCollection<ManageJsaSummaryDetailsSectionViewModel> DetailSectionList
        {
            get => _detailSectionList;
            set => Set(() => DetailSectionList, ref _detailSectionList, value);
        }

        private ManageJsaSummaryDetailsSectionViewModel _selectedDetail;
        public ManageJsaSummaryDetailsSectionViewModel SelectedDetail
        {
            get => _selectedDetail;
            set
            {
                // Set returns true only when the value actually changes, so selecting the already
                // selected section does not rebuild its detail view.
                if (Set(() => SelectedDetail, ref _selectedDetail, value))
                {
                    OnSelectedDetailChanged();
                }
            }
        }

        private BaseViewModel _selectedTargetView;
        public BaseViewModel SelectedTargetView
        {
            get => _selectedTargetView;
            set => Set(() => SelectedTargetView, ref _selectedTargetView, value);
        }

        /// <summary>
        /// Separate from Parameter: it decides whether the tab opens on the task breakdown and
        /// supplies risk and job header values to that view.
        /// </summary>
        private JsaJobDetailResponseViewModel _jsaParamater;
        public JsaJobDetailResponseViewModel JsaParameter
        {
            get => _jsaParamater;
            set => Set(() => JsaParameter, ref _jsaParamater, value);
        }

        /// <summary>
        /// Subscribes to bool messages sent with the "RefreshJob" token; Cleanup removes the same
        /// subscription, so every instance built here needs Cleanup to stop receiving broadcasts.
        /// </summary>
        public JSASummaryTabViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "SUMMARY", true, false)
        {
            Messenger.Default.Register<bool>(this, "RefreshJob", RefreshJob);
            _vesselId = vesselId;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and registers no messenger
        /// subscription.
        /// </summary>
        public JSASummaryTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// With a null parameter only the status tracker and the side-panel message run; nothing is
        /// loaded.
        /// </summary>
        public override void Refresh(JsaJobDetailResponseViewModel parameter)
        {
            InitialiseStatusTracker();
            SendSidePanelMessenger();

            if (parameter != null)
            {
                _refreshParameter = parameter;
                // Gives the row delegates bound to this tab, so code holding the row can check
                // permit validity, crew acknowledgement and open tasks against this tab's loaded
                // data, or jump to a section.
                _refreshParameter.CheckPermitValidity = CheckPermitValidity;
                _refreshParameter.SetPermitAndLinksSection = SetPermitAndLinksSection;
                _refreshParameter.CheckAllCrewAcknowledge = CheckAllCrewAcknowledge;
                _refreshParameter.CheckIfTaskIsOpen = CheckIfTaskIsOpen;
                _refreshParameter.SetCrewListSection = SetCrewListSection;
                _refreshParameter.SetTaskBreakdownSection = SetTaskBreakdownSection;
                _isSimopsVisible = parameter.IsSimultaneousJobVisible;
                _crewToolboxTalkAcknowledgementWithPINPassword = parameter.CrewToolboxTalkAcknowledgementWithPINPassword;
                // Null when no vessel is selected or its identifier is blank.
                _vesselId = parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) ? parameter.SelectedVessel.Identifier : null;
                // Not awaited, so the loads finish after Refresh returns while base.Refresh runs
                // at once.
                var task = RefreshAsync();

                base.Refresh(parameter);
            }
        }

        private async Task RefreshAsync()
        {
            // Cancels any earlier load before taking a token, so a quick second Refresh abandons
            // the first one's requests.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            // The three loads are independent; each swallows cancellation, so WhenAll still
            // completes when the token is cancelled.
            await Task.WhenAll(GetAttributeList(cancelToken),
                GetSimultaneousJobs(cancelToken),
                GetLinkedEPermitsList(cancelToken));

            // Runs after the parallel loads because building the sections reads _ePermitList, and
            // the detail views take the guidelines and simultaneous jobs.
            await GetJobDetails(cancelToken);

            // The log is fetched only when PIN/password mode is off, a job is loaded, and the
            // status allows crew acknowledgement or is Closed.
            if (!_crewToolboxTalkAcknowledgementWithPINPassword && SelectedJSADetails != null &&
                (IsCrewListAcknowledgementAllowed() || Parameter.Status == JSAStatus.Closed.GetDescription()))
            {
                await GetResponsibilityUserAcknowledgementLog(cancelToken);
            }
        }

        private async Task GetAttributeList(CancellationToken cancelToken)
        {
            // Paired with RemoveIsBusy in finally, so the busy count drops even when the call is
            // cancelled.
            AddIsBusy();
            var result = new List<JSAAttributeLookup>();
            try
            {
                result = await VMService.DataService.VesselJSAService.GetJSAAttributeLookup(cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            // Only the entry with one fixed JslId is used; when it is absent, _meetingGuidelines
            // keeps its previous value.
            if (result != null && result.Any())
            {
                if (result.Any(x => x.JslId == "GLAS00000062"))
                {
                    _meetingGuidelines = result.FirstOrDefault(x => x.JslId == "GLAS00000062")
                        .ParameterDetail;
                }
            }
        }

        private async Task GetSimultaneousJobs(CancellationToken token)
        {
            // Returns before touching the busy count when the feature is off.
            if (!_isSimopsVisible) { return; }

            AddIsBusy();
            JSASimultaneousJobRequest request = GetSimultaneousJobRequest();
            try
            {
                // A null request means no refresh parameter or no vessel id, and the previous
                // _simultaneousJobs stays in place.
                if (request != null)
                {
                    _simultaneousJobs = await VMService.DataService.VesselJSAService.GetJsaSimultaneousJobs(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Builds the request from the vessel, the job id and the job's estimated start and end
        /// dates.
        /// </summary>
        private JSASimultaneousJobRequest GetSimultaneousJobRequest()
        {
            if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new JSASimultaneousJobRequest
                {
                    VesselId = _vesselId,
                    JobId = _refreshParameter.JobId,
                    StartDate = _refreshParameter.EstimatedStartDate,
                    EndDate = _refreshParameter.EstimatedEndDate,
                };
            };

            return null;
        }

        private async Task GetLinkedEPermitsList(CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = GetLinkedEpermitDetailRequest();
            List<LinkedEPermitDetailResponse> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            // Always leaves a non-null list, so later checks see "no permits" rather than "not
            // loaded" once a load has run.
            if (response != null)
            {
                _ePermitList = new List<LinkedEPermitDetailResponse>(response);
            }
            else
            {
                _ePermitList = new List<LinkedEPermitDetailResponse>();
            }
        }

        /// <summary>
        /// Returns null when there is no row or its job id is blank, which ends the load with an
        /// empty permit list.
        /// </summary>
        private LinkedEpermitDetailRequest GetLinkedEpermitDetailRequest()
        {
            if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.JobId)) return new LinkedEpermitDetailRequest
            {
                VesselId = _vesselId,
                VlkIdAssociationType = VesselModuleAssociationType.JSA.GetKeyValue(),
                LinkedPkId = _refreshParameter.JobId,
                LinkedTable = VesselModuleAssociationTable.VslJobSafety.GetKeyValue()
            }; return null;
        }

        /// <summary>
        /// Only a true payload reloads. It replaces the current token, cancelling any running load,
        /// and refetches job details without refetching permits, attributes or simultaneous jobs.
        /// </summary>
        private void RefreshJob(bool obj)
        {
            if (obj)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var task = RefreshJobAsync(token);
            }
        }

        private async Task RefreshJobAsync(CancellationToken token)
        {
            await GetJobDetails(token);
            if (!_crewToolboxTalkAcknowledgementWithPINPassword && SelectedJSADetails != null &&
                (IsCrewListAcknowledgementAllowed() || Parameter.Status == JSAStatus.Closed.GetDescription()))
            {
                await GetResponsibilityUserAcknowledgementLog(token);
            }
        }

        /// <summary>
        /// The audit call uses a newly created current token, not the token passed in, and any
        /// earlier current token is released first.
        /// </summary>
        private async Task GetResponsibilityUserAcknowledgementLog(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();
                // _selectedJSADetails must be non-null here; both callers check SelectedJSADetails
                // before calling.
                var request = new JSAAuditLogRequest
                {
                    JobId = _selectedJSADetails.JobId,
                    EventTypes = new List<string> { JSAAuditEventType.ResponsibilityAcknowledge.GetKeyValue() }

                };

                var logs = await VMService.DataService.VesselJSAService.GetJsaAuditLogByJobId(request, cancellationToken);

                // The first returned entry is kept; an empty or null result clears the cached log.
                if (logs != null && logs.Any())
                {
                    _responsibleUserAckLog = logs.FirstOrDefault();
                }
                else
                    _responsibleUserAckLog = null;
            }
            catch (OperationCanceledException)
            {

            }

            RemoveIsBusy();
        }

        private async Task GetJobDetails(CancellationToken cancelToken)
        {
            this.AddIsBusy();
            // Starts as an empty detail, so with no job id, or a cancelled call, a view model is
            // still built from an empty entity.
            var result = new JSAJobDetail();

            try
            {
                if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.JobId))
                {
                    result = await VMService.DataService.VesselJSAService.GetJSASummary(_refreshParameter.JobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            // A null service result leaves the previous SelectedJSADetails in place, but the
            // sections are still rebuilt below.
            if (result != null)
            {
                SelectedJSADetails = new JSAJobDetailViewModel(result, NavigationContext, false);
                // Shown as "forename, lastname", e.g. forename "A" and last name "B" give "A, B".
                SelectedJSADetails.Responsibility = $"{SelectedJSADetails.CrewForeName}, {SelectedJSADetails.CrewLastName}";

                if (SelectedJSADetails.Entity != null && SelectedJSADetails.Entity.AttributeList != null && SelectedJSADetails.Entity.AttributeList.Any())
                {
                    // Precautions are the non-deleted attributes of the precaution type, in
                    // SortOrder order.
                    SelectedJSADetails.SafetyPrecautionList = new SpecialisedObservableCollection<JSAAttributeDetail>(SelectedJSADetails.Entity.AttributeList.OrderBy(y => y.SortOrder).Where(x => x.AttributeType == JSAAttributeLookupType.JSAPrecaution.GetDescription() && !x.IsDeleted));
                    SelectedJSADetails.OtherSafetyPrecaution = new JSAAttributeDetail();
                    // A non-deleted attribute with neither a permit number nor a JslId counts as
                    // the other safety precaution; the first one found is used, and
                    // OtherSafetyAvailable records whether one exists.
                    if (SelectedJSADetails.Entity.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null && !x.IsDeleted).Any())
                    {
                        SelectedJSADetails.OtherSafetyPrecaution = SelectedJSADetails.Entity.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null && !x.IsDeleted).FirstOrDefault();
                        SelectedJSADetails.OtherSafetyAvailable = true;
                    }
                    else
                    {
                        SelectedJSADetails.OtherSafetyAvailable = false;
                    }
                }

                if (SelectedJSADetails.Entity != null && SelectedJSADetails.Entity.TaskBreakdownList != null && SelectedJSADetails.Entity.TaskBreakdownList.Any())
                {
                    // Renumbers visible tasks from 1 after dropping deleted ones and ordering by
                    // sequence number, with a missing number counted as 0, then by estimated
                    // completion. For example, sequences 2, null and 1 get SeqNo 3, 1 and 2.
                    int _seqNum = 0;
                    SelectedJSADetails.TaskBreakdownList = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>();
                    foreach (var task in SelectedJSADetails.Entity.TaskBreakdownList.Where(x => !x.IsDeleted).OrderBy(y => y.TaskSequenceNo ?? 0).ThenBy(z => z.EstCompletionDateTime))
                    {
                        _seqNum += 1;
                        SelectedJSADetails.TaskBreakdownList.Add(new JSATaskBreakdownDetailViewModel(task, NavigationContext) { SeqNo = _seqNum });
                    }
                }
            }

            // Sections are rebuilt only after the job is set, because their pending flags and the
            // outstanding-task count read SelectedJSADetails.
            InitialiseDetailSectionList();
            SelectFirstDetail();

            if (RefreshPendingApprovalHeader != null)
            {
                RefreshPendingApprovalHeader();
            }
        }

        /// <summary>
        /// Nulling first raises a change for the old collection. The new list always holds these
        /// six sections in this order, and its first entry is the default selection.
        /// </summary>
        private void InitialiseDetailSectionList()
        {
            if (DetailSectionList != null)
            {
                DetailSectionList = null;
            }

            if (DetailSectionList == null)
            {
                DetailSectionList = new SpecialisedObservableCollection<ManageJsaSummaryDetailsSectionViewModel>(NavigationContext)
                {
                    GetDetailsSection(JsaSummaryDetailsSection.JSADetails),
                    GetDetailsSection(JsaSummaryDetailsSection.TasksBreakdown, true),
                    GetDetailsSection(JsaSummaryDetailsSection.PermitAndLinks, true),
                    GetDetailsSection(JsaSummaryDetailsSection.RiskAssessment),
                    GetDetailsSection(JsaSummaryDetailsSection.CrewList, true),
                    GetDetailsSection(JsaSummaryDetailsSection.Attachments)
                };
            }
        }

        /// <summary>
        /// The task breakdown view calls this to rerun the full load, including attributes,
        /// simultaneous jobs and permits.
        /// </summary>
        private void RefreshPage()
        {
            var task = RefreshAsync();
        }

        /// <summary>
        /// The crew list view calls this to recompute every section's pending flag from current
        /// data and to re-evaluate its own acknowledgement controls while it is the shown view.
        /// </summary>
        private void RefreshDetailSectionList()
        {
            if (DetailSectionList != null)
            {
                // A blank Identifier gives false without converting it to the enum.
                DetailSectionList.ForEach(x => x.IsPendingMessageAvailable = !string.IsNullOrWhiteSpace(x.Identifier)
                    && IsPendingMessageAvailable(x.Identifier.GetEnumById<JsaSummaryDetailsSection>()));

                if (SelectedTargetView != null && SelectedTargetView is SummaryTabCrewListDetailsViewModel)
                {
                    ((SummaryTabCrewListDetailsViewModel)SelectedTargetView).ShowCrewAcknowledgement = _crewToolboxTalkAcknowledgementWithPINPassword;
                    ((SummaryTabCrewListDetailsViewModel)SelectedTargetView).ShowResponsibilityUserAcknowledgement = !_crewToolboxTalkAcknowledgementWithPINPassword && IsCrewListAcknowledgementAllowed() && !CheckAllCrewAcknowledge();
                }

                if (RefreshPendingApprovalHeader != null)
                {
                    RefreshPendingApprovalHeader();
                }
            }
        }

        /// <summary>
        /// The flag and message are computed once here; RefreshDetailSectionList later updates the
        /// flag but not the message, so the outstanding-task count keeps its value from build time.
        /// </summary>
        private ManageJsaSummaryDetailsSectionViewModel GetDetailsSection(JsaSummaryDetailsSection source, bool isCheckPending = false)
        {
            return new ManageJsaSummaryDetailsSectionViewModel(NavigationContext)
            {
                Identifier = source.GetKeyValue(),
                Description = source.GetDescription(),
                IsPendingMessageAvailable = IsPendingMessageAvailable(source),
                PendingMessage = FetchPendingMessage(source)
            };
        }

        /// <summary>
        /// PermitAndLinks is pending when permits are not loaded or any permit is in a blocking
        /// status. CrewList is pending when the status allows acknowledgement and someone has not
        /// fully acknowledged. TasksBreakdown is pending when completion is mandatory in a
        /// qualifying status and a task is open. Other sections never are.
        /// </summary>
        private bool IsPendingMessageAvailable(JsaSummaryDetailsSection source)
        {
            switch (source)
            {
                case JsaSummaryDetailsSection.PermitAndLinks:
                    return (_ePermitList == null || (_ePermitList != null && _ePermitList.Any(x => CheckPermitStatus(x.MlaIdStatus))));
                case JsaSummaryDetailsSection.CrewList:
                    return IsCrewListAcknowledgementAllowed() && !CheckAllCrewAcknowledge();
                case JsaSummaryDetailsSection.TasksBreakdown:
                    return IsTaskCompletionMandatoryFlag() && CheckIfTaskIsOpen();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives one numbered line per blocking permit as "n. PermitNo - FormName (StatusName)", so
        /// two such permits give lines starting "1." and "2."; with none it returns an empty
        /// string.
        /// </summary>
        private string CheckPermitValidity()
        {
            var message = "";
            int count = 1;
            _ePermitList.ForEach(x =>
           {
               if (CheckPermitStatus(x.MlaIdStatus))
               {
                   message += $"{count++}. {x.PermitNo} - {x.FormName} ({x.StatusName})\n";
               }
           });
            return message;
        }

        /// <summary>
        /// Jumps to the permits section only when permits are unloaded or some are blocking;
        /// setting SelectedDetail builds that section's view.
        /// </summary>
        private void SetPermitAndLinksSection()
        {
            if ((_ePermitList == null || (_ePermitList != null && _ePermitList.Any(x => CheckPermitStatus(x.MlaIdStatus)))) &&
                DetailSectionList.Any(section => section.Identifier == JsaSummaryDetailsSection.PermitAndLinks.GetKeyValue()))
            {
                SelectedDetail = DetailSectionList
                .FirstOrDefault(section => section.Identifier == JsaSummaryDetailsSection.PermitAndLinks.GetKeyValue());
            }
        }

        private string FetchPendingMessage(JsaSummaryDetailsSection source)
        {
            switch (source)
            {
                case JsaSummaryDetailsSection.PermitAndLinks:
                    return "Pending Approval";
                case JsaSummaryDetailsSection.CrewList:
                    return "Awt. Crew Acknowledgement";
                case JsaSummaryDetailsSection.TasksBreakdown:
                    // Counts the built task view models, which already exclude deleted tasks, that
                    // lack an actual completion date; five tasks with two completed give
                    // "Outstanding Tasks (3)".
                    return $"Outstanding Tasks ({(SelectedJSADetails != null && SelectedJSADetails.TaskBreakdownList != null && SelectedJSADetails.TaskBreakdownList.Any() ? SelectedJSADetails.TaskBreakdownList.Where(t => !t.ActualCompletionDate.HasValue).Count() : 0)})";
                default:
                    return null;
            }
        }

        /// <summary>
        /// True for a null crew member, or when none of the three acknowledgement answers has been
        /// given.
        /// </summary>
        private bool CheckAcknowledgeStatus(JSACrewDetail crew)
        {
            if (crew != null)
            {
                return (!crew.HasMeetingAttended.HasValue && !crew.HasSatisfiedWithPrecaution.HasValue && !crew.HasWorkInstructionUnderstood.HasValue);
            }
            else
                return true;
        }

        /// <summary>
        /// Blocking statuses are not yet issued, pending approval and on hold; a blank status is
        /// never blocking.
        /// </summary>
        private bool CheckPermitStatus(string mlaIdStatus)
        {
            if (!string.IsNullOrWhiteSpace(mlaIdStatus))
            {
                return (mlaIdStatus == VesEPermitStatus.NotYetIssued.GetKeyValue()
                    || mlaIdStatus == VesEPermitStatus.PendingApproval.GetKeyValue()
                    || mlaIdStatus == VesEPermitStatus.OnHold.GetKeyValue());
            }
            else
                return false;
        }

        /// <summary>
        /// Opening from an open-task count goes straight to the task breakdown; otherwise the first
        /// section, JSA details, is selected, or nothing when the list is empty.
        /// </summary>
        private void SelectFirstDetail()
        {
            if (JsaParameter != null && JsaParameter.IsFromOpenTaskCount)
            {
                SetTaskBreakdownSection();
            }
            else
            {
                SelectedDetail = DetailSectionList != null && DetailSectionList.Any() ? DetailSectionList.FirstOrDefault() : null;
            }
        }

        /// <summary>
        /// The previous view is disposed first. Each section builds a fresh view model from the
        /// cached fields, so data that loads after a selection shows only when a section is
        /// selected again or the list is rebuilt.
        /// </summary>
        private void OnSelectedDetailChanged()
        {
            CleanupSelectedTargetView();

            if (_detailSectionList != null && _detailSectionList.Any() && SelectedDetail != null)
            {
                if (SelectedDetail.Identifier == JsaSummaryDetailsSection.JSADetails.GetKeyValue())
                {
                    SelectedTargetView = new SummaryTabJSADetailsViewModel(NavigationContext, _selectedJSADetails, Parameter, _isSimopsVisible, _simultaneousJobs);
                }
                else if (SelectedDetail.Identifier == JsaSummaryDetailsSection.PermitAndLinks.GetKeyValue())
                {
                    // Each permit view model carries the vessel id, and the count falls back to 0
                    // when there is no list.
                    SelectedTargetView = new SummaryTabPermitsAndLinksDetailsViewModel(NavigationContext, _selectedJSADetails, _vesselId)
                    {
                        EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(_ePermitList.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext) { VesselId = _vesselId })),
                        PermitsCount = _ePermitList != null ? _ePermitList.Count : 0
                    };
                }
                else if (SelectedDetail.Identifier == JsaSummaryDetailsSection.CrewList.GetKeyValue())
                {
                    // Gets RefreshDetailSectionList as its update callback. Responsibility
                    // acknowledgement is offered only outside PIN/password mode, and only when the
                    // status allows acknowledgement with crew still pending, or when the view
                    // reports EnableUpdateAcknowledge and the status allows acknowledgement or is
                    // Closed.
                    SelectedTargetView = new SummaryTabCrewListDetailsViewModel(NavigationContext, _selectedJSADetails, Parameter, _meetingGuidelines, _responsibleUserAckLog)
                    {
                        UpdateDetailsSection = RefreshDetailSectionList,
                        ShowCrewAcknowledgement = _crewToolboxTalkAcknowledgementWithPINPassword
                    };
                    ((SummaryTabCrewListDetailsViewModel)SelectedTargetView).ShowResponsibilityUserAcknowledgement = !_crewToolboxTalkAcknowledgementWithPINPassword
                        && ((!CheckAllCrewAcknowledge() && IsCrewListAcknowledgementAllowed())
                            || (((SummaryTabCrewListDetailsViewModel)SelectedTargetView).EnableUpdateAcknowledge && (IsCrewListAcknowledgementAllowed() || Parameter.Status == JSAStatus.Closed.GetDescription())));

                }
                else if (SelectedDetail.Identifier == JsaSummaryDetailsSection.TasksBreakdown.GetKeyValue())
                {
                    // Copies the vessel and, when JsaParameter is set, the risk and job header
                    // values into the shared job view model before the task view reads them.
                    _selectedJSADetails.VesselId = _vesselId;
                    if (JsaParameter != null)
                    {
                        _selectedJSADetails.MaxRisk = new SummaryResidualRiskViewModel
                        {
                            RiskFactor = JsaParameter.RiskFactor,
                            RiskDescription = JsaParameter.RiskFactorDescription,
                            RiskFactorColor = JsaParameter.RiskColor
                        };
                        _selectedJSADetails.JobNumber = JsaParameter.JobNumber;
                        _selectedJSADetails.JobStatusKPI = JsaParameter.JobStatusKPI;
                        _selectedJSADetails.JobStatusDescription = JsaParameter.Status;
                    }

                    // The task view's update callback reruns the whole load through RefreshPage.
                    SelectedTargetView = new SummaryTabTasksBreakdownDetailsViewModel(NavigationContext, _selectedJSADetails)
                    {
                        UpdateDetailsSection = RefreshPage
                    };
                }
                else if (SelectedDetail.Identifier == JsaSummaryDetailsSection.RiskAssessment.GetKeyValue())
                {
                    SelectedTargetView = new SummaryTabRiskAssessmentDetailsViewModel(NavigationContext, _selectedJSADetails, Parameter);
                }
                else if (SelectedDetail.Identifier == JsaSummaryDetailsSection.Attachments.GetKeyValue())
                {
                    SelectedTargetView = new SummaryTabAttachmentsDetailsViewModel(NavigationContext, Parameter);
                }
            }
        }

        private void CleanupSelectedTargetView()
        {
            if (SelectedTargetView != null)
            {
                SelectedTargetView.Cleanup();
                SelectedTargetView = null;
            }
        }

        /// <summary>
        /// Creates the tracker only once; later refreshes keep the same instance.
        /// </summary>
        private void InitialiseStatusTracker()
        {
            if (_statusTracker == null)
            {
                StatusTracker = new JSAStatusTrackerViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Broadcasts the job entity with this tab's navigation id, so a listener can show the
        /// selected job; it is skipped when there is no parameter or entity.
        /// </summary>
        private void SendSidePanelMessenger()
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                Messenger.Default.Send(new SelectionMessage<JsaJobDetailResponse>(Parameter.Entity, NavigationContext?.ID, null));
            }
        }

        /// <summary>
        /// Statuses are compared by description text; Parameter must be non-null when this runs.
        /// </summary>
        private bool IsCrewListAcknowledgementAllowed()
        {
            return Parameter.Status == JSAStatus.InformationIssued.GetDescription() ||
                   Parameter.Status == JSAStatus.JobInProgress.GetDescription() ||
                   Parameter.Status == JSAStatus.PendingCompletion.GetDescription();
        }

        /// <summary>
        /// The same three statuses as crew acknowledgement, additionally gated by
        /// IsTaskCompletionMandatory.
        /// </summary>
        private bool IsTaskCompletionMandatoryFlag()
        {
            return (IsTaskCompletionMandatory)
                    && (Parameter.Status == JSAStatus.InformationIssued.GetDescription() ||
                   Parameter.Status == JSAStatus.JobInProgress.GetDescription() ||
                   Parameter.Status == JSAStatus.PendingCompletion.GetDescription());
        }

        /// <summary>
        /// Reads the raw entity list, which still includes deleted tasks, so those are filtered out
        /// here.
        /// </summary>
        private bool CheckIfTaskIsOpen()
        {
            return IsTaskCompletionMandatory
                && SelectedJSADetails != null
                && SelectedJSADetails.Entity != null
                && SelectedJSADetails.Entity.TaskBreakdownList != null
                && SelectedJSADetails.Entity.TaskBreakdownList.Any(x => !x.IsDeleted && !x.ActualCompletionDate.HasValue);
        }

        /// <summary>
        /// All is true for an empty crew list, so a job with no crew counts as fully acknowledged;
        /// an answer that is null or false counts as not acknowledged.
        /// </summary>
        private bool CheckAllCrewAcknowledge()
        {
            return SelectedJSADetails != null
                && SelectedJSADetails.Entity != null
                && SelectedJSADetails.Entity.CrewList != null
                && SelectedJSADetails.Entity.CrewList.All(x => x.HasMeetingAttended == true && x.HasSatisfiedWithPrecaution == true && x.HasWorkInstructionUnderstood == true);
        }

        /// <summary>
        /// Expects DetailSectionList to have been built by an earlier job-details load.
        /// </summary>
        private void SetCrewListSection()
        {
            if (DetailSectionList.Any(section => section.Identifier == JsaSummaryDetailsSection.CrewList.GetKeyValue()))
            {
                SelectedDetail = DetailSectionList
                .FirstOrDefault(section => section.Identifier == JsaSummaryDetailsSection.CrewList.GetKeyValue());
            }
        }

        private void SetTaskBreakdownSection()
        {
            if (DetailSectionList.Any(section => section.Identifier == JsaSummaryDetailsSection.TasksBreakdown.GetKeyValue()))
            {
                SelectedDetail = DetailSectionList
                .FirstOrDefault(section => section.Identifier == JsaSummaryDetailsSection.TasksBreakdown.GetKeyValue());
            }
        }

        /// <summary>
        /// Unregisters first, so no broadcast can start a reload during teardown; then it disposes
        /// the child view models and drops the cached data before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshJob", RefreshJob);

            if (SelectedJSADetails != null)
            {
                SelectedJSADetails.Cleanup();
                SelectedJSADetails = null;
            }

            if (DetailSectionList != null)
            {
                DetailSectionList.Cleanup();
                DetailSectionList = null;
            }

            if (SelectedTargetView != null)
            {
                SelectedTargetView.Cleanup();
                SelectedTargetView = null;
            }

            // Cleared through the field, so no change notification fires and
            // OnSelectedDetailChanged does not build a new view.
            if (_selectedDetail != null)
            {
                _selectedDetail.Cleanup();
                _selectedDetail = null;
            }

            if (_ePermitList != null)
            {
                _ePermitList.Clear();
                _ePermitList = null;
            }

            CleanupStatusTracker();

            _simultaneousJobs = null;

            _refreshParameter = null;

            _responsibleUserAckLog = null;

            base.Cleanup();
        }

        /// <summary>
        /// Disposes the tracker and clears the field directly, so the next Refresh creates a new
        /// tracker.
        /// </summary>
        private void CleanupStatusTracker()
        {
            if (_statusTracker != null)
            {
                _statusTracker.Cleanup();
                _statusTracker = null;
            }
        }
    }
}
