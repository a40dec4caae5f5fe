/*
 * Backs the summary tab of a near-miss hazardous occurrence report. It loads the report's summary
 * and the lookups that go with it from the vessel hazocc services, exposes the selections for
 * binding, and copies each choice back onto the wrapped NearMissSummaryViewModel. Refresh discards
 * earlier state and starts a two-stage async load: first the summary, child reports and current
 * user, then the lookups, whose selected items are matched against values read from the summary.
 * Between the stages, the approval users carried by the parameter are mapped onto single, first or
 * second approver closure comments, and these decide whether the edit-comment commands are
 * enabled. Save validates and then delegates to the summary. The summary's save and property
 * events are relayed through the public SaveExecuted and OnPropertyChanged actions, and Cleanup
 * unhooks and releases everything.
 */
using DevExpress.Dashboard.Model;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using CrewRank = EvraTo.Contracts.DtoClasses.CrewRank;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    /// <summary>
    /// Most setters here only copy a selection onto SummaryDetail, which is the object that is
    /// actually validated and saved; this class keeps the lookups and the ids copied from the
    /// constructor parameter.
    /// </summary>
    public class NMSummaryViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Invoked when the summary's SaveExecuted event fires. It is a plain single delegate
        /// assigned by the owner, and Cleanup sets it to null.
        /// </summary>
        public Action SaveExecuted;
        /// <summary>
        /// Invoked for every PropertyChanged raised by SummaryDetail, with no property name passed
        /// on, so listeners only learn that something in the summary changed.
        /// </summary>
        public Action OnPropertyChanged;
        /// <summary>
        /// May be null. In that case every id copied from it stays null, and the loads that need
        /// those ids skip their service calls.
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;

        /// <summary>
        /// Key for loading the summary and the closure question answers. It is also passed to
        /// HazOccControlViewModel when the parent lookup is built.
        /// </summary>
        string _incidentId;
        /// <summary>
        /// Required by the crew rank and crew loads, which skip their work when it is blank. It is
        /// also sent along with every navigation parameter.
        /// </summary>
        string _vesselId;
        string _vesselName;
        string _referenceNumber;
        string _type;
        string _reportStatusId;
        /// <summary>
        /// Gate for both edit-comment commands: when false, neither CanEdit method can return true.
        /// </summary>
        bool _isVesselInManagement = false;
        /// <summary>
        /// Filled by GetCurrentUserAsync in the first load stage. Its primary role id is compared
        /// with the approver's role id to enable editing.
        /// </summary>
        User _user;

        #region Detail View

        /// <summary>
        /// Copied from the parameter's TypeId and sent as ParentReportId when navigating to the
        /// manager comments view.
        /// </summary>
        private string _reportTypeId;

        /// <summary>
        /// Record which column, Msq or FleetManager, each approver's comment text was taken from.
        /// The navigate methods use them to send the edited text back under
        /// HseqManagerClosureComments or FleetManagerClosureComments.
        /// </summary>
        private bool _isFirstApproverCommentInMsqColumn = false;
        private bool _isSecondApproverCommentInMsqColumn = false;

        /// <summary>
        /// The setter writes the chosen parent report id onto the summary. GetParentReportDetails
        /// and CleanupSelectedParent assign the field directly, so they do not trigger that
        /// write-back.
        /// </summary>
        private BaseScrollItem<hazOccLookupWrapper> _selectedParent;
        public BaseScrollItem<hazOccLookupWrapper> SelectedParent
        {
            get
            {
                return _selectedParent;
            }
            set
            {
                if (Set(() => SelectedParent, ref _selectedParent, value))
                {
                    OnSelectedParentChanged();
                }
            }
        }

        /// <summary>
        /// Created once per load by InitialiseParentLookup and destroyed by CleanupParentLookup, so
        /// each Refresh builds a fresh one.
        /// </summary>
        private HazOccControlViewModel _parentLookup;
        public HazOccControlViewModel ParentLookup
        {
            get
            {
                return _parentLookup;
            }
            set
            {
                Set(() => ParentLookup, ref _parentLookup, value);
            }
        }

        private List<Lookup> _crewRanks;
        public List<Lookup> CrewRanks
        {
            get { return _crewRanks; }
            set { Set(() => CrewRanks, ref _crewRanks, value); }
        }

        /// <summary>
        /// Free-text rank. A change through the setter clears the summary's RankId and stores this
        /// text as its Rank, so a typed rank replaces a picked one.
        /// </summary>
        private string _crewRank;
        public string CrewRank
        {
            get
            {
                return _crewRank;
            }
            set
            {
                if (Set(() => CrewRank, ref _crewRank, value))
                {
                    OnCrewRankChanged();
                }
            }
        }

        /// <summary>
        /// Rank picked from CrewRanks. A change through the setter stores its id on the summary,
        /// clears the free-text Rank and mirrors the description into CrewRank.
        /// </summary>
        private Lookup _selectedCrewRank;
        public Lookup SelectedCrewRank
        {
            get
            {
                return _selectedCrewRank;
            }
            set
            {
                if (Set(() => SelectedCrewRank, ref _selectedCrewRank, value))
                {
                    OnSelectedCrewRankChanged();
                }
            }
        }

        private List<Lookup> _potentialSeverityLookup;
        public List<Lookup> PotentialSeverityLookup
        {
            get
            {
                return _potentialSeverityLookup;
            }
            set
            {
                Set(() => PotentialSeverityLookup, ref _potentialSeverityLookup, value);
            }
        }

        /// <summary>
        /// A change through the setter copies the identifier to the summary's PotentialSeverityId.
        /// A null selection leaves the summary unchanged.
        /// </summary>
        private Lookup _selectedPotentialSeverity;
        public Lookup SelectedPotentialSeverity
        {
            get
            {
                return _selectedPotentialSeverity;
            }
            set
            {
                if (Set(() => SelectedPotentialSeverity, ref _selectedPotentialSeverity, value))
                {
                    OnSelectedPotentialSeverityChanged();
                }
            }
        }

        /// <summary>
        /// Replaced on every load by GetNearMissSummaryDetail, which also subscribes to its events.
        /// CleanupSummaryDetails unsubscribes before discarding it, so an old instance cannot keep
        /// raising into this view model.
        /// </summary>
        private NearMissSummaryViewModel _summaryDetail;
        public NearMissSummaryViewModel SummaryDetail
        {
            get
            {
                return _summaryDetail;
            }
            set
            {
                Set(() => SummaryDetail, ref _summaryDetail, value);
            }
        }

        private string _parentReport;
        public string ParentReport
        {
            get
            {
                return _parentReport;
            }
            set
            {
                Set(() => ParentReport, ref _parentReport, value);
            }
        }

        /// <summary>
        /// Exposed for binding. Refresh sets it to true before each load.
        /// </summary>
        private bool _isReadOnlyMode;
        public bool IsReadOnlyMode
        {
            get
            {
                return _isReadOnlyMode;
            }
            set
            {
                Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
            }
        }

        private List<IncidentPreviewViewModel> _childReports;
        public List<IncidentPreviewViewModel> ChildReports
        {
            get
            {
                return _childReports;
            }
            set
            {
                Set(() => ChildReports, ref _childReports, value);
            }
        }

        /// <summary>
        /// Has no setter. GetChildReports sets the field to true only when at least one child is
        /// returned, and raises the change itself.
        /// </summary>
        private bool _hasChildReports;
        public bool HasChildReports
        {
            get
            {
                return _hasChildReports;
            }
        }

        private List<IncidentClassifications> _classificationLookup;
        public List<IncidentClassifications> ClassificationLookup
        {
            get
            {
                return _classificationLookup;
            }
            set
            {
                Set(() => ClassificationLookup, ref _classificationLookup, value);
            }
        }

        private IncidentClassifications _selectedClassification;
        /// <summary>
        /// A change through the setter fills ClassificationDescription from the long description
        /// and copies the id and short description onto the summary.
        /// </summary>
        public IncidentClassifications SelectedClassification
        {
            get
            {
                return _selectedClassification;
            }
            set
            {
                if (Set(() => SelectedClassification, ref _selectedClassification, value))
                {
                    OnSelectedClassificationChanged();
                }
            }
        }

        private string _classificationDescription;
        public string ClassificationDescription
        {
            get
            {
                return _classificationDescription;
            }
            set
            {
                Set(() => ClassificationDescription, ref _classificationDescription, value);
            }
        }

        private List<Lookup> _crewLookup;
        public List<Lookup> CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        private Lookup _selectedCrew;
        /// <summary>
        /// A change through the setter stores the crew id on the summary, clears the typed name and
        /// shows the crew description in CrewName.
        /// </summary>
        public Lookup SelectedCrew
        {
            get
            {
                return _selectedCrew;
            }
            set
            {
                if (Set(() => SelectedCrew, ref _selectedCrew, value))
                {
                    OnSelectedCrewChanged();
                }
            }
        }

        private string _crewName;
        /// <summary>
        /// Free-text name of whoever raised the observation. The setter writes it to the summary
        /// and clears ObservationRaisedBy, so typing a name drops any picked crew member.
        /// </summary>
        public string CrewName
        {
            get
            {
                return _crewName;
            }
            set
            {
                if (Set(() => CrewName, ref _crewName, value))
                {
                    OnCrewNameChanged();
                }
            }
        }

        private List<HazOccLookupDetail> _activityPerformedList;
        public List<HazOccLookupDetail> ActivityPerformedList
        {
            get
            {
                return _activityPerformedList;
            }
            set
            {
                Set(() => ActivityPerformedList, ref _activityPerformedList, value);
            }
        }

        private HazOccLookupDetail _selectedActivityPerformed;
        /// <summary>
        /// Checked by the validation rule added in CreateValidations. A change copies its
        /// identifier to the summary's ActivityPerformedId.
        /// </summary>
        public HazOccLookupDetail SelectedActivityPerformed
        {
            get
            {
                return _selectedActivityPerformed;
            }
            set
            {
                if (Set(() => SelectedActivityPerformed, ref _selectedActivityPerformed, value))
                {
                    OnSelectedActivityPerformedChanged();
                }
            }
        }

        private SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;
        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get { return _closureQuestions; }
            set { Set(() => ClosureQuestions, ref _closureQuestions, value); }
        }

        private bool _showClosureQuestions = false;
        /// <summary>
        /// Read-only; GetSummaryDetails computes it and raises the change after the second load
        /// stage.
        /// </summary>
        public bool ShowClosureQuestions
        {
            get { return _showClosureQuestions; }
        }

        private bool _isSingleApprovalClosureCommentIncomplete;
        /// <summary>
        /// Set by GetNearMissSummaryDetail to true when closure comments are visible and
        /// MsqComments is blank.
        /// </summary>
        public bool IsSingleApprovalClosureCommentIncomplete
        {
            get { return _isSingleApprovalClosureCommentIncomplete; }
            set { Set(() => IsSingleApprovalClosureCommentIncomplete, ref _isSingleApprovalClosureCommentIncomplete, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _singleApprovalClosureDetail;
        /// <summary>
        /// Built from the parameter's completed-by users in SetHazoccReportCompletedByUserDetail,
        /// and released in Cleanup.
        /// </summary>
        public HazoccReportCompletedByUserDetailViewModel SingleApprovalClosureDetail
        {
            get { return _singleApprovalClosureDetail; }
            set { Set(() => SingleApprovalClosureDetail, ref _singleApprovalClosureDetail, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _firstApprovalClosureDetail;
        public HazoccReportCompletedByUserDetailViewModel FirstApprovalClosureDetail
        {
            get { return _firstApprovalClosureDetail; }
            set { Set(() => FirstApprovalClosureDetail, ref _firstApprovalClosureDetail, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _secondApprovalClosureDetail;
        public HazoccReportCompletedByUserDetailViewModel SecondApprovalClosureDetail
        {
            get { return _secondApprovalClosureDetail; }
            set { Set(() => SecondApprovalClosureDetail, ref _secondApprovalClosureDetail, value); }
        }

        private bool _showClosureComments = false;
        /// <summary>
        /// True whenever the report status key differs from ReportCreated. It is computed in
        /// GetSummaryDetails.
        /// </summary>
        public bool ShowClosureComments
        {
            get { return _showClosureComments; }
        }

        private bool _showAwaitingClosureComments = false;
        /// <summary>
        /// Only recomputed when SummaryDetail exists and closure comments are shown; otherwise it
        /// keeps its previous value.
        /// </summary>
        public bool ShowAwaitingClosureComments
        {
            get { return _showAwaitingClosureComments; }
        }

        #endregion

        #endregion

        #region Properties

        #region Commands

        private RelayCommand<string> _navigateViewDescriptionCommentCommand;
        public RelayCommand<string> NavigateViewDescriptionCommentCommand
        {
            get
            {
                // Created on first access and kept until Cleanup sets the field to null. The
                // string argument selects which text NavigateViewDescriptionAndComment opens.
                return _navigateViewDescriptionCommentCommand ?? (_navigateViewDescriptionCommentCommand = new RelayCommand<string>(NavigateViewDescriptionAndComment));
            }
        }

        private RelayCommand _navigateEditFirstApproverCommentCommand;
        public RelayCommand NavigateEditFirstApproverCommentCommand
        {
            get
            {
                // CanExecute is CanEditFirstApproverComments. RaiseCommandChange asks the view to
                // re-query it once the user and approval details are loaded.
                return _navigateEditFirstApproverCommentCommand ?? (_navigateEditFirstApproverCommentCommand = new RelayCommand(NavigateEditFirstApproverComments, CanEditFirstApproverComments));
            }
        }

        private RelayCommand _navigateEditSecondApproverCommentCommand;
        public RelayCommand NavigateEditSecondApproverCommentCommand
        {
            get
            {
                // Same pattern as the first-approver command, gated by
                // CanEditSecondApproverComments.
                return _navigateEditSecondApproverCommentCommand ?? (_navigateEditSecondApproverCommentCommand = new RelayCommand(NavigateEditSecondApproverComments, CanEditSecondApproverComments));
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Copies ids from the parameter, registers validation rules and then starts loading
        /// through Refresh. Refresh is not awaited, so data arrives after construction returns.
        /// </summary>
        public NMSummaryViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, string vesselName, bool isReadOnly, bool isVesselInManagement) : base(navigationContext)
        {
            _vesselName = vesselName;
            _parameter = parameter;
            _isVesselInManagement = isVesselInManagement;
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _vesselId = _parameter.VesselId;
                _referenceNumber = _parameter.ShipReferenceNumber;
                _type = _parameter.Type;
                _reportStatusId = _parameter.StatusId;
                _reportTypeId = _parameter.TypeId;
            }
            IsReadOnlyMode = isReadOnly;

            // Rules must exist before any load sets the selections they check.
            CreateValidations();

            Refresh();
        }

        /// <summary>
        /// Design-time constructor using the design navigation context. No data is loaded; outside
        /// design mode it only builds the base.
        /// </summary>
        public NMSummaryViewModel() : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// The base rules and the summary's own rules must both pass. With no summary, only the
        /// base result counts. For example, a valid base with an invalid summary gives false.
        /// </summary>
        public override bool Validate()
        {
            var summaryDetailValidation = true;

            // A null summary counts as valid here.
            if (_summaryDetail != null)
            {
                summaryDetailValidation = _summaryDetail.Validate();
            }

            return base.Validate() && summaryDetailValidation;
        }

        private void CreateValidations()
        {
            // Reports an error only when no rank is picked and the typed rank is blank, so either
            // one alone satisfies it. For example, SelectedCrewRank null with CrewRank "  " fails,
            // and SelectedCrewRank null with CrewRank set passes.
            AddPropertyValidation(() => SelectedCrewRank, () => SelectedCrewRank == null && string.IsNullOrWhiteSpace(CrewRank) ? "Rank cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedActivityPerformed, () => SelectedActivityPerformed == null ? "Crew activity performed cannot be blank." : string.Empty);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Callback handed to HazOccControlViewModel. Routing through the SelectedParent setter
        /// makes the choice reach the summary's ParentReportId.
        /// </summary>
        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            SelectedParent = selectedItem;
        }

        /// <summary>
        /// Runs after the first load stage, so _vesselId and _incidentId are already set. It does
        /// nothing if a lookup still exists.
        /// </summary>
        private void InitialiseParentLookup()
        {
            if (ParentLookup == null)
            {
                // The lookup is given a start date twelve months before the current local time.
                ParentLookup = new HazOccControlViewModel(
                    NavigationContext,
                    _vesselId,
                    DateTime.Now.AddMonths(-12),
                     _incidentId,
                    ParentLookup_SelectedItemChanged);
            }
        }

        /// <summary>
        /// Typed names and picked crew are mutually exclusive on the summary: storing the name
        /// clears the crew id.
        /// </summary>
        private void OnCrewNameChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ObservationRaisedByName = _crewName;
                _summaryDetail.ObservationRaisedBy = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Public reload, also used as the callback after editing comments. Old child objects are
        /// released first so their event handlers are detached before new ones are created.
        /// </summary>
        public void Refresh()
        {
            CleanupSummaryDetails();

            CleanupParentLookup();

            CleanupSelectedParent();

            // Locks the view while the reload runs.
            IsReadOnlyMode = true;

            // Started without await, so Refresh returns at once and the properties fill in as each
            // load completes.
            GetSummaryDetails();
        }

        /// <summary>
        /// Loads in two stages because every second-stage lookup picks its selected item by
        /// comparing against values on _summaryDetail, which only exists once the first stage ends.
        /// </summary>
        private async Task GetSummaryDetails()
        {
            ReleaseCurrentCancelationToken();
            // Each stage gets a token from CreateCurrentCancelationToken, and the same token is
            // passed to every call in that stage.
            var cancelToken = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetNearMissSummaryDetail(cancelToken),
                GetChildReports(cancelToken),
                GetCurrentUserAsync());

            // Needs _summaryDetail from the first stage. It must also run before
            // RaiseCommandChange, because the CanEdit checks read the approval details it sets.
            SetHazoccReportCompletedByUserDetail();

            InitialiseParentLookup();

            ReleaseCurrentCancelationToken();
            cancelToken = CreateCurrentCancelationToken();

            // These six loads run concurrently. Each one writes a different property, so their
            // completion order does not matter.
            await Task.WhenAll(
                GetParentReportDetails(cancelToken),
                GetCrewRanks(cancelToken),
                GetClassificationLookup(cancelToken),
                GetPotentialSeverityLookup(cancelToken),
                GetCrewLookup(cancelToken),
                GetActivityPerformedListAsync(cancelToken));

            // Closure questions load only when the global setting is on and the incident is closed
            // or reopened. Otherwise the flag is forced to false.
            if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion &&
                 _parameter != null &&
                 _parameter.IncidentCommon != null &&
                 (_parameter.IncidentCommon.IsClosed || _parameter.IncidentCommon.IsReopened))
            {
                string reportTypeId = _parameter != null ? _parameter.TypeId : null;
                await GetClosureQuestionAnswers(reportTypeId);

                // Empty or missing answers hide the section even when the conditions above hold.
                _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
            }
            else
            {
                _showClosureQuestions = false;
            }

            RaisePropertyChanged(() => ShowClosureQuestions);

            // Compared against the string key of ReportCreated, so any other status, including a
            // null status id, shows closure comments.
            _showClosureComments = _reportStatusId != EnumsHelper.GetKeyValue(HazOccReportStatus.ReportCreated);
            RaisePropertyChanged(() => ShowClosureComments);

            if (SummaryDetail != null && _showClosureComments)
            {
                if (SummaryDetail.IsSingleApprovalClosureComment)
                {
                    // With single approval, the awaiting notice shows while MsqComments is blank.
                    _showAwaitingClosureComments = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
                }
                else if (SummaryDetail.IsTwoApprovalClosureComment)
                {
                    // With two approvals, the notice shows only while neither comment date is set.
                    // Once either approver has a date, it hides.
                    _showAwaitingClosureComments = SummaryDetail.MsqCommentDate == null &&
                                                   SummaryDetail.FleetManagerCommentDate == null;
                }

                RaisePropertyChanged(() => ShowAwaitingClosureComments);
            }

            // Re-evaluates both edit commands now that _user, the approval details and the comment
            // texts are in place.
            RaiseCommandChange();
        }

        /// <summary>
        /// Builds the crew picker and then restores the person who raised the observation. The
        /// picked crew member wins over a stored free-text name.
        /// </summary>
        private async Task GetCrewLookup(CancellationToken token)
        {
            List<BudgetedCrewListDetail> budgetedCrewList = null;

            // Each AddIsBusy here and in the other loaders is matched by RemoveIsBusy in a finally
            // block, so cancellation or success both clear the busy state.
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (budgetedCrewList != null)
            {
                // Crew with a blank id are dropped. The description is last name, a comma and a
                // space, then first name.
                CrewLookup = budgetedCrewList
                              .Where(crew => !string.IsNullOrWhiteSpace(crew.CrewId))
                              .Select(item => new Lookup
                              {
                                  Identifier = item.CrewId,
                                  Description = item.CrewLastName + ", " + item.CrewFirstName
                              })
                              .ToList();
            }

            // When the summary's ObservationRaisedBy matches a crew id, that entry becomes the
            // selection. The fields are written directly because the setters would write back to
            // the summary and clear ObservationRaisedByName or the id.
            if (CrewLookup != null && _summaryDetail != null && CrewLookup.Any(x => x.Identifier == _summaryDetail.ObservationRaisedBy))
            {
                _selectedCrew = CrewLookup.FirstOrDefault(x => x.Identifier == _summaryDetail.ObservationRaisedBy);

                if (_selectedCrew != null)
                {
                    _crewName = _selectedCrew.Description;
                    RaisePropertyChanged(() => CrewName);
                }
            }
            else if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ObservationRaisedByName))
            {
                // No matching id: the stored free-text name is shown instead, again without going
                // through the setter.
                _crewName = _summaryDetail.ObservationRaisedByName;
                RaisePropertyChanged(() => CrewName);
            }

            // Raised unconditionally so the view re-reads the selection even if neither branch
            // ran.
            RaisePropertyChanged(() => SelectedCrew);
        }

        /// <summary>
        /// Loads the activity-performed choices for this report's category and selects the one
        /// stored on the summary.
        /// </summary>
        private async Task GetActivityPerformedListAsync(CancellationToken token)
        {
            List<HazOccLookupDetail> stats = null;

            // Asks only for the ActivityPerformed lookup code, filtered by the parameter's
            // CategoryId, which is null when there is no parameter.
            HazOccStatLookupRequest request = new HazOccStatLookupRequest
            {
                HazoccLookupCodeValues = new List<string>() { EnumsHelper.GetKeyValue(HazOccStatCodes.ActivityPerformed) },
                ReportTypeId = _parameter?.CategoryId
            };

            AddIsBusy();
            try
            {
                stats = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (stats != null && stats.Any())
            {
                // Sorted by description. An empty or failed result leaves any earlier list in
                // place.
                ActivityPerformedList = stats.OrderBy(x => x.Description).ToList();
            }

            if (_activityPerformedList != null && _summaryDetail != null && _activityPerformedList.Any(activity => activity.Identifier == _summaryDetail.ActivityPerformedId))
            {
                // Uses the setter, which writes the same id back onto the summary, so the summary
                // value is unchanged.
                SelectedActivityPerformed = _activityPerformedList.FirstOrDefault(activity => activity.Identifier == _summaryDetail.ActivityPerformedId);
            }
        }

        /// <summary>
        /// Fetches the near-miss summary for _incidentId and wraps it. After this method
        /// SummaryDetail is never null, because a missing or cancelled result gives an empty view
        /// model.
        /// </summary>
        private async Task GetNearMissSummaryDetail(CancellationToken cancelToken)
        {
            NearMissSummary result = null;

            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetNearMissSummary(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank incident id, a cancellation or a null service result all lead to the empty
            // constructor.
            if (result != null)
            {
                SummaryDetail = new NearMissSummaryViewModel(result, NavigationContext);
            }
            else
            {
                SummaryDetail = new NearMissSummaryViewModel(NavigationContext);
            }

            // Closure comment settings come from the parameter's ApplicableWorkflowDetail, which
            // is null when there is no parameter.
            SummaryDetail.SetClosureComments(_parameter?.ApplicableWorkflowDetail);

            if (SummaryDetail.IsClosureCommentVisible)
            {
                IsSingleApprovalClosureCommentIncomplete = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
            }

            // These subscriptions are undone in CleanupSummaryDetails, which each Refresh and
            // Cleanup call before a new summary is created.
            SummaryDetail.PropertyChanged += SummaryDetail_PropertyChanged;
            SummaryDetail.SaveExecuted += SummaryDetail_SaveExecuted;
        }

        /// <summary>
        /// Loads the preview of the report the summary points to as its parent, if there is one, to
        /// show it as the current parent selection.
        /// </summary>
        private async Task GetParentReportDetails(CancellationToken token)
        {
            AddIsBusy();

            IncidentPreview inc = null;

            try
            {
                if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ParentReportId))
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_summaryDetail.ParentReportId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (inc != null)
            {
                // The field is assigned directly so OnSelectedParentChanged does not run. The
                // wrapper carries only the reference number and type taken from the preview.
                _selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview
                {
                    ShipReferenceNumber = inc.ShipReferenceNumber,
                    Type = inc.Type
                }));
                RaisePropertyChanged(() => SelectedParent);
            }
        }

        /// <summary>
        /// Loads the vessel's crew ranks and restores the stored rank: the lookup entry whose id
        /// matches RankId, or else the free-text Rank.
        /// </summary>
        private async Task GetCrewRanks(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (CrewRanks != null && _summaryDetail != null && CrewRanks.Any(rank => rank.Identifier == _summaryDetail.RankId))
            {
                // The fields are written directly: the SelectedCrewRank setter would clear the
                // summary's Rank, and the CrewRank setter would clear RankId.
                _selectedCrewRank = CrewRanks.FirstOrDefault(rank => rank.Identifier == _summaryDetail.RankId);

                if (_selectedCrewRank != null)
                {
                    _crewRank = _selectedCrewRank.Description;
                    RaisePropertyChanged(() => CrewRank);
                }
            }
            else if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.Rank))
            {
                // A rank typed earlier and not in the list is still shown as text.
                _crewRank = _summaryDetail.Rank;
                RaisePropertyChanged(() => CrewRank);
            }

            RaisePropertyChanged(() => SelectedCrewRank);
        }

        /// <summary>
        /// Maps any child incidents into preview view models and flags that children exist. With no
        /// children, both ChildReports and HasChildReports are left as they are.
        /// </summary>
        private async Task GetChildReports(CancellationToken token)
        {
            List<IncidentPreview> children = null;

            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (children != null && children.Any())
            {
                ChildReports = children.Select(child => new IncidentPreviewViewModel(child, NavigationContext)).ToList();
                _hasChildReports = true;
                RaisePropertyChanged(() => HasChildReports);
            }
        }

        /// <summary>
        /// Loads the severity choices and selects the one matching the summary's
        /// PotentialSeverityId. The field is set directly, so nothing is written back.
        /// </summary>
        private async Task GetPotentialSeverityLookup(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                PotentialSeverityLookup = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(true, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (PotentialSeverityLookup != null)
            {
                if (_summaryDetail != null && PotentialSeverityLookup.Any(severity => severity.Identifier == _summaryDetail.PotentialSeverityId))
                {
                    _selectedPotentialSeverity = PotentialSeverityLookup.FirstOrDefault(severity => severity.Identifier == _summaryDetail.PotentialSeverityId);
                    RaisePropertyChanged(() => SelectedPotentialSeverity);
                }
            }
        }

        /// <summary>
        /// Classifications depend on the summary's ReportTypeId, so none are requested while it is
        /// blank.
        /// </summary>
        private async Task GetClassificationLookup(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ReportTypeId))
                {
                    HazoccClassificationsRequest request = new HazoccClassificationsRequest
                    {
                        ReportTypeId = _summaryDetail.ReportTypeId
                    };

                    ClassificationLookup = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (ClassificationLookup != null)
            {
                // The selection is restored without the setter. The long description is then
                // copied explicitly, since OnSelectedClassificationChanged is not triggered.
                if (_summaryDetail != null && ClassificationLookup.Any(classification => classification.Identifier == _summaryDetail.ClassificationId))
                {
                    _selectedClassification = ClassificationLookup.FirstOrDefault(x => x.Identifier == _summaryDetail.ClassificationId);
                    RaisePropertyChanged(() => SelectedClassification);

                    if (SelectedClassification != null)
                    {
                        ClassificationDescription = SelectedClassification.LongDescription;
                    }
                }
            }
        }

        #region Public IsChanged

        /// <summary>
        /// Clearing the parent, or choosing an item with no entity, sets ParentReportId to null.
        /// </summary>
        private void OnSelectedParentChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ParentReportId = _selectedParent != null && _selectedParent.Entity != null ? _selectedParent.Entity.ReportID : null;
            }
        }

        private void OnSelectedPotentialSeverityChanged()
        {
            if (_summaryDetail != null && _selectedPotentialSeverity != null)
            {
                _summaryDetail.PotentialSeverityId = _selectedPotentialSeverity.Identifier;
            }
        }

        /// <summary>
        /// The crew name field is set directly. Going through CrewName would run OnCrewNameChanged
        /// and clear the ObservationRaisedBy id that was just stored.
        /// </summary>
        private void OnSelectedCrewChanged()
        {
            if (_summaryDetail != null && _selectedCrew != null)
            {
                _summaryDetail.ObservationRaisedBy = _selectedCrew.Identifier;
                _summaryDetail.ObservationRaisedByName = null;

                _crewName = _selectedCrew.Description;
                RaisePropertyChanged(() => CrewName);
            }
        }

        /// <summary>
        /// Same pattern as crew: the rank text is set on the field so OnCrewRankChanged does not
        /// clear the RankId just written.
        /// </summary>
        private void OnSelectedCrewRankChanged()
        {
            if (_summaryDetail != null && _selectedCrewRank != null)
            {
                _summaryDetail.RankId = _selectedCrewRank.Identifier;
                _summaryDetail.Rank = null;

                _crewRank = _selectedCrewRank.Description;
                RaisePropertyChanged(() => CrewRank);
            }
        }

        /// <summary>
        /// Runs when rank text is typed. The free text replaces any picked rank on the summary.
        /// </summary>
        private void OnCrewRankChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.RankId = null;
                _summaryDetail.Rank = _crewRank;
            }
        }

        /// <summary>
        /// A null classification leaves the description and the summary untouched.
        /// </summary>
        private void OnSelectedClassificationChanged()
        {
            if (_selectedClassification != null)
            {
                ClassificationDescription = _selectedClassification.LongDescription;

                if (_summaryDetail != null)
                {
                    _summaryDetail.ClassificationId = _selectedClassification.Identifier;
                    _summaryDetail.Classification = _selectedClassification.Description;
                }
            }
        }

        #endregion

        #region Children Events

        /// <summary>
        /// Relays a save completed by the summary to whoever assigned SaveExecuted. The bool in the
        /// event args is not looked at.
        /// </summary>
        private void SummaryDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            RaiseSaveExecuted();
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Does nothing when validation fails. A cancelled save is swallowed, and the busy state is
        /// cleared either way.
        /// </summary>
        public async Task Save()
        {
            if (Validate())
            {
                AddIsBusy();
                try
                {
                    await _summaryDetail.Save();
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Raise Events

        /// <summary>
        /// Skipped when no handler is assigned, for example after Cleanup.
        /// </summary>
        private void RaiseSaveExecuted()
        {
            if (SaveExecuted != null)
            {
                SaveExecuted();
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// The command parameter picks the text: "Description", "Closure Comment",
        /// "FirstApprovalClosureComment" or "SecondApprovalClosureComment". The last three all open
        /// with the title "Closure Comment".
        /// </summary>
        private void NavigateViewDescriptionAndComment(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter) && SummaryDetail != null)
            {
                string title = null;
                string comment = null;

                if (parameter == "Description" && !string.IsNullOrWhiteSpace(SummaryDetail.Description))
                {
                    title = "Description";
                    comment = SummaryDetail.Description;
                }
                else if (parameter == "Closure Comment" && !string.IsNullOrWhiteSpace(SummaryDetail.ClosureComments))
                {
                    title = "Closure Comment";
                    comment = SummaryDetail.ClosureComments;
                }
                else if (parameter == "FirstApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment))
                {
                    title = "Closure Comment";
                    comment = SummaryDetail.FirstApprovalClosureComment;
                }
                else if (parameter == "SecondApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment))
                {
                    title = "Closure Comment";
                    comment = SummaryDetail.SecondApprovalClosureComment;
                }

                // An unknown parameter or a blank text leaves title or comment null, so no popup
                // opens.
                if (!string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(comment))
                {
                    VMService.ModuleNavigationService.HazOcs.NavigateViewDescriptionAndCommentView(NavigationContext,
              new HazOcsParameter
              {
                  PopupTitle = title,
                  Value = comment,
                  VesselId = _vesselId,
                  ReferenceNumber = _referenceNumber,
                  Type = _type
              });
                }
            }
        }

        /// <summary>
        /// A null selection is not written, so clearing the choice keeps the previous id on the
        /// summary.
        /// </summary>
        private void OnSelectedActivityPerformedChanged()
        {
            if (_summaryDetail != null && _selectedActivityPerformed != null)
            {
                _summaryDetail.ActivityPerformedId = _selectedActivityPerformed.Identifier;
            }
        }

        /// <summary>
        /// Fetches the stored answers to the near-miss closure questions for this incident and
        /// report type.
        /// </summary>
        private async Task GetClosureQuestionAnswers(string reportTypeId)
        {
            AddIsBusy();
            // A default token is used here rather than the stage token, so this request is not
            // cancelled along with the stage loads.
            var token = new CancellationToken();

            HazoccAttributeDetailRequest request = new HazoccAttributeDetailRequest()
            {
                ImrId = _incidentId,
                ReportTypeId = reportTypeId,
                HazoccLookupAttribute = new List<string> { EnumsHelper.GetKeyValue(HazOccStatCodes.NearMissClosureQuestion) }
            };

            List<HazoccAttributeDetail> attributes = null;
            try
            {
                attributes = await VMService.DataService.VesselHazoccService.GetHazoccAttributeValues(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (attributes != null && attributes.Any())
            {
                // srNo is captured by the lambda and incremented as the sequence is enumerated.
                // The first question gets Index 1 and group "NearMissSummaryClosureQuestion1", the
                // second gets 2, and so on, so each question's radio buttons form a separate
                // group.
                int srNo = 0;
                ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x =>
                {
                    var viewModel = new HazoccClosureQuestionDetailViewModel(x, NavigationContext) { Index = ++srNo };
                    viewModel.RadioButtonGroupName = "NearMissSummaryClosureQuestion" + srNo.ToString();
                    return viewModel;
                }));
            }
        }

        /// <summary>
        /// Maps the parameter's completed-by users onto approval detail view models and works out
        /// which stored comment belongs to which approver. Both MsqComments and
        /// FleetManagerComments are read, and the flags record the source column.
        /// </summary>
        private void SetHazoccReportCompletedByUserDetail()
        {
            var users = _parameter?.HazoccReportCompletedByUserDetails;

            // Needs at least one user and a loaded summary; otherwise no approval state is set.
            if (users != null && users.Any() && _summaryDetail != null)
            {
                // A closed report decides between single and two approvals from the user count.
                // Otherwise the summary's existing IsSingleApprovalClosureComment flag decides.
                if (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportClosed))
                {
                    // With one user, the first-approval comment is whichever of Msq or
                    // FleetManager is the only one filled. If both or neither are filled, it is
                    // left unchanged.
                    if (users.Count == 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = true;
                        SummaryDetail.IsTwoApprovalClosureComment = false;

                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.FirstOrDefault(), NavigationContext);

                        // Case where hseqMAnager has entered the comments and fleetManager comments are yet to be entered.
                        if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                        // Case where fleetManager has entered the comments and hseqMAnager comments  are yet to be entered.
                        else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isFirstApproverCommentInMsqColumn = false;
                        }
                    }
                    else if (users.Count > 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = false;
                        SummaryDetail.IsTwoApprovalClosureComment = true;

                        // The first user in the list becomes the second approver and the last
                        // becomes the first. For example, users [A, B] give second = A and first =
                        // B.
                        SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.FirstOrDefault(), NavigationContext);
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.LastOrDefault(), NavigationContext);

                        SummaryDetail.IsFirstApproverCommentsAvailable = true;
                        SummaryDetail.IsSecondApproverCommentsAvailable = true;

                        // Case where first approver has entered the comments
                        if (FirstApprovalClosureDetail != null)
                        {
                            // The later-dated column belongs to the second approver. For example,
                            // Msq dated after FleetManager gives first = Fleet text and second =
                            // Msq text. If either date is null the comparison is false, so first =
                            // Msq text and second = Fleet text.
                            if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }
                            else
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                _isFirstApproverCommentInMsqColumn = true;
                            }
                        }

                        // Case where second approver has entered the comments
                        if (SecondApprovalClosureDetail != null)
                        {
                            if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                _isSecondApproverCommentInMsqColumn = true;
                            }
                            else
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isSecondApproverCommentInMsqColumn = false;
                            }
                        }
                    }
                }
                else
                {
                    // For an open report already in single-approval mode, only the single detail
                    // is built. The comment texts stay as the summary set them.
                    if (_summaryDetail.IsSingleApprovalClosureComment)
                    {
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.FirstOrDefault(), NavigationContext);
                    }
                    else
                    {
                        // Any does not allow zero here, so this else covers a count of two or
                        // more.
                        if (users.Count == 1)
                        {
                            SummaryDetail.IsFirstApproverCommentsAvailable = true;

                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.FirstOrDefault(), NavigationContext);

                            if (FirstApprovalClosureDetail != null)
                            {
                                // Case where hseqMAnager has entered the comments and fleetManager comments are yet to be entered.
                                if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                                // Case where fleetManager has entered the comments and hseqMAnager comments are yet to be entered.
                                else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isFirstApproverCommentInMsqColumn = false;
                                }

                                // The first approver's role is removed from ActionedByRoleNames
                                // once their detail is shown, leaving the remaining roles in the
                                // list.
                                if (SummaryDetail.ActionedByRoleNames != null && SummaryDetail.ActionedByRoleNames.Any(x => x == FirstApprovalClosureDetail.RoleName))
                                {
                                    SummaryDetail.ActionedByRoleNames.RemoveAll(x => x == FirstApprovalClosureDetail.RoleName);
                                }
                            }
                        }
                        else
                        {
                            // Same ordering and date rule as the closed-report case with several
                            // users.
                            SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.FirstOrDefault(), NavigationContext);
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(users.LastOrDefault(), NavigationContext);

                            SummaryDetail.IsFirstApproverCommentsAvailable = true;
                            SummaryDetail.IsSecondApproverCommentsAvailable = true;

                            // Case where first approver has entered the comments
                            if (FirstApprovalClosureDetail != null)
                            {
                                if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isFirstApproverCommentInMsqColumn = false;
                                }
                                else
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                            }

                            // Case where second approver has entered the comments
                            if (SecondApprovalClosureDetail != null)
                            {
                                if (_summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                                {
                                    SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isSecondApproverCommentInMsqColumn = true;
                                }
                                else
                                {
                                    SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isSecondApproverCommentInMsqColumn = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes bound controls re-query CanExecute of both edit commands. It is called after
        /// loading because the commands' conditions depend on async data.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (NavigateEditSecondApproverCommentCommand != null)
            {
                NavigateEditSecondApproverCommentCommand.RaiseCanExecuteChanged();
            }

            if (NavigateEditFirstApproverCommentCommand != null)
            {
                NavigateEditFirstApproverCommentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reads the current session user for the role checks. A cancellation leaves _user
        /// unchanged.
        /// </summary>
        private async Task GetCurrentUserAsync()
        {
            AddIsBusy();

            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Given to the comments view as its ExecuteMethod. When invoked, the whole tab reloads
        /// through Refresh and the argument is ignored.
        /// </summary>
        private void RefereshSummaryTab(object obj)
        {
            Refresh();
        }

        #region First Approver Comments

        // View Edit Comments for first approver
        private bool CanEditFirstApproverComments()
        {
            // Editing needs a managed vessel, a non-blank first-approval comment, the first
            // approver's role id equal to the current user's primary role id, and a status of
            // ReportCreated or RefferedForClosure. A missing user or role gives false.
            return _isVesselInManagement && !string.IsNullOrWhiteSpace(SummaryDetail?.FirstApprovalClosureComment) && FirstApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null
                && FirstApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
                (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportCreated) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.RefferedForClosure));
        }

        /// <summary>
        /// Opens the manager comments view with the first approver's text, placed in the field that
        /// matches the column it was read from.
        /// </summary>
        private void NavigateEditFirstApproverComments()
        {
            if (SummaryDetail != null)
            {
                HazOcsParameter hazOcsParameter = new HazOcsParameter
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab,
                };

                // The flag was set in SetHazoccReportCompletedByUserDetail. If that method never
                // set it, it stays false and the text goes out as FleetManager comments.
                if (_isFirstApproverCommentInMsqColumn)
                {
                    hazOcsParameter.HseqManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                else
                {
                    hazOcsParameter.FleetManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }

                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOcsParameter);
            }
        }

        #endregion

        #region Second Approver Comments

        // View/Edit Comments for Second Approver
        private bool CanEditSecondApproverComments()
        {
            // Mirrors the first-approver check using the second approver's comment and role.
            return _isVesselInManagement && !string.IsNullOrWhiteSpace(SummaryDetail?.SecondApprovalClosureComment) && SecondApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null
                && SecondApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
                (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportCreated) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.RefferedForClosure));
        }

        /// <summary>
        /// Same navigation as the first approver, with the second approver's text and column flag.
        /// </summary>
        private void NavigateEditSecondApproverComments()
        {
            if (SummaryDetail != null)
            {
                HazOcsParameter hazOcsParameter = new HazOcsParameter
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab
                };

                if (_isSecondApproverCommentInMsqColumn)
                {
                    hazOcsParameter.HseqManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                else
                {
                    hazOcsParameter.FleetManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }

                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOcsParameter);
            }
        }

        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases child view models, detaches the summary's handlers and clears lookups,
        /// selections, actions and cached commands, then lets the base clean up last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupSummaryDetails();

            CleanupParentLookup();

            CleanupSelectedParent();

            // Each child preview is cleaned before the list is cleared and dropped.
            if (_childReports != null)
            {
                if (_childReports.Any())
                {
                    _childReports.ForEach(report => report.Cleanup());
                }

                _childReports.Clear();
                _childReports = null;
            }

            if (_crewRanks != null)
            {
                _crewRanks.Clear();
                _crewRanks = null;
            }

            if (_potentialSeverityLookup != null)
            {
                _potentialSeverityLookup.Clear();
                _potentialSeverityLookup = null;
            }

            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Clear();
                _crewLookup = null;
            }

            if (_activityPerformedList != null)
            {
                _activityPerformedList.Clear();
                _activityPerformedList = null;
            }

            if (_closureQuestions != null)
            {
                _closureQuestions.Cleanup();
                _closureQuestions = null;
            }

            if (_singleApprovalClosureDetail != null)
            {
                _singleApprovalClosureDetail.Cleanup();
                _singleApprovalClosureDetail = null;
            }

            if (_firstApprovalClosureDetail != null)
            {
                _firstApprovalClosureDetail.Cleanup();
                _firstApprovalClosureDetail = null;
            }

            if (_secondApprovalClosureDetail != null)
            {
                _secondApprovalClosureDetail.Cleanup();
                _secondApprovalClosureDetail = null;
            }

            // Selections are cleared on their fields so no setter writes back to a summary that is
            // already released.
            _selectedCrewRank = null;
            _selectedPotentialSeverity = null;
            _selectedClassification = null;
            _selectedCrew = null;
            _selectedActivityPerformed = null;

            // Dropping the external actions means relayed events stop reaching the owner after
            // cleanup.
            SaveExecuted = null;
            OnPropertyChanged = null;

            // The command getters create new commands if accessed again after this.
            _navigateViewDescriptionCommentCommand = null;
            _navigateEditFirstApproverCommentCommand = null;
            _navigateEditSecondApproverCommentCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Handlers are removed before the summary's own Cleanup, so nothing raised while it tears
        /// down reaches this view model.
        /// </summary>
        private void CleanupSummaryDetails()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.PropertyChanged -= SummaryDetail_PropertyChanged;
                _summaryDetail.SaveExecuted -= SummaryDetail_SaveExecuted;
                _summaryDetail.Cleanup();
                _summaryDetail = null;
            }
        }

        /// <summary>
        /// Forwards every summary property change without detail. The sender and args are ignored.
        /// </summary>
        private void SummaryDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The field is cleared directly, without the setter, so the summary's ParentReportId is
        /// not touched.
        /// </summary>
        private void CleanupSelectedParent()
        {
            if (_selectedParent != null)
            {
                _selectedParent.Cleanup();
                _selectedParent = null;
            }
        }

        /// <summary>
        /// Disposing the lookup here lets InitialiseParentLookup build a new one on the next load,
        /// since it only creates one when the property is null.
        /// </summary>
        private void CleanupParentLookup()
        {
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }
        }

        #endregion
    }
}
