/*
 * Loads and presents the summary tab of an illness hazardous-occurrence report. The constructor
 * copies identifiers from the preview parameter and calls Refresh, which discards the previous
 * summary and starts an unawaited load. That load fetches four lookups in parallel, then the
 * summary and the current user in parallel. It then maps approver records onto single, first or
 * second closure-comment slots, optionally loads closure questions, and finally recomputes display
 * flags and command CanExecute. Changes and saves in the SummaryDetail child are forwarded through
 * the OnPropertyChanged and SaveExecuted actions. The edit popups call back into Refresh.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    /// <summary>
    /// Setters use MVVM Light's Set, which stores the value and raises PropertyChanged only when it
    /// differs. The read-only flags are written through their fields and raised by hand.
    /// </summary>
    public class IllnessSummaryViewModel : BaseViewModel
    {
        #region Declaration

        /// <summary>
        /// Invoked without arguments whenever any property of SummaryDetail changes, whatever the
        /// property name. Cleanup clears it.
        /// </summary>
        public Action OnPropertyChanged;
        /// <summary>
        /// Invoked when SummaryDetail raises its SaveExecuted event. The event's bool payload is
        /// not passed on.
        /// </summary>
        public Action SaveExecuted;
        /// <summary>
        /// Preview of the report this tab shows. The constructor copies its identifier, type,
        /// vessel, status, reference and type name into the fields below. During loading it also
        /// supplies the category, workflow detail, incident state and approver records.
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;
        private IllnessReportSummaryViewModel _summaryDetail;
        private bool _isReadOnlyMode;
        private List<IncidentClassifications> _classificationLookup;
        private IncidentClassifications _selectedClassification;
        private string _reportTypeId;
        private string _incidentId;
        private Lookup _selectedInvestigator;
        private string _vesselId;
        private string _reportStatusId;
        private string _crewRank;
        private List<Lookup> _crewRanks;
        private string _referenceNumber;
        private string _type;
        /// <summary>
        /// Record whether the first and second approver comments came from the MsqComments column
        /// (true) or the FleetManagerComments column (false). The edit popups use this to write the
        /// text back into the matching field.
        /// </summary>
        private bool _isFirstApproverCommentInMsqColumn;
        private bool _isSecondApproverCommentInMsqColumn;
        /// <summary>
        /// Supplied by the constructor. It must be true for either approver-comment edit command to
        /// be enabled.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Current user, loaded alongside the summary. Its primary role id is compared with each
        /// approver's RoleId to decide whether editing is allowed.
        /// </summary>
        private User _user;
        private List<Lookup> _actualSeverityLookup;
        private bool _isHSEQCommentIncomplete;
        private bool _isFleetManagerCommentIncomplete;
        private SpecialisedObservableCollection<IncidentPreviewViewModel> _childReports;
        private bool _hasChildReports;
        private SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;
        private bool _showClosureQuestions;
        private bool _isSingleApprovalClosureCommentIncomplete;
        private HazoccReportCompletedByUserDetailViewModel _singleApprovalClosureDetail;
        private HazoccReportCompletedByUserDetailViewModel _firstApprovalClosureDetail;
        private HazoccReportCompletedByUserDetailViewModel _secondApprovalClosureDetail;
        private bool _showClosureComments;
        private bool _showAwaitingClosureComments;
        private RelayCommand<string> _navigateViewDescriptionCommentCommand;
        private RelayCommand _navigateEditFirstApproverCommentCommand;
        private RelayCommand _navigateEditSecondApproverCommentCommand;
        #endregion

        #region properties

        public IllnessReportSummaryViewModel SummaryDetail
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

        public IncidentClassifications SelectedClassification
        {
            get
            {
                return _selectedClassification;
            }
            set
            {
                Set(() => SelectedClassification, ref _selectedClassification, value);
            }
        }

        public Lookup SelectedInvestigator
        {
            get
            {
                return _selectedInvestigator;
            }
            set
            {
                // Set returns true only on a real change, so choosing the same rank again does not
                // rewrite the summary's rank fields.
                if (Set(() => SelectedInvestigator, ref _selectedInvestigator, value))
                {
                    OnSelectedInvestigatorChanged();
                }
            }
        }

        public string CrewRank
        {
            get
            {
                return _crewRank;
            }
            set
            {
                // Only a real change of the free-text rank reaches OnCrewRankChanged, which
                // replaces the summary's rank id with this text.
                if (Set(() => CrewRank, ref _crewRank, value))
                {
                    OnCrewRankChanged();
                }
            }
        }

        public List<Lookup> CrewRanks
        {
            get
            {
                return _crewRanks;
            }
            set
            {
                Set(() => CrewRanks, ref _crewRanks, value);
            }
        }

        public List<Lookup> ActualSeverityLookup
        {
            get
            {
                return _actualSeverityLookup;
            }
            set
            {
                Set(() => ActualSeverityLookup, ref _actualSeverityLookup, value);
            }
        }

        /// <summary>
        /// Computed in SetDetails and raised manually; there is deliberately no setter for the view
        /// to write.
        /// </summary>
        public bool IsHSEQCommentIncomplete
        {
            get { return _isHSEQCommentIncomplete; }
        }
        public bool IsFleetManagerCommentIncomplete
        {
            get { return _isFleetManagerCommentIncomplete; }
        }

        public SpecialisedObservableCollection<IncidentPreviewViewModel> ChildReports
        {
            get { return _childReports; }
            set
            {
                Set(() => ChildReports, ref _childReports, value);
            }
        }

        /// <summary>
        /// Becomes true, and is raised, only when GetChildReports builds a non-empty child
        /// collection.
        /// </summary>
        public bool HasChildReports
        {
            get { return _hasChildReports; }
        }

        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get { return _closureQuestions; }
            set
            {
                Set(() => ClosureQuestions, ref _closureQuestions, value);
            }
        }

        /// <summary>
        /// Computed at the end of each load from the global setting, the incident state and whether
        /// any questions arrived.
        /// </summary>
        public bool ShowClosureQuestions
        {
            get { return _showClosureQuestions; }
        }


        public bool IsSingleApprovalClosureCommentIncomplete
        {
            get { return _isSingleApprovalClosureCommentIncomplete; }
            set { Set(() => IsSingleApprovalClosureCommentIncomplete, ref _isSingleApprovalClosureCommentIncomplete, value); }
        }
        public HazoccReportCompletedByUserDetailViewModel SingleApprovalClosureDetail
        {
            get
            {
                return _singleApprovalClosureDetail;
            }
            set
            {
                Set(() => SingleApprovalClosureDetail, ref _singleApprovalClosureDetail, value);
            }
        }

        public HazoccReportCompletedByUserDetailViewModel FirstApprovalClosureDetail
        {
            get
            {
                return _firstApprovalClosureDetail;
            }
            set
            {
                Set(() => FirstApprovalClosureDetail, ref _firstApprovalClosureDetail, value);
            }
        }

        public HazoccReportCompletedByUserDetailViewModel SecondApprovalClosureDetail
        {
            get
            {
                return _secondApprovalClosureDetail;
            }
            set
            {
                Set(() => SecondApprovalClosureDetail, ref _secondApprovalClosureDetail, value);
            }
        }

        /// <summary>
        /// True for every status other than Open; recomputed on each load.
        /// </summary>
        public bool ShowClosureComments
        {
            get
            {
                return _showClosureComments;
            }
        }

        /// <summary>
        /// Recomputed only when a summary exists and closure comments are shown. Otherwise the last
        /// value stays.
        /// </summary>
        public bool ShowAwaitingClosureComments
        {
            get
            {
                return _showAwaitingClosureComments;
            }
        }
        /// <summary>
        /// Created on first read and cached until Cleanup. The string parameter is a key naming
        /// which text to open: "Description", "Closure Comment", "FirstApprovalClosureComment" or
        /// "SecondApprovalClosureComment".
        /// </summary>
        public RelayCommand<string> NavigateViewDescriptionCommentCommand
        {
            get
            {
                return _navigateViewDescriptionCommentCommand ?? (_navigateViewDescriptionCommentCommand = new RelayCommand<string>(NavigateViewDescriptionAndComment));
            }
        }

        /// <summary>
        /// Edit first approver comments
        /// </summary>
        public RelayCommand NavigateEditFirstApproverCommentCommand
        {
            get
            {
                // Created on first read and cached. Its CanExecute is
                // CanEditFirstApproverComments, re-queried by RaiseCommandChange after each load.
                return _navigateEditFirstApproverCommentCommand ??
                    (_navigateEditFirstApproverCommentCommand = new RelayCommand(NavigateEditFirstApproverComments, CanEditFirstApproverComments));
            }
        }

        /// <summary>
        /// Edit Second approver comments
        /// </summary>
        public RelayCommand NavigateEditSecondApproverCommentCommand
        {
            get
            {
                // Created on first read and cached. Its CanExecute is
                // CanEditSecondApproverComments, re-queried by RaiseCommandChange after each load.
                return _navigateEditSecondApproverCommentCommand ??
                    (_navigateEditSecondApproverCommentCommand = new RelayCommand(NavigateEditSecondApproverComments, CanEditSecondApproverComments));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Captures the preview and management flag, then starts loading. The constructor returns
        /// before any data has arrived.
        /// </summary>
        public IllnessSummaryViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, bool isReadOnly, bool isVesselInManagement)
            : base(navigationContext)
        {
            _parameter = parameter;
            _isVesselInManagement = isVesselInManagement;
            // With a null parameter every id stays null. The summary load then skips the service
            // call and shows an empty summary, and classification and closure-question loads are
            // skipped.
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _reportTypeId = _parameter.TypeId;
                _vesselId = _parameter.VesselId;
                _reportStatusId = _parameter.StatusId;
                _referenceNumber = _parameter.ShipReferenceNumber;
                _type = _parameter.Type;
            }
            IsReadOnlyMode = isReadOnly;
            Refresh();
        }
        /// <summary>
        /// Only for design time
        /// </summary>
        public IllnessSummaryViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Design-time instances load nothing; they only appear read-only.
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The summary's Validate runs first, whenever a summary exists, and base.Validate always
        /// runs too. Both sets of checks therefore execute even when the first one fails, and the
        /// result is true only if both pass.
        /// </summary>
        public override bool Validate()
        {
            var result = true;
            if (_summaryDetail != null)
            {
                result = _summaryDetail.Validate();
            }
            return base.Validate() && result;
        }

        /// <summary>
        /// Each call drops the current summary and its handlers, switches to read-only, and starts
        /// GetSummaryDetails. It is used by the constructor and by the edit-popup callback.
        /// </summary>
        public void Refresh()
        {
            CleanupSummaryDetails();
            IsReadOnlyMode = true;
            // The task is kept in a local but not awaited, so Refresh returns at once and results
            // appear through property notifications.
            var task = GetSummaryDetails();
        }

        /// <summary>
        /// Order matters here: lookups first, then summary and user, then approver mapping, closure
        /// questions and display flags. The final step is the CanExecute requery, which needs both
        /// _user and the approver details.
        /// </summary>
        private async Task GetSummaryDetails()
        {
            // Awaited before the summary because SetDetails, run at the end of
            // GetIllnessSummaryDetail, matches the summary against ClassificationLookup and
            // CrewRanks.
            await GetLookups();
            // The summary and current user load concurrently. SetHazoccReportCompletedByUserDetail
            // needs SummaryDetail, and the edit commands need _user.
            await Task.WhenAll(GetIllnessSummaryDetail(), GetCurrentUserAsync());
            SetHazoccReportCompletedByUserDetail();
            // Closure questions are fetched only if the global setting is on and the preview's
            // incident is closed or reopened. Any other case hides the section.
            if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion &&
                _parameter != null && _parameter.IncidentCommon != null && (_parameter.IncidentCommon.IsClosed || _parameter.IncidentCommon.IsReopened))
            {
                var reportTypeId = _parameter != null ? _parameter.TypeId : null;
                await GetClosureQuestionAnswers(reportTypeId);
                // The section shows only when at least one question exists.
                _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
            }
            else
            {
                _showClosureQuestions = false;
            }
            RaisePropertyChanged(() => ShowClosureQuestions);
            // Closure comments are hidden only while the status key equals the Open key.
            _showClosureComments = _reportStatusId != EnumsHelper.GetKeyValue(HazOccReportStatus.Open);
            RaisePropertyChanged(() => ShowClosureComments);

            // Set ShowAwaitingClosureComments for closed report
            if (SummaryDetail != null && _showClosureComments)
            {
                // With a single approver, the report is still awaiting while MsqComments is blank.
                // With two, it is awaiting only while neither comment has a date. If neither mode
                // is flagged, the previous value is kept but still raised.
                if (SummaryDetail.IsSingleApprovalClosureComment)
                {
                    _showAwaitingClosureComments = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
                }
                else if (SummaryDetail.IsTwoApprovalClosureComment)
                {

                    _showAwaitingClosureComments = !SummaryDetail.MsqCommentDate.HasValue && !SummaryDetail.FleetManagerCommentDate.HasValue;
                }
                RaisePropertyChanged(() => ShowAwaitingClosureComments);
            }

            // Re-evaluates both edit commands now that the user and approver details are in place.
            RaiseCommandChange();
        }

        /// <summary>
        /// The busy marker is added before the loads and removed in finally, so it is balanced even
        /// if a load throws.
        /// </summary>
        private async Task GetLookups()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token is created for this round, and all four loads share it.
            var token = CreateCurrentCancelationToken();
            try
            {
                // Each loader catches its own OperationCanceledException, so a cancelled lookup
                // simply keeps its old value instead of failing WhenAll. Other exceptions still
                // propagate out of GetLookups.
                await Task.WhenAll(GetClassificationLookup(token), GetCrewRanks(token), GetActualSeverityLookup(token), GetChildReports(token));
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Fetches the classifications offered for the report's category. The result is later
        /// matched by Identifier in SetDetails.
        /// </summary>
        private async Task GetClassificationLookup(CancellationToken token)
        {
            try
            {
                // Skipped when the preview has no category. The category id is sent as the
                // request's ReportTypeId.
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.CategoryId))
                {
                    var request = new HazoccClassificationsRequest() { ReportTypeId = _parameter.CategoryId };

                    ClassificationLookup = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetCrewRanks(CancellationToken token)
        {
            try
            {
                // Ranks listed for the vessel; SetDetails matches their Identifier against the
                // summary's InvestigateRank.
                CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
        }
        private async Task GetActualSeverityLookup(CancellationToken token)
        {
            try
            {
                this.ActualSeverityLookup = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(false, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Runs as one of the four parallel lookups and keeps its own busy marker around the fetch.
        /// </summary>
        private async Task GetChildReports(CancellationToken token)
        {
            AddIsBusy();
            List<IncidentPreview> children = null;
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
            // A collection is built only for a non-empty list. Each preview is wrapped in its own
            // view model sharing this tab's NavigationContext.
            if (children != null && children.Any())
            {
                ChildReports = new SpecialisedObservableCollection<IncidentPreviewViewModel>(NavigationContext, children.Select(child => new IncidentPreviewViewModel(child, NavigationContext)));
                _hasChildReports = true;
                RaisePropertyChanged(() => HasChildReports);
            }
        }

        /// <summary>
        /// Loads the summary for _incidentId, wraps it in a view model, applies closure-comment
        /// mode and selection state, then subscribes to its events.
        /// </summary>
        private async Task GetIllnessSummaryDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This replaces the token GetLookups created. That round has already finished, because
            // GetSummaryDetails awaits it first.
            var cancelToken = CreateCurrentCancelationToken();
            IllnessReportSummary result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetIllnessReportSummary(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A blank id, a cancelled request or a null result all produce an empty summary view
            // model. SummaryDetail is therefore non-null for every later step.
            if (result != null)
            {
                SummaryDetail = new IllnessReportSummaryViewModel(result, NavigationContext);
            }
            else
            {
                SummaryDetail = new IllnessReportSummaryViewModel(NavigationContext);
            }

            // Passes the preview's applicable workflow detail, or null without a preview, before
            // IsClosureCommentVisible is read below.
            SummaryDetail.SetClosureComments(_parameter != null ? _parameter.ApplicableWorkflowDetail : null);
            if (SummaryDetail.IsClosureCommentVisible)
            {
                // Evaluated only while the closure comment is visible; otherwise the flag keeps
                // its previous value.
                IsSingleApprovalClosureCommentIncomplete = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
            }

            SetDetails();
            // CleanupSummaryDetails detaches these before the summary is replaced, so each summary
            // is subscribed exactly once.
            SummaryDetail.PropertyChanged += SummaryDetail_PropertyChanged;
            SummaryDetail.SaveExecuted += SummaryDetail_SaveExecuted;
        }
        /// <summary>
        /// Derives the selected classification, investigator rank and the two incomplete-comment
        /// flags from the freshly loaded summary.
        /// </summary>
        private void SetDetails()
        {
            if (ClassificationLookup != null && _summaryDetail != null && ClassificationLookup.Any(classification => classification.Identifier == _summaryDetail.ClassificationId))
            {
                // The field is written directly and then raised. This shows the stored
                // classification without passing through the property setter.
                _selectedClassification = ClassificationLookup.FirstOrDefault(x => x.Identifier == _summaryDetail.ClassificationId);
                RaisePropertyChanged(() => SelectedClassification);
            }

            // Example: if InvestigateRank is "R1" and a rank with Identifier "R1" and Description
            // "Master" exists, SelectedInvestigator becomes that rank and CrewRank becomes
            // "Master". Fields are written directly so OnSelectedInvestigatorChanged and
            // OnCrewRankChanged do not rewrite the summary.
            if (CrewRanks != null && _summaryDetail != null && CrewRanks.Any(rank => rank.Identifier == _summaryDetail.InvestigateRank))
            {
                _selectedInvestigator = CrewRanks.FirstOrDefault(rank => rank.Identifier == _summaryDetail.InvestigateRank);
                if (_selectedInvestigator != null)
                {
                    _crewRank = _selectedInvestigator.Description;
                }
            }
            else if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.InvestigateRankName))
            {
                // When no listed rank matches, a stored free-text rank name is shown as CrewRank
                // instead.
                _crewRank = _summaryDetail.InvestigateRankName;
            }

            RaisePropertyChanged(() => this.SelectedInvestigator);
            RaisePropertyChanged(() => this.CrewRank);

            // True only when the status is ActionRequired, MsqCommentDate is empty, and the actual
            // severity is not MINOR. A MINOR report never flags the comment as missing. This
            // relies on SummaryDetail having just been assigned.
            _isHSEQCommentIncomplete = _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ActionRequired)
                                        && !SummaryDetail.MsqCommentDate.HasValue
                                        && SummaryDetail.ActualSeverityId != EnumsHelper.GetKeyValue(HazOccReportSeverity.MINOR);
            RaisePropertyChanged(() => this.IsHSEQCommentIncomplete);

            // Same rule as above, applied to FleetManagerCommentDate.
            _isFleetManagerCommentIncomplete = _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ActionRequired)
                                        && !SummaryDetail.FleetManagerCommentDate.HasValue
                                        && SummaryDetail.ActualSeverityId != EnumsHelper.GetKeyValue(HazOccReportSeverity.MINOR);
            RaisePropertyChanged(() => this.IsFleetManagerCommentIncomplete);
        }
        /// <summary>
        /// Relays the child's save notification upward, ignoring sender and payload.
        /// </summary>
        private void SummaryDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            RaiseSaveExecuted();
        }

        /// <summary>
        /// Every property change of the child is relayed as a single untyped notification.
        /// </summary>
        private void SummaryDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseOnPropertyChanged();
        }

        private void RaiseOnPropertyChanged()
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Picking a listed rank stores its id and clears the free-text name. The description goes
        /// into CrewRank through the field, so OnCrewRankChanged does not run and undo the id.
        /// Clearing the selection to null changes nothing.
        /// </summary>
        private void OnSelectedInvestigatorChanged()
        {
            if (_summaryDetail != null)
            {
                if (_selectedInvestigator != null)
                {
                    _summaryDetail.InvestigateRank = _selectedInvestigator.Identifier;
                    _summaryDetail.InvestigateRankName = null;
                    _crewRank = _selectedInvestigator.Description;
                    RaisePropertyChanged(() => this.CrewRank);
                }
            }
        }
        /// <summary>
        /// Typing a rank clears the stored id and keeps the text as the rank name, so only one of
        /// the two is ever set by this path.
        /// </summary>
        private void OnCrewRankChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.InvestigateRank = null;
                _summaryDetail.InvestigateRankName = _crewRank;
            }
        }

        /// <summary>
        /// Saves only after Validate passes. Cancellation is swallowed, while other exceptions
        /// propagate after the busy marker is removed.
        /// </summary>
        public async Task Save()
        {
            if (Validate())
            {
                AddIsBusy();
                try
                {
                    await SummaryDetail.Save();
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

        private void RaiseSaveExecuted()
        {
            if (SaveExecuted != null)
            {
                SaveExecuted();
            }
        }

        /// <summary>
        /// Opens the read-only popup for one of four texts. Example: key
        /// "FirstApprovalClosureComment" with non-blank text opens a popup titled "Closure
        /// Comment". An unknown key, blank text or a missing summary opens nothing.
        /// </summary>
        private void NavigateViewDescriptionAndComment(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter) && SummaryDetail != null)
            {
                string header = null;
                string comment = null;
                if (parameter == "Description" && !string.IsNullOrWhiteSpace(SummaryDetail.Description))
                {
                    header = "Description";
                    comment = SummaryDetail.Description;
                }
                else if (parameter == "Closure Comment" && !string.IsNullOrWhiteSpace(SummaryDetail.ClosureComments))
                {
                    header = "Closure Comment";
                    comment = SummaryDetail.ClosureComments;
                }
                else if (parameter == "FirstApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment))
                {
                    header = "Closure Comment";
                    comment = SummaryDetail.FirstApprovalClosureComment;
                }
                else if (parameter == "SecondApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment))
                {
                    header = "Closure Comment";
                    comment = SummaryDetail.SecondApprovalClosureComment;
                }
                if (!string.IsNullOrWhiteSpace(header) && !string.IsNullOrWhiteSpace(comment))
                {
                    VMService.ModuleNavigationService.HazOcs.NavigateViewDescriptionAndCommentView(NavigationContext, new HazOcsParameter()
                    {
                        PopupTitle = header,
                        Value = comment,
                        VesselId = _vesselId,
                        ReferenceNumber = _referenceNumber,
                        Type = _type
                    });
                }
            }
        }

        /// <summary>
        /// Requests the closure-questionnaire attribute values for this incident and report type,
        /// and turns each one into a numbered question view model.
        /// </summary>
        private async Task GetClosureQuestionAnswers(string reportTypeId)
        {
            AddIsBusy();
            var token = new CancellationToken();

            var request = new HazoccAttributeDetailRequest()
            {
                ImrId = _incidentId,
                ReportTypeId = reportTypeId,
                HazoccLookupAttribute = new List<string>()
                {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.HAZOCC_CLOSURE_QUESTIONNAIRES)
                }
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

            // ClosureQuestions is replaced only when attributes arrive. An empty or cancelled
            // result leaves the earlier collection in place.
            if (attributes != null && attributes.Any())
            {
                var srNo = 0;
                ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x =>
                {
                    // Numbers run 1, 2, 3… in the order the attributes are returned.
                    var viewModel = new HazoccClosureQuestionDetailViewModel(x, NavigationContext) { Index = ++srNo };
                    // Gives each question its own radio-button group, for example
                    // "IllnessSummaryClosureQuestion2", so answering one question does not clear
                    // another's selection.
                    viewModel.RadioButtonGroupName = "IllnessSummaryClosureQuestion" + srNo;
                    return viewModel;
                })
);
            }
        }

        /// <summary>
        /// Maps the preview's approver records onto the single, first or second closure-comment
        /// slots. It also records which stored column each comment came from. Nothing happens
        /// without approver records or a summary.
        /// </summary>
        private void SetHazoccReportCompletedByUserDetail()
        {
            var userDetails = _parameter != null ? _parameter.HazoccReportCompletedByUserDetails : null;
            if (userDetails != null && userDetails.Any() && SummaryDetail != null)
            {
                // Awaiting Closure
                if (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.AwaitingClosure))
                {
                    // When only 1 approver
                    if (userDetails.Count == 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = true;
                        SummaryDetail.IsTwoApprovalClosureComment = false;
                        // With one approver, the comment comes from whichever column is filled
                        // alone. If both columns, or neither, hold text,
                        // FirstApprovalClosureComment is left as it was.
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                        if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                        else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isFirstApproverCommentInMsqColumn = false;
                        }
                    }
                    else if (userDetails.Count > 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = false;
                        SummaryDetail.IsTwoApprovalClosureComment = true;
                        // The first record is treated as the second approver and the last record
                        // as the first approver.
                        SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.LastOrDefault(), NavigationContext);
                        SummaryDetail.IsFirstApproverCommentsAvailable = true;
                        SummaryDetail.IsSecondApproverCommentsAvailable = true;
                        // The earlier-dated column is the first approver's. Example: if
                        // MsqCommentDate is later than FleetManagerCommentDate, the first approver
                        // gets FleetManagerComments and the second gets MsqComments. If either
                        // date is null the comparison is false, so the first gets MsqComments and
                        // the second gets FleetManagerComments.
                        if (FirstApprovalClosureDetail != null && _summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isFirstApproverCommentInMsqColumn = false;
                        }
                        else if (FirstApprovalClosureDetail != null)
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                        if (SecondApprovalClosureDetail != null && _summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                        {
                            SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                            _isSecondApproverCommentInMsqColumn = true;
                        }
                        else if (SecondApprovalClosureDetail != null)
                        {
                            SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                            _isSecondApproverCommentInMsqColumn = false;
                        }
                    }
                }
                // Already closed
                else
                {
                    // This branch runs for every status other than AwaitingClosure. If the summary
                    // is already in single-approval mode, only the single approver detail is
                    // shown.
                    if (_summaryDetail.IsSingleApprovalClosureComment)
                    {
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                    }
                    else
                    {
                        if (userDetails.Count == 1)
                        {
                            SummaryDetail.IsFirstApproverCommentsAvailable = true;
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                            if (FirstApprovalClosureDetail != null)
                            {
                                if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                                else if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                    _isFirstApproverCommentInMsqColumn = false;
                                }
                                // Remove approver reminder label
                                if (SummaryDetail.ActionedByRoleNames != null && SummaryDetail.ActionedByRoleNames.Any(x => x == FirstApprovalClosureDetail.RoleName))
                                {
                                    // Removes every entry equal to the approver's role name, not
                                    // just the first.
                                    SummaryDetail.ActionedByRoleNames.RemoveAll(x => x == FirstApprovalClosureDetail.RoleName);
                                }
                            }
                        }
                        else
                        {
                            // Same ordering and date rule as the awaiting-closure case with
                            // several approvers.
                            SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.FirstOrDefault(), NavigationContext);
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(userDetails.LastOrDefault(), NavigationContext);
                            SummaryDetail.IsFirstApproverCommentsAvailable = true;
                            SummaryDetail.IsSecondApproverCommentsAvailable = true;
                            if (FirstApprovalClosureDetail != null && _summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }
                            else if (FirstApprovalClosureDetail != null)
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                _isFirstApproverCommentInMsqColumn = true;
                            }
                            if (SecondApprovalClosureDetail != null && _summaryDetail.MsqCommentDate > _summaryDetail.FleetManagerCommentDate)
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.MsqComments;
                                _isSecondApproverCommentInMsqColumn = true;
                            }
                            else if (SecondApprovalClosureDetail != null)
                            {
                                SummaryDetail.SecondApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isSecondApproverCommentInMsqColumn = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reading each property creates the command if needed, then asks bound controls to
        /// re-query CanExecute.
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
        /// Loads the session's current user. Cancellation leaves _user unchanged, and with it both
        /// edit commands disabled.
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
        /// Passed to the edit popups as ExecuteMethod. The argument is ignored, and the whole tab
        /// reloads so edited comments and command states refresh.
        /// </summary>
        private void RefereshSummaryTab(object obj)
        {
            Refresh();
        }

        /// <summary>
        /// Enabled only when the vessel is in management and a first-approval comment exists. The
        /// current user's primary role must match the first approver's role, and the status must be
        /// Open or ActionRequired.
        /// </summary>
        private bool CanEditFirstApproverComments()
        {
            return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment)
                    && FirstApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null
                    && FirstApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId
                    && (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open)
                    || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ActionRequired));
        }

        /// <summary>
        /// Opens the manager-comments popup for the first approver's comment. The popup reloads the
        /// tab through RefereshSummaryTab.
        /// </summary>
        private void NavigateEditFirstApproverComments()
        {
            if (SummaryDetail != null)
            {
                var parameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab
                };
                // The text goes back into the column it came from, so the popup edits the right
                // stored comment.
                if (_isFirstApproverCommentInMsqColumn)
                {
                    parameter.HseqManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                else
                {
                    parameter.FleetManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, parameter);
            }
        }
        private bool CanEditSecondApproverComments()
        {
            // Same rule as for the first approver, applied to the second approver's comment and
            // role.
            return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment)
                    && SecondApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null
                    && SecondApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId
                    && (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open)
                    || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ActionRequired));
        }

        /// <summary>
        /// Opens the manager-comments popup for the second approver's comment. The popup reloads
        /// the tab through RefereshSummaryTab.
        /// </summary>
        private void NavigateEditSecondApproverComments()
        {
            if (SummaryDetail != null)
            {
                var parameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = RefereshSummaryTab
                };
                // The text goes back into the column it came from, so the popup edits the right
                // stored comment.
                if (_isSecondApproverCommentInMsqColumn)
                {
                    parameter.HseqManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                else
                {
                    parameter.FleetManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Detaches and disposes the summary first, then clears lookups and child collections and
        /// drops callbacks and cached commands. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupSummaryDetails();
            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }

            if (_crewRanks != null)
            {
                _crewRanks.Clear();
                _crewRanks = null;
            }
            // Releasing the callbacks stops this instance from calling into its owner after
            // cleanup.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged = null;
            }
            if (_childReports != null)
            {
                _childReports.Cleanup();
                _childReports = null;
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
            _selectedClassification = null;
            _selectedInvestigator = null;
            _selectedClassification = null;
            SaveExecuted = null;

            // Dropped commands are rebuilt by their getters if the view reads them again.
            _navigateViewDescriptionCommentCommand = null;
            _navigateEditFirstApproverCommentCommand = null;
            _navigateEditSecondApproverCommentCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Handlers are removed before the child's Cleanup, so the retired summary cannot raise
        /// into this instance. The field is nulled without notification; the view sees the
        /// replacement when SummaryDetail is next assigned.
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


        #endregion
    }
}
