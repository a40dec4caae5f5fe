/*
 * Loads one observation report's summary, matches the ids stored on it against several lookup
 * lists, and writes the user's picks back to it before saving. The constructor copies ids from the
 * preview parameter, registers the rank rule and calls Refresh. Refresh releases the previous
 * summary and starts GetSummaryDetails without awaiting it. That method loads the summary, child
 * reports and current user together, then derives the approver details, then loads the lookups in
 * a second batch, then the act list, rule list and closure questions, and last sets the visibility
 * flags, the dirty baseline and command state. Loaders select matches by writing backing fields
 * directly, while the public selection setters copy ids into SummaryDetail, so only user picks
 * change stored data. Save validates, then saves edited rules and the summary; Cleanup unhooks the
 * messenger and its handlers and releases child view models.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Start.Summary
{
    using DataServices.Shared.Contracts;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Vessel;
    using DevExpress.Mvvm.Native;
    using Framework.Common.Events;
    using Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
    using Framework.Common.Model.Marine.HazOcc;
    using Framework.Common.ModuleNavigation.HazOcs;
    using Framework.Common.Module.ViewModel.HazOcc;
    using Framework.Common.Module.ViewModel.Lookups;
    using Framework.Common.Module.ViewModel.Lookups.Data;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using Framework.Common.Services.Default;
    using Framework.Common.ViewModel;
    using Framework.HazOcs.ViewModel.Data.Start.Accident;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Contracts.Custom.HazardousOccurrences;
    using System.ComponentModel;
    using CrewRank = EvraTo.Contracts.DtoClasses.CrewRank;

    /// <summary>
    /// Most selection properties pair with a lookup list. The Show flags and HasChildReports have
    /// only getters, so their values change only inside this class, and each change is followed by
    /// an explicit RaisePropertyChanged.
    /// </summary>
    public class ObsSummaryViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// A plain public delegate field, so assigning it replaces any earlier handler.
        /// RaiseSaveExecuted invokes it when SummaryDetail reports a save, and Cleanup sets it to
        /// null.
        /// </summary>
        public Action SaveExecuted;
        /// <summary>
        /// A parameterless callback to the owner, invoked on any SummaryDetail property change and
        /// handed to each rule item as RaiseExternalChange. It is separate from the property change
        /// notifications this class raises for its own bindings.
        /// </summary>
        public Action OnPropertyChanged;

        /// <summary>
        /// True while a busy count added for a crew list load is still outstanding. It is set when
        /// the crew lookup is created and when the observation date changes; SetDetailsOnRefresh
        /// removes that one count and clears the flag.
        /// </summary>
        private bool _isCrewLookupBusy;
        /// <summary>
        /// Report preview given at construction and may be null. Besides the ids copied in the
        /// constructor, it later supplies the closed or reopened state, the workflow detail for
        /// closure comments, and the list of completed-by users.
        /// </summary>
        private readonly HazOccPreviewResponseViewModel _parameter;
        private string _incidentId, _vesselId, _categoryId, _vesselName;
        /// <summary>
        /// While true, writes to SelectedCrew and CrewName are stored but not copied into
        /// SummaryDetail. Refresh sets it and SetDetailsOnRefresh clears it once the crew list has
        /// been matched.
        /// </summary>
        private bool _isInitialLoad;
        private DateTime? _incidentDate;
        private string _referenceNumber;
        private string _type;
        /// <summary>
        /// Status key compared with HazOccReportStatus values to decide whether closure comments
        /// show, which approval branch applies, and whether the approver comment edit commands are
        /// enabled.
        /// </summary>
        private string _reportStatusId;
        /// <summary>
        /// Required by both approver comment edit commands; when false neither can run.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Current user, loaded in the first batch of GetSummaryDetails. Its primary role is
        /// compared with the approver roles in the CanEdit checks; while it is null both edit
        /// commands stay disabled.
        /// </summary>
        private User _user;
        private string _reportTypeId;
        /// <summary>
        /// These two flags record whether each approver's comment was read from the Msq column or
        /// the Fleet Manager column, so the edit navigation passes it back in the matching field.
        /// Both start false, which selects the Fleet Manager field.
        /// </summary>
        private bool _isFirstApproverCommentInMsqColumn;
        private bool _isSecondApproverCommentInMsqColumn;

        #endregion

        #region PropertySetter/Getter

        private BaseScrollItem<hazOccLookupWrapper> _selectedParent;
        /// <summary>
        /// A user pick writes the parent's ReportID into SummaryDetail.ParentReportId, and clearing
        /// the pick writes null. GetParentReportDetails writes the backing field instead, so
        /// showing a loaded parent leaves the stored id untouched.
        /// </summary>
        public BaseScrollItem<hazOccLookupWrapper> SelectedParent
        {
            get { return _selectedParent; }
            set
            {
                if (Set(() => SelectedParent, ref _selectedParent, value))
                {
                    OnSelectedParentChanged();
                }
            }
        }

        private HazOccControlViewModel _parentLookup;
        /// <summary>
        /// Rebuilt on every load, because Refresh cleans it up and nulls it first; picks made in it
        /// come back through ParentLookup_SelectedItemChanged.
        /// </summary>
        public HazOccControlViewModel ParentLookup
        {
            get { return _parentLookup; }
            set { Set(() => ParentLookup, ref _parentLookup, value); }
        }

        private bool _isUnsafeObservation;
        /// <summary>
        /// Set once in the constructor from IncidentCommon. It gates the rank validation rule and
        /// whether severity options are loaded.
        /// </summary>
        public bool IsUnsafeObservation
        {
            get { return _isUnsafeObservation; }
            set { Set(() => IsUnsafeObservation, ref _isUnsafeObservation, value); }
        }

        private List<Lookup> _crewRanks;
        public List<Lookup> CrewRanks
        {
            get { return _crewRanks; }
            set { Set(() => CrewRanks, ref _crewRanks, value); }
        }

        private string _crewRank;
        /// <summary>
        /// Free-text rank. A changed value moves the text into SummaryDetail.Rank and clears
        /// RankId. Loading and a listed-rank pick write the backing field instead, so they do not
        /// clear the id they have just stored.
        /// </summary>
        public string CrewRank
        {
            get { return _crewRank; }
            set
            {
                if (Set(() => CrewRank, ref _crewRank, value))
                {
                    OnCrewRankChanged();
                }
            }
        }

        private Lookup _selectedCrewRank;
        /// <summary>
        /// Checked by the rank rule registered in CreateValidations. A non-null pick stores its
        /// Identifier as RankId, clears Rank, and shows the description in CrewRank; a null pick
        /// leaves the summary unchanged.
        /// </summary>
        public Lookup SelectedCrewRank
        {
            get { return _selectedCrewRank; }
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
            get { return _potentialSeverityLookup; }
            set { Set(() => PotentialSeverityLookup, ref _potentialSeverityLookup, value); }
        }

        private List<Lookup> _consequencesLookup;
        private Lookup _selectedPotentialSeverity;
        /// <summary>
        /// A non-null pick copies its Identifier to SummaryDetail.PotentialSeverityId; setting null
        /// leaves the stored id as it was.
        /// </summary>
        public Lookup SelectedPotentialSeverity
        {
            get { return _selectedPotentialSeverity; }
            set
            {
                if (Set(() => SelectedPotentialSeverity, ref _selectedPotentialSeverity, value))
                {
                    OnSelectedPotentialSeverityChanged();
                }
            }
        }

        public List<Lookup> ConsequencesLookup
        {
            get { return _consequencesLookup; }
            set { Set(() => ConsequencesLookup, ref _consequencesLookup, value); }
        }

        private List<Lookup> _operationsLookup;
        public List<Lookup> OperationsLookup
        {
            get { return _operationsLookup; }
            set { Set(() => OperationsLookup, ref _operationsLookup, value); }
        }

        private Lookup _selectedOperation;
        /// <summary>
        /// A non-null pick copies its Identifier to SummaryDetail.ShipOperationId; a null pick is
        /// ignored by the handler.
        /// </summary>
        public Lookup SelectedOperation
        {
            get { return _selectedOperation; }
            set
            {
                if (Set(() => SelectedOperation, ref _selectedOperation, value))
                {
                    OnSelectedOperationChanged();
                }
            }
        }

        private Lookup _selectedConsequence;
        /// <summary>
        /// A non-null pick copies its Identifier to SummaryDetail.PossibleConsequenceId; a null
        /// pick is ignored.
        /// </summary>
        public Lookup SelectedConsequence
        {
            get { return _selectedConsequence; }
            set
            {
                if (Set(() => SelectedConsequence, ref _selectedConsequence, value))
                {
                    OnSelectedConsequenceChanged();
                }
            }
        }

        private List<Lookup> _actsLookup;
        public List<Lookup> ActsLookup
        {
            get { return _actsLookup; }
            set { Set(() => ActsLookup, ref _actsLookup, value); }
        }

        private Lookup _selectedAct;
        /// <summary>
        /// A non-null pick copies its Identifier to SummaryDetail.ActId. The act list depends on
        /// the classification, and a user change of classification clears ActId before the list is
        /// reloaded.
        /// </summary>
        public Lookup SelectedAct
        {
            get { return _selectedAct; }
            set
            {
                if (Set(() => SelectedAct, ref _selectedAct, value))
                {
                    OnSelectedActChanged();
                }
            }
        }

        private ObservationSummaryViewModel _summaryDetail;
        public ObservationSummaryViewModel SummaryDetail
        {
            get { return _summaryDetail; }
            set { Set(() => SummaryDetail, ref _summaryDetail, value); }
        }

        private string _parentReport;
        public string ParentReport
        {
            get { return _parentReport; }
            set { Set(() => ParentReport, ref _parentReport, value); }
        }

        private bool _isReadOnlyMode;
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        private List<IncidentPreviewViewModel> _childReports;
        public List<IncidentPreviewViewModel> ChildReports
        {
            get { return _childReports; }
            set
            {
                Set(() => ChildReports, ref _childReports, value);
            }
        }

        private bool _hasChildReports;
        /// <summary>
        /// Its backing field is set only together with ChildReports, in GetChildReports.
        /// </summary>
        public bool HasChildReports
        {
            get { return _hasChildReports; }
        }

        private List<global::EvraTo.DataServices.Shared.Contracts.HazardousOccurrences.IncidentClassifications> _classificationLookup;
        public List<global::EvraTo.DataServices.Shared.Contracts.HazardousOccurrences.IncidentClassifications> ClassificationLookup
        {
            get { return _classificationLookup; }
            set { Set(() => ClassificationLookup, ref _classificationLookup, value); }
        }

        private global::EvraTo.DataServices.Shared.Contracts.HazardousOccurrences.IncidentClassifications _selectedClassification;
        /// <summary>
        /// A user pick updates ClassificationDescription, copies the id and description text into
        /// SummaryDetail, clears ActId, and reloads the act list. GetClassificationLookup writes
        /// the backing field instead, so a stored act survives loading.
        /// </summary>
        public global::EvraTo.DataServices.Shared.Contracts.HazardousOccurrences.IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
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
            get { return _classificationDescription; }
            set { Set(() => ClassificationDescription, ref _classificationDescription, value); }
        }

        private OnboardCrewScrollCollectionViewModel _crewLookup;
        /// <summary>
        /// Created once and kept across Refresh calls, because Refresh does not clean it. The same
        /// vessel therefore keeps the crew list already loaded, and only Cleanup unhooks and
        /// releases it.
        /// </summary>
        public OnboardCrewScrollCollectionViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        private OnboardCrewSearchResponseViewModel _selectedCrew;
        /// <summary>
        /// A change during the initial load is kept on this property but does not reach
        /// SummaryDetail; afterwards OnSelectedCrewChanged copies the crew ids and full name.
        /// </summary>
        public OnboardCrewSearchResponseViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                if (Set(() => SelectedCrew, ref _selectedCrew, value))
                {
                    if (!_isInitialLoad)
                    {
                        OnSelectedCrewChanged();
                    }
                }
            }
        }

        private string _crewName;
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
                    if (!_isInitialLoad)
                    {
                        OnCrewNameChanged();
                    }
                }
            }
        }

        private string _actsLabel;
        /// <summary>
        /// Set only by SetActLabel, from the selected classification's description.
        /// </summary>
        public string ActsLabel
        {
            get
            {
                return _actsLabel;
            }
            set
            {
                Set(() => ActsLabel, ref _actsLabel, value);
            }
        }

        private IncidentCommon _incidentCommon;
        /// <summary>
        /// Read-only and given at construction; its IsUnsafeObs value decides IsUnsafeObservation
        /// once, before the first load.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
        }

        private SpecialisedObservableCollection<IncManVRulesResponseViewModel> _vRulesEditList;
        /// <summary>
        /// Null until GetVRulesEditList has run. After that it is a collection, empty when the
        /// incident id is blank, the call is cancelled, or nothing is returned.
        /// </summary>
        public SpecialisedObservableCollection<IncManVRulesResponseViewModel> VRulesEditList
        {
            get { return _vRulesEditList; }
            set
            {
                Set(() => VRulesEditList, ref _vRulesEditList, value);
            }
        }

        private string _vRuleHeader;
        /// <summary>
        /// Taken from the global settings once in the constructor and not updated on Refresh.
        /// </summary>
        public string VRuleHeader
        {
            get { return _vRuleHeader; }
            set
            {
                Set(() => VRuleHeader, ref _vRuleHeader, value);
            }
        }

        private bool _showPotentialConsequences;
        /// <summary>
        /// This flag and the two that follow are recomputed by SetDropdownVisibility from
        /// SummaryDetail.ClassificationId and the global settings, at the end of each load and on
        /// each classification pick.
        /// </summary>
        public bool ShowPotentialConsequences
        {
            get { return _showPotentialConsequences; }
        }

        private bool _showShipOperation;
        public bool ShowShipOperation
        {
            get { return _showShipOperation; }
        }

        private bool _showActDropdown;
        public bool ShowActDropdown
        {
            get { return _showActDropdown; }
        }

        private SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> _closureQuestions;
        public SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel> ClosureQuestions
        {
            get { return _closureQuestions; }
            set { Set(() => ClosureQuestions, ref _closureQuestions, value); }
        }

        private bool _showClosureQuestions;
        /// <summary>
        /// True only when the closure question setting is on, the preview marks the report closed
        /// or reopened, and at least one question was loaded.
        /// </summary>
        public bool ShowClosureQuestions
        {
            get { return _showClosureQuestions; }
        }

        private bool _isSingleApprovalClosureCommentIncomplete;
        /// <summary>
        /// Assigned only when the summary's closure comment is visible, as true while MsqComments
        /// is blank; when not visible it keeps its previous value.
        /// </summary>
        public bool IsSingleApprovalClosureCommentIncomplete
        {
            get { return _isSingleApprovalClosureCommentIncomplete; }
            set { Set(() => IsSingleApprovalClosureCommentIncomplete, ref _isSingleApprovalClosureCommentIncomplete, value); }
        }

        private HazoccReportCompletedByUserDetailViewModel _singleApprovalClosureDetail;
        /// <summary>
        /// This and the two approval details below are built from the preview's completed-by list
        /// in SetHazoccReportCompletedByUserDetail; which of them is set depends on the status and
        /// the number of entries.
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

        private bool _showClosureComments;
        /// <summary>
        /// Recomputed from the status near the end of each load and raised right after.
        /// </summary>
        public bool ShowClosureComments
        {
            get { return _showClosureComments; }
        }

        private bool _showAwaitingClosureComments;
        /// <summary>
        /// Assigned only when closure comments show and one of the two approval modes is set;
        /// otherwise it keeps its previous value.
        /// </summary>
        public bool ShowAwaitingClosureComments
        {
            get { return _showAwaitingClosureComments; }
        }
        #endregion

        #region Commands

        private RelayCommand<string> _navigateViewDescriptionCommentCommand;
        /// <summary>
        /// Created lazily on first read. It has no CanExecute check, so it is always enabled; the
        /// string parameter names which text to show in the popup.
        /// </summary>
        public RelayCommand<string> NavigateViewDescriptionCommentCommand
        {
            get
            {
                return _navigateViewDescriptionCommentCommand ?? (_navigateViewDescriptionCommentCommand = new RelayCommand<string>(NavigateViewDescriptionAndComment));
            }
        }

        private RelayCommand _navigateEditFirstApproverCommentCommand;
        /// <summary>
        /// Created lazily with CanEditFirstApproverComments as its CanExecute. The values it reads
        /// are set during loading, so RaiseCommandChange re-queries it at the end of each load.
        /// </summary>
        public RelayCommand NavigateEditFirstApproverCommentCommand
        {
            get
            {
                return _navigateEditFirstApproverCommentCommand ?? (_navigateEditFirstApproverCommentCommand = new RelayCommand(NavigateEditFirstApproverComments, CanEditFirstApproverComments));
            }
        }

        private RelayCommand _navigateEditSecondApproverCommentCommand;
        /// <summary>
        /// Same pattern as the first approver command, checked by CanEditSecondApproverComments.
        /// </summary>
        public RelayCommand NavigateEditSecondApproverCommentCommand
        {
            get
            {
                return _navigateEditSecondApproverCommentCommand ?? (_navigateEditSecondApproverCommentCommand = new RelayCommand(NavigateEditSecondApproverComments, CanEditSecondApproverComments));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The ids are copied from the parameter before Refresh because the loaders read them. With
        /// a null parameter they stay null, and the loaders that check an id skip their service
        /// calls.
        /// </summary>
        public ObsSummaryViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, string vesselName, bool isReadOnly, IncidentCommon incidentCommon, bool isVesselInManagement)
            : base(navigationContext)
        {
            // Date changes arrive through the messenger under this token; Cleanup unregisters them
            // so the instance can be released.
            Messenger.Default.Register<DateTime?>(this, "ObservationDateTimeChanged", ChangeObservationDate);
            _vesselName = vesselName;
            _parameter = parameter;
            _incidentCommon = incidentCommon;
            VRuleHeader = VMService.ModuleService.GlobalSettings.VRuleHeader;
            _isVesselInManagement = isVesselInManagement;
            if (_parameter != null)
            {
                _incidentId = _parameter.Identifier;
                _categoryId = _parameter.CategoryId;
                _vesselId = _parameter.VesselId;
                _incidentDate = _parameter.IncidentDate;
                _referenceNumber = _parameter.ShipReferenceNumber;
                _type = _parameter.Type;
                _reportStatusId = _parameter.StatusId;
                _reportTypeId = _parameter.TypeId;
            }
            // Overwritten to true by Refresh below while loading runs.
            IsReadOnlyMode = isReadOnly;
            // Must run before Refresh, because GetPotentialSeverityLookup loads severities only
            // when IsUnsafeObservation is already true.
            SetIsUnsafeObservation();
            // Registered once here rather than in Refresh, so repeated reloads do not add the rank
            // rule again.
            CreateValidations();
            Refresh();
        }

        /// <summary>
        /// Design-time constructor: nothing is loaded and every id, lookup and summary stays null.
        /// </summary>
        public ObsSummaryViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Both validations always run; the summary's own rules are combined with this view's
        /// rules.
        /// </summary>
        public override bool Validate()
        {
            // Starts true, so a missing summary does not by itself fail validation.
            var detailValidation = true;
            if (_summaryDetail != null)
            {
                detailValidation = _summaryDetail.Validate();
            }

            return base.Validate() && detailValidation;
        }

        private void CreateValidations()
        {
            // The rule is attached to SelectedCrewRank but also reads CrewRank, so a typed rank
            // with no listed pick passes. For example, an unsafe observation with rank text
            // "Bosun" and no selection returns an empty message.
            AddPropertyValidation(() => SelectedCrewRank, () =>
            {
                var returnMessage = string.Empty;

                // Rank is required only for unsafe observations, and either a chosen rank or typed
                // text satisfies it.
                if (IsUnsafeObservation && SelectedCrewRank == null && string.IsNullOrWhiteSpace(CrewRank))
                {
                    returnMessage = "Rank cannot be blank.";
                }

                return returnMessage;
            });
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Called after the first batch of GetSummaryDetails, once _vesselId and _incidentId are
        /// fixed for this load; the null check keeps an existing lookup between two calls within
        /// the same load.
        /// </summary>
        private void InitialiseParentLookup()
        {
            if (ParentLookup == null)
            {
                // Parent candidates are limited to the last 12 months, counted from now rather
                // than from the incident date.
                ParentLookup = new HazOccControlViewModel(NavigationContext, _vesselId, DateTime.Now.AddMonths(-12), _incidentId, ParentLookup_SelectedItemChanged);
            }
        }

        /// <summary>
        /// Routes the pick through the SelectedParent setter, so OnSelectedParentChanged writes the
        /// parent id into the summary.
        /// </summary>
        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            SelectedParent = selectedItem;
        }

        /// <summary>
        /// Typing a name replaces any chosen crew id; the two are kept exclusive in SummaryDetail.
        /// </summary>
        private void OnCrewNameChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ObservationRaisedByName = _crewName;
                _summaryDetail.ObservationRaisedBy = null;
            }
        }

        /// <summary>
        /// Public reload, called by the constructor and, through RefereshSummaryTab, after a
        /// comment edit returns. It releases the old summary, parent lookup and parent selection,
        /// then starts a fresh load.
        /// </summary>
        public void Refresh()
        {
            // Suppresses the crew setters while the crew list repopulates; SetDetailsOnRefresh
            // clears it when the crew refresh completes.
            _isInitialLoad = true;

            // Until GetObservationSummaryDetail assigns a new summary, _summaryDetail is null, so
            // the selection handlers do nothing if a pick arrives in between.
            CleanupSummaryDetails();
            CleanupParentLookup();
            CleanupSelectedParent();

            // Forces read-only for the duration of the reload, overriding the value passed to the
            // constructor.
            IsReadOnlyMode = true;

            // Fire-and-forget: Refresh returns before the load completes, and any exception other
            // than cancellation is left on the unobserved task.
            var t1 = GetSummaryDetails();
        }

        /// <summary>
        /// Runs the whole load in a fixed order; each later step reads state that an earlier step
        /// sets, mainly SummaryDetail, so the awaits must stay in sequence.
        /// </summary>
        private async Task GetSummaryDetails()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Must come before the next lines, which read and write properties of CrewLookup.
            InitialiseCrewLookup();

            // Only a change of vessel forces a crew reload; the same vessel keeps the list already
            // loaded.
            CrewLookup.RequiredRefresh = !string.Equals(CrewLookup.VesselId, _vesselId);
            // Written after the comparison above, so the comparison sees the previous load's
            // vessel. For example, reloading vessel V1 after V1 gives no refresh, and
            // GetObservationSummaryDetail then calls SetDetailsOnRefresh directly.
            CrewLookup.VesselId = _vesselId;
            // Crew are looked up by calendar day, so the time part of the incident date is
            // dropped; a null date stays null.
            CrewLookup.TransactionDate = _incidentDate.HasValue ? _incidentDate.Value.Date : _incidentDate;

            // The three loads run concurrently and SetHazoccReportCompletedByUserDetail below
            // needs SummaryDetail, so that call must come after this await completes.
            await Task.WhenAll(new[] { GetObservationSummaryDetail(cancelToken), GetChildReports(cancelToken), GetCurrentUserAsync() });
            SetHazoccReportCompletedByUserDetail();
            // Recreated here on each load, since Refresh nulled it.
            InitialiseParentLookup();

            // A fresh token is taken for the lookup phase, so a Refresh started mid-way cancels
            // only the calls that are still pending.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Each lookup below matches its list against SummaryDetail ids, so this batch must run
            // after GetObservationSummaryDetail has replaced SummaryDetail.
            await Task.WhenAll(new[] { GetParentReportDetails(token), GetCrewRanks(token),
                GetClassificationLookup(token),GetPotentialSeverityLookup(token),GetConsequencesLookup(token),
                GetOperationsLookup(token)
            });

            // GetActsLookup picks its stat code from SummaryDetail.ClassificationId, so it must
            // run after the summary has loaded.
            await GetActsLookup(GetCurrentCancellationToken());
            // Uses the lookup phase token, and runs after the act list.
            await GetVRulesEditList(token);
            // The closure state is read from the preview parameter's IncidentCommon, not from the
            // IncidentCommon passed separately to the constructor.
            if (VMService.ModuleService.GlobalSettings.VesselHazoccShowClosureQuestion && _parameter != null && _parameter.IncidentCommon != null && (_parameter.IncidentCommon.IsClosed || _parameter.IncidentCommon.IsReopened))
            {
                var reportTypeId = _parameter != null ? _parameter.TypeId : null;
                // GetClosureQuestionAnswers creates its own token, so the load's cancellation does
                // not reach this call.
                await GetClosureQuestionAnswers(reportTypeId);
                _showClosureQuestions = ClosureQuestions != null && ClosureQuestions.Any();
            }
            else
                _showClosureQuestions = false;
            RaisePropertyChanged(() => ShowClosureQuestions);

            // Closure comments show for every status except Open, including Closed and Reopened.
            _showClosureComments = _reportStatusId != EnumsHelper.GetKeyValue(HazOccReportStatus.Open);
            RaisePropertyChanged(() => ShowClosureComments);

            if (SummaryDetail != null && _showClosureComments)
            {
                // The approval mode flags were set by SetHazoccReportCompletedByUserDetail for a
                // Closed report, or come from the summary as loaded for other statuses.
                if (SummaryDetail.IsSingleApprovalClosureComment)
                {
                    // With a single approver, the report is still awaiting closure comments while
                    // MsqComments is blank.
                    _showAwaitingClosureComments = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
                }
                else if (SummaryDetail.IsTwoApprovalClosureComment)
                {
                    // With two approvers, the report awaits comments only while neither comment
                    // date is set; one dated comment is enough to clear the flag.
                    _showAwaitingClosureComments = !SummaryDetail.MsqCommentDate.HasValue && !SummaryDetail.FleetManagerCommentDate.HasValue;
                }
                RaisePropertyChanged(() => ShowAwaitingClosureComments);
            }
            // Both run after the lookups: the label reads the classification selected by
            // GetClassificationLookup, and visibility reads SummaryDetail.ClassificationId.
            SetActLabel();
            SetDropdownVisibility();

            if (SummaryDetail != null)
            {
                // The dirty baseline is marked after every programmatic assignment above, so
                // loading values does not count as a user edit.
                SummaryDetail.SetStartMarkDirty();
            }

            // CanExecute depends on _user, the approval details and the status, all set during
            // this load, so the edit buttons are re-queried here.
            RaiseCommandChange();
        }

        /// <summary>
        /// Each condition pairs a classification with its own setting, because &amp;&amp; binds
        /// tighter than ||. For example, UnsafeAct with only the SafeAct setting on gives false.
        /// SafeCondition is not among the three, so none of these sections show for it.
        /// </summary>
        private void SetDropdownVisibility()
        {
            var hazOccClassId = _summaryDetail?.ClassificationId;
            // Each flag needs both a matching classification and its global setting; a null
            // classification hides all three.
            if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.SafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccSafeActShowPotentialConsequence ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeActShowPotentialConsequence ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeCondition) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeConditionShowPotentialConsequence)
            {
                _showPotentialConsequences = true;
            }
            else
            {
                _showPotentialConsequences = false;
            }
            RaisePropertyChanged(() => ShowPotentialConsequences);

            // Same pattern as above, using the ship operation settings for each classification.
            if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.SafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccSafeActShowShipOperation ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeActShowShipOperation ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeCondition) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeConditionShowShipOperation)
            {
                _showShipOperation = true;
            }
            else
            {
                _showShipOperation = false;
            }
            RaisePropertyChanged(() => ShowShipOperation);

            // Same pattern again; the act dropdown setting has a different name for each
            // classification.
            if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.SafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccSafeActShowPositiveObservation ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeAct) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeActShowUnsafeActDropdown ||
                hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeCondition) && VMService.ModuleService.GlobalSettings.VesselHazoccUnsafeConditionShowUnsafeConditionDropdown)
            {
                _showActDropdown = true;
            }
            else
            {
                _showActDropdown = false;
            }
            RaisePropertyChanged(() => ShowActDropdown);
        }

        /// <summary>
        /// The busy count and flag are set only when the lookup is first created, and the first
        /// SetDetailsOnRefresh releases them. The completion handler is attached once here and
        /// removed in Cleanup.
        /// </summary>
        private void InitialiseCrewLookup()
        {
            if (CrewLookup == null)
            {
                AddIsBusy();
                _isCrewLookupBusy = true;
                CrewLookup = new OnboardCrewScrollCollectionViewModel(NavigationContext, true);
                CrewLookup.OnRefreshComplete += SetDetailsOnRefresh;
            }
        }

        /// <summary>
        /// Runs when the crew list finishes refreshing. Matching tries the crew id first, then the
        /// temporary crew id, then falls back to the free-text name.
        /// </summary>
        private void SetDetailsOnRefresh()
        {
            // With a blank incident id nothing is stored to match, so matching is skipped, but the
            // refresh flag, busy count and initial-load flag below are still reset.
            if (!string.IsNullOrWhiteSpace(_incidentId))
            {
                if (CrewLookup != null && CrewLookup.Any() && SummaryDetail != null)
                {
                    if (!string.IsNullOrWhiteSpace(SummaryDetail.ObservationRaisedBy) && CrewLookup.Any(x => x.CrewId == SummaryDetail.ObservationRaisedBy))
                    {
                        // Assigned while _isInitialLoad is still true, so the setter stores the
                        // match without copying ids back into SummaryDetail or clearing the stored
                        // name.
                        SelectedCrew = CrewLookup.FirstOrDefault(x => x.CrewId == SummaryDetail.ObservationRaisedBy);
                    }
                    else if (!string.IsNullOrWhiteSpace(SummaryDetail.ObservationRaisedByCrewIdTp) && CrewLookup.Any(x => x.CrewTempId == SummaryDetail.ObservationRaisedByCrewIdTp))
                    {
                        SelectedCrew = CrewLookup.FirstOrDefault(x => x.CrewTempId == SummaryDetail.ObservationRaisedByCrewIdTp);
                    }
                    else if (!string.IsNullOrWhiteSpace(SummaryDetail.ObservationRaisedByName))
                    {
                        // The free-text name is shown only when neither crew id matches a listed
                        // crew member; with _isInitialLoad still true, ObservationRaisedBy is not
                        // cleared.
                        CrewName = SummaryDetail.ObservationRaisedByName;
                    }
                }
            }

            if (CrewLookup != null)
            {
                // Reset after each completion, whichever path led here.
                CrewLookup.RequiredRefresh = false;
            }
            // The busy count is removed only when one was added, so a crew refresh started
            // elsewhere does not unbalance it.
            if (_isCrewLookupBusy)
            {
                RemoveIsBusy();
                _isCrewLookupBusy = false;
            }
            // Only from here on do SelectedCrew and CrewName writes reach SummaryDetail.
            _isInitialLoad = false;
        }

        /// <summary>
        /// Called both from the load and, with an uncancellable token, from a classification pick.
        /// The busy count is added before the try, so the finally balances it even when no branch
        /// matches.
        /// </summary>
        private async Task GetActsLookup(CancellationToken token)
        {
            AddIsBusy();
            var hazOccClassId = _summaryDetail?.ClassificationId;
            try
            {
                // SafeCondition and UnsafeCondition share the unsafe-condition list; any other
                // classification leaves ActsLookup as it was.
                if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeAct))
                {
                    ActsLookup = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.ReportUnsafeActs), token);
                }
                else if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.SafeAct))
                {
                    ActsLookup = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.ObservationSafeActsConditions), token);
                }
                else if (hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.UnsafeCondition) ||
                         hazOccClassId == EnumsHelper.GetKeyValue(HazOccClassCodes.SafeCondition))
                {
                    ActsLookup = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.ReportUnsafeConditions), token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Selection is written to the field and raised directly so OnSelectedActChanged does
            // not write the same id back to SummaryDetail.
            if (_actsLookup != null && _summaryDetail != null && _actsLookup.Any(act => act.Identifier == _summaryDetail.ActId))
            {
                _selectedAct = _actsLookup.FirstOrDefault(act => act.Identifier == _summaryDetail.ActId);
                RaisePropertyChanged(() => SelectedAct);
            }
        }

        /// <summary>
        /// Replaces SummaryDetail on every load, attaches its handlers, then starts crew matching,
        /// which reads the new summary's raised-by fields.
        /// </summary>
        private async Task GetObservationSummaryDetail(CancellationToken cancelToken)
        {
            ObservationSummary result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    // Skipped when the incident id is blank, which leaves result null.
                    result = await VMService.DataService.VesselHazoccService.GetObservationSummary(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // If the incident id is empty or the call is cancelled, an empty summary is used,
                // so SummaryDetail is never null after this method.
                SummaryDetail = new ObservationSummaryViewModel(result, NavigationContext, false);
            }
            else
            {
                SummaryDetail = new ObservationSummaryViewModel(NavigationContext);
            }
            // Closure comment visibility comes from the workflow passed in; a null parameter
            // passes null.
            SummaryDetail.SetClosureComments(_parameter?.ApplicableWorkflowDetail);
            if (SummaryDetail.IsClosureCommentVisible)
            {
                // With a visible closure comment, a blank MsqComments marks the single-approval
                // comment as still incomplete; otherwise the flag keeps its earlier value.
                IsSingleApprovalClosureCommentIncomplete = string.IsNullOrWhiteSpace(SummaryDetail.MsqComments);
            }
            // These handlers are detached in CleanupSummaryDetails, which both Refresh and Cleanup
            // call before the summary is released.
            SummaryDetail.PropertyChanged += SummaryDetail_PropertyChanged;
            SummaryDetail.SaveExecuted += SummaryDetail_SaveExecuted;

            // The crew refresh is started only after SummaryDetail exists, because
            // SetDetailsOnRefresh reads its raised-by fields.
            if (CrewLookup != null && CrewLookup.RequiredRefresh)
            {
                CrewLookup.Refresh();
            }
            else
            {
                SetDetailsOnRefresh();
            }
        }

        /// <summary>
        /// Shows the stored parent report, if any. The lookup for choosing a new parent is
        /// separate, in ParentLookup.
        /// </summary>
        private async Task GetParentReportDetails(CancellationToken token)
        {
            AddIsBusy();
            IncidentPreview inc = null;
            try
            {
                // No call is made when the summary has no parent id; SelectedParent then keeps
                // whatever it held, which after Refresh is null.
                if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.ParentReportId))
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_summaryDetail.ParentReportId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (inc != null)
            {
                // Only the reference number and type are copied, enough to display the parent;
                // ReportID is not set on this wrapper.
                _selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview() { ShipReferenceNumber = inc.ShipReferenceNumber, Type = inc.Type }));
                RaisePropertyChanged(() => SelectedParent);
            }
        }

        /// <summary>
        /// Ranks are fetched only for a non-blank vessel id; then the stored RankId or Rank text is
        /// shown without changing the summary.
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
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A rank matching by id is preferred; otherwise the free-text Rank is shown. Backing
            // fields are set directly so loading does not clear RankId or Rank.
            if (CrewRanks != null && _summaryDetail != null && CrewRanks.Any(rank => rank.Identifier == _summaryDetail.RankId))
            {
                // For example, RankId "R2" found in the list selects that rank and shows its
                // description; RankId and Rank on the summary stay as loaded.
                _selectedCrewRank = CrewRanks.FirstOrDefault(rank => rank.Identifier == _summaryDetail.RankId);
                if (_selectedCrewRank != null)
                {
                    _crewRank = _selectedCrewRank.Description;
                    RaisePropertyChanged(() => CrewRank);
                }
            }
            else if (_summaryDetail != null && !string.IsNullOrWhiteSpace(_summaryDetail.Rank))
            {
                _crewRank = _summaryDetail.Rank;
                RaisePropertyChanged(() => CrewRank);
            }
            // Raised even when nothing matched, so the view re-reads the current value.
            RaisePropertyChanged(() => SelectedCrewRank);
        }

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
            catch (OperationCanceledException) { }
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
        /// The operation list is fetched regardless of classification; whether it shows is decided
        /// separately by ShowShipOperation.
        /// </summary>
        private async Task GetOperationsLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                OperationsLookup = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.ObservationShipOperation), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The stored id is selected through the backing field, so OnSelectedOperationChanged
            // does not run during loading.
            if (_operationsLookup != null && _summaryDetail != null && _operationsLookup.Any(operation => operation.Identifier == _summaryDetail.ShipOperationId))
            {
                _selectedOperation = _operationsLookup.FirstOrDefault(operation => operation.Identifier == _summaryDetail.ShipOperationId);
                RaisePropertyChanged(() => SelectedOperation);
            }
        }

        /// <summary>
        /// Fetched regardless of classification; visibility comes from ShowPotentialConsequences.
        /// </summary>
        private async Task GetConsequencesLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ConsequencesLookup = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.ObservationPotentialConsequence), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Same backing-field selection as the other lookups, matched against
            // PossibleConsequenceId.
            if (_consequencesLookup != null && _summaryDetail != null && _consequencesLookup.Any(consequence => consequence.Identifier == _summaryDetail.PossibleConsequenceId))
            {
                _selectedConsequence = _consequencesLookup.FirstOrDefault(consequence => consequence.Identifier == _summaryDetail.PossibleConsequenceId);
                RaisePropertyChanged(() => SelectedConsequence);
            }
        }

        private async Task GetPotentialSeverityLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Severity options load only for unsafe observations; otherwise the list stays
                // null and no severity is selected.
                if (_isUnsafeObservation)
                {
                    PotentialSeverityLookup = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(true, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (PotentialSeverityLookup != null && _summaryDetail != null && PotentialSeverityLookup.Any(severity => severity.Identifier == _summaryDetail.PotentialSeverityId))
            {
                _selectedPotentialSeverity = PotentialSeverityLookup.FirstOrDefault(severity => severity.Identifier == _summaryDetail.PotentialSeverityId);
                RaisePropertyChanged(() => SelectedPotentialSeverity);
            }
        }

        /// <summary>
        /// The classification list is fetched per report category, sent as ReportTypeId, and
        /// skipped when the category id is blank.
        /// </summary>
        private async Task GetClassificationLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_categoryId))
                {
                    var request = new HazoccClassificationsRequest()
                    { ReportTypeId = _categoryId };
                    ClassificationLookup = await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (ClassificationLookup != null && _summaryDetail != null && ClassificationLookup.Any(x => x.Identifier == _summaryDetail.ClassificationId))
            {
                // Written to the field so OnSelectedClassificationChanged does not run; that
                // handler would clear ActId and start another acts lookup during loading.
                _selectedClassification = ClassificationLookup.FirstOrDefault(x => x.Identifier == _summaryDetail.ClassificationId);
                RaisePropertyChanged(() => SelectedClassification);
                if (SelectedClassification != null)
                {
                    ClassificationDescription = SelectedClassification.LongDescription;
                }
            }
        }

        /// <summary>
        /// Clearing the pick, or a pick without an entity, writes null into ParentReportId.
        /// </summary>
        private void OnSelectedParentChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.ParentReportId = _selectedParent != null && _selectedParent.Entity != null ? _selectedParent.Entity.ReportID : null;
            }
        }

        /// <summary>
        /// A null pick is ignored, so clearing the selection keeps the stored severity id.
        /// </summary>
        private void OnSelectedPotentialSeverityChanged()
        {
            if (_summaryDetail != null && _selectedPotentialSeverity != null)
            {
                _summaryDetail.PotentialSeverityId = _selectedPotentialSeverity.Identifier;
            }
        }

        /// <summary>
        /// Choosing a listed crew member clears the free-text name; CrewName is updated through its
        /// field so OnCrewNameChanged does not clear the id again.
        /// </summary>
        private void OnSelectedCrewChanged()
        {
            if (_summaryDetail != null && _selectedCrew != null)
            {
                _summaryDetail.ObservationRaisedBy = _selectedCrew.CrewId;
                _summaryDetail.ObservationRaisedByCrewIdTp = _selectedCrew.CrewTempId;
                _summaryDetail.ObservationRaisedByName = null;
                _crewName = _selectedCrew.FullName;
                RaisePropertyChanged(() => CrewName);
            }
        }

        private void OnSelectedConsequenceChanged()
        {
            if (_summaryDetail != null && _selectedConsequence != null)
            {
                _summaryDetail.PossibleConsequenceId = _selectedConsequence.Identifier;
            }
        }

        /// <summary>
        /// For example, picking a rank whose Identifier is "R2" stores RankId "R2", sets Rank to
        /// null, and shows the rank's description through the backing field, so OnCrewRankChanged
        /// does not undo the id.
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

        private void OnSelectedOperationChanged()
        {
            if (_summaryDetail != null && _selectedOperation != null)
            {
                _summaryDetail.ShipOperationId = _selectedOperation.Identifier;
            }
        }

        /// <summary>
        /// A typed rank clears RankId, and choosing a listed rank clears Rank, so only one of the
        /// two is ever stored.
        /// </summary>
        private void OnCrewRankChanged()
        {
            if (_summaryDetail != null)
            {
                _summaryDetail.RankId = null;
                _summaryDetail.Rank = _crewRank;
            }
        }

        private void OnSelectedActChanged()
        {
            if (_summaryDetail != null && _selectedAct != null)
            {
                _summaryDetail.ActId = _selectedAct.Identifier;
            }
        }

        /// <summary>
        /// Runs only on user picks, since loading sets the field directly. Setting null leaves the
        /// summary's classification and act in place, but the label falls back to "Condition" and
        /// acts reload for the stored classification.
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
                    // A new classification clears the act, because acts come from a different
                    // stat-code list for each classification.
                    _summaryDetail.ActId = null;
                }
            }
            SetActLabel();
            SetDropdownVisibility();
            // Uses a default token that can never be cancelled, so changing the classification
            // quickly can let an earlier acts lookup finish after a later one.
            var t = GetActsLookup(new CancellationToken());
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Passes the summary's save notification up to the owner of this view.
        /// </summary>
        private void SummaryDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            RaiseSaveExecuted();
        }

        /// <summary>
        /// Any change to the summary is passed up through OnPropertyChanged; rule items use the
        /// same callback.
        /// </summary>
        private void SummaryDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged?.Invoke();
        }

        #endregion

        #region Save

        /// <summary>
        /// Validate runs the rank rule and the summary's rules; when either fails nothing is sent
        /// and no busy count is added. The busy count covers both saves, and SaveExecuted comes
        /// later from the summary's own event.
        /// </summary>
        public async Task Save()
        {
            if (Validate())
            {
                AddIsBusy();
                try
                {
                    // Rule edits are saved before the summary; a cancellation in either step ends
                    // Save quietly, with nothing to show the save did not finish.
                    await SaveEditedVRulesAsync();
                    await _summaryDetail.Save();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Null-checked because Cleanup sets SaveExecuted to null and the owner may never assign
        /// it.
        /// </summary>
        private void RaiseSaveExecuted()
        {
            if (SaveExecuted != null)
            {
                SaveExecuted();
            }
        }
        #endregion

        /// <summary>
        /// Examples: a classification described "Safe Act" shows "Positive Observation"; "Unsafe
        /// Act" shows "Unsafe Act" unchanged; a blank description on a selected classification
        /// shows that blank text; no selection shows "Condition".
        /// </summary>
        private void SetActLabel()
        {
            // The label is chosen by comparing the exact description text "Safe Act",
            // case-sensitive; any other classification shows its own description, and having none
            // shows "Condition".
            if (_selectedClassification != null && !string.IsNullOrWhiteSpace(_selectedClassification.Description) && _selectedClassification.Description.Equals("Safe Act"))
            {
                ActsLabel = "Positive Observation";
            }
            else if (_selectedClassification != null)
            {
                ActsLabel = _selectedClassification.Description;
            }
            else
            {
                ActsLabel = "Condition";
            }
        }

        /// <summary>
        /// Reads the IncidentCommon passed to the constructor; a null value counts as not unsafe.
        /// </summary>
        private void SetIsUnsafeObservation()
        {
            IsUnsafeObservation = IncidentCommon != null && IncidentCommon.IsUnsafeObs;
        }

        /// <summary>
        /// Handler for the messenger date token. If no crew lookup exists yet the date is dropped,
        /// and the next load sets TransactionDate from the incident date again.
        /// </summary>
        private void ChangeObservationDate(DateTime? observationDate)
        {
            if (CrewLookup != null)
            {
                // Old crew are cleared first so the wrong day's crew cannot be picked while the
                // reload runs.
                if (CrewLookup.Any())
                {
                    CrewLookup.Clear();
                }
                // The busy count added here is released in SetDetailsOnRefresh once the reload
                // completes.
                _isCrewLookupBusy = true;
                // _isInitialLoad is not set here, so a match found when this reload completes goes
                // through the crew setters and into SummaryDetail.
                CrewLookup.TransactionDate = observationDate;
                AddIsBusy();
                // The completion event attached in InitialiseCrewLookup runs SetDetailsOnRefresh,
                // which releases the busy count added just above.
                CrewLookup.Refresh();
            }
        }

        /// <summary>
        /// Any other key, a missing summary, or blank text opens nothing.
        /// </summary>
        private void NavigateViewDescriptionAndComment(string parameter)
        {
            if (!string.IsNullOrWhiteSpace(parameter) && SummaryDetail != null)
            {
                var parameterValue = string.Empty;
                var popupTitle = string.Empty;
                // Only the four known keys open a popup, and only when their text is non-blank;
                // the last three all use the same title.
                if (parameter == "Description" && !string.IsNullOrWhiteSpace(SummaryDetail.Description))
                {
                    popupTitle = "Description";
                    parameterValue = SummaryDetail.Description;
                }
                else if (parameter == "Closure Comment" && !string.IsNullOrWhiteSpace(SummaryDetail.ClosureComments))
                {
                    popupTitle = "Closure Comment";
                    parameterValue = SummaryDetail.ClosureComments;
                }
                else if (parameter == "FirstApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment))
                {
                    popupTitle = "Closure Comment";
                    parameterValue = SummaryDetail.FirstApprovalClosureComment;
                }
                else if (parameter == "SecondApprovalClosureComment" && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment))
                {
                    popupTitle = "Closure Comment";
                    parameterValue = SummaryDetail.SecondApprovalClosureComment;
                }

                if (!string.IsNullOrWhiteSpace(popupTitle) && !string.IsNullOrWhiteSpace(parameterValue))
                {
                    // The popup also receives the vessel id, reference number and type copied from
                    // the constructor parameter.
                    VMService.ModuleNavigationService.HazOcs.NavigateViewDescriptionAndCommentView(NavigationContext, new HazOcsParameter()
                    {
                        PopupTitle = popupTitle,
                        Value = parameterValue,
                        VesselId = _vesselId,
                        ReferenceNumber = _referenceNumber,
                        Type = _type
                    });
                }
            }
        }

        /// <summary>
        /// Rule items are fetched by incident id and wrapped as view models; the list replaces any
        /// earlier one without cleaning it up.
        /// </summary>
        private async Task GetVRulesEditList(CancellationToken token)
        {
            var result = new List<IncManVRulesResponse>();
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.SSMarineAPI.GetVRulesEditList(_incidentId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                VRulesEditList = new SpecialisedObservableCollection<IncManVRulesResponseViewModel>(result.Select(x => new IncManVRulesResponseViewModel(x, NavigationContext)));
                // Rule edits notify the owner through OnPropertyChanged; the delegate is copied as
                // it is now, so a later reassignment is not seen.
                VRulesEditList.ForEach(x => x.RaiseExternalChange = OnPropertyChanged);
            }
            else
            {
                VRulesEditList = new SpecialisedObservableCollection<IncManVRulesResponseViewModel>();
            }
        }

        /// <summary>
        /// Replaces the current cancellation token before saving, in the same way the load phases
        /// do.
        /// </summary>
        private async Task SaveEditedVRulesAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Only rules marked dirty are sent. An empty list is still sent, because the guard
            // below checks only for null.
            var request = new SaveEditedVRulesRequest { IncidentId = _incidentId, RuleList = VRulesEditList.Where(x => x.IsDirty).Select(x => x.Entity).ToList() };

            try
            {
                // VRulesEditList is null until GetVRulesEditList has run, so Save before loading
                // completes throws on the Where above.
                if (request != null && !string.IsNullOrWhiteSpace(request.IncidentId) && request.RuleList != null)
                {
                    var response = await VMService.DataService.SSMarineAPI.SaveEditedVRules(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requests only the closure question attribute for this incident and the report type
        /// passed in, with its own uncancellable token.
        /// </summary>
        private async Task GetClosureQuestionAnswers(string reportTypeId)
        {
            AddIsBusy();
            var token = new CancellationToken();
            var request = new HazoccAttributeDetailRequest()
            {
                ImrId = _incidentId,
                ReportTypeId = reportTypeId,
                HazoccLookupAttribute = new List<string>() { EnumsHelper.GetKeyValue(HazOccStatCodes.ClosureQuestions) }
            };
            List<global::EvraTo.Contracts.Custom.HazardousOccurrences.HazoccAttributeDetail> attributes = null;

            try
            {
                attributes = await VMService.DataService.VesselHazoccService.GetHazoccAttributeValues(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (attributes != null && attributes.Any())
            {
                // For example, three attributes get Index 1, 2 and 3 and group names ending in 1,
                // 2 and 3, in the order returned.
                var srNo = 0;
                // Closure questions are numbered from 1 in list order, and each gets its own radio
                // group name so the answers do not share one group.
                ClosureQuestions = new SpecialisedObservableCollection<HazoccClosureQuestionDetailViewModel>(NavigationContext, attributes.Select(x => new HazoccClosureQuestionDetailViewModel(x, NavigationContext)
                {
                    Index = ++srNo,
                    RadioButtonGroupName = "ObservationSummaryClosureQuestion" + srNo
                }));
            }
        }

        /// <summary>
        /// Does nothing when the preview has no completed-by entries or no summary is loaded;
        /// otherwise it fills the approver details and copies each approver's comment from the Msq
        /// or Fleet Manager column.
        /// </summary>
        private void SetHazoccReportCompletedByUserDetail()
        {
            var hazoccReportCompletedByUserDetails = _parameter?.HazoccReportCompletedByUserDetails;
            if (hazoccReportCompletedByUserDetails != null && hazoccReportCompletedByUserDetails.Any() && SummaryDetail != null)
            {
                // For a Closed report, the number of entries decides the approval mode and
                // overrides what the summary loaded.
                if (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed))
                {
                    // A Closed report with exactly one completed-by entry is treated as a single
                    // approval.
                    if (hazoccReportCompletedByUserDetails.Count == 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = true;
                        SummaryDetail.IsTwoApprovalClosureComment = false;
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);

                        // The single approver's comment is taken from whichever of the two columns
                        // is filled; if both or neither are filled, FirstApprovalClosureComment
                        // keeps its previous value.
                        if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                        {
                            SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                            // This flag records which column the comment came from, so the edit
                            // screen writes back to the same column.
                            _isFirstApproverCommentInMsqColumn = true;
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                            {
                                SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                _isFirstApproverCommentInMsqColumn = false;
                            }
                        }
                    }
                    else if (hazoccReportCompletedByUserDetails.Count > 1)
                    {
                        SummaryDetail.IsSingleApprovalClosureComment = false;
                        SummaryDetail.IsTwoApprovalClosureComment = true;
                        // The list is taken to be ordered latest first: the first entry is the
                        // second approver and the last entry is the first approver.
                        SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                        FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.LastOrDefault(), NavigationContext);
                        SummaryDetail.IsFirstApproverCommentsAvailable = true;
                        SummaryDetail.IsSecondApproverCommentsAvailable = true;
                        if (FirstApprovalClosureDetail != null)
                        {
                            // The earlier-dated column holds the first approver's comment; for
                            // example, an Msq date of day 5 against a Fleet Manager date of day 3
                            // puts the first comment in the Fleet Manager column. A null date
                            // makes the comparison false, so the Msq column is used.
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
                        // The second approver takes the later-dated column, the opposite of the
                        // first. With either date null the comparison is false, so the second
                        // comment comes from the Fleet Manager column.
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
                    // For any non-Closed status, the single or two approval mode comes from
                    // SummaryDetail as loaded, not from the count of entries.
                    if (_summaryDetail.IsSingleApprovalClosureComment)
                    {
                        // In single approval mode only the detail is set; the comment fields on
                        // the summary are left as loaded.
                        SingleApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                    }
                    else
                    {
                        //First Approver
                        if (hazoccReportCompletedByUserDetails.Count == 1)
                        {
                            // With one entry in two-approval mode only the first approver has
                            // acted; the comment is taken from whichever column alone is filled,
                            // as in the Closed single-approval case.
                            SummaryDetail.IsFirstApproverCommentsAvailable = true;
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                            if (FirstApprovalClosureDetail != null)
                            {
                                if (!string.IsNullOrWhiteSpace(_summaryDetail.MsqComments) && string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments))
                                {
                                    SummaryDetail.FirstApprovalClosureComment = _summaryDetail.MsqComments;
                                    _isFirstApproverCommentInMsqColumn = true;
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(_summaryDetail.FleetManagerComments) && string.IsNullOrWhiteSpace(_summaryDetail.MsqComments))
                                    {
                                        SummaryDetail.FirstApprovalClosureComment = _summaryDetail.FleetManagerComments;
                                        _isFirstApproverCommentInMsqColumn = false;
                                    }
                                }
                                // Once the first approver has acted, that role is removed from
                                // ActionedByRoleNames.
                                if (SummaryDetail.ActionedByRoleNames != null && SummaryDetail.ActionedByRoleNames.Any(x => x == FirstApprovalClosureDetail.RoleName))
                                {
                                    SummaryDetail.ActionedByRoleNames.RemoveAll(x => x == FirstApprovalClosureDetail.RoleName);
                                }
                            }
                        }
                        //First and Second Approver
                        else
                        {
                            // Same latest-first order and date comparison as the Closed
                            // two-approval branch.
                            SecondApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.FirstOrDefault(), NavigationContext);
                            FirstApprovalClosureDetail = new HazoccReportCompletedByUserDetailViewModel(hazoccReportCompletedByUserDetails.LastOrDefault(), NavigationContext);
                            SummaryDetail.IsFirstApproverCommentsAvailable = true;
                            SummaryDetail.IsSecondApproverCommentsAvailable = true;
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
        /// Reading the properties creates the commands on first use, so both are non-null here and
        /// re-query their CanExecute.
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
        /// No token is passed, so cancelling the load does not stop this call.
        /// </summary>
        private async Task GetCurrentUserAsync()
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Passed as ExecuteMethod to the comments view; its argument is ignored and a full reload
        /// runs.
        /// </summary>
        private void RefereshSummaryTab(object obj)
        {
            Refresh();
        }

        private bool CanEditFirstApproverComments()
        {
            // Editing is limited to managed vessels, Open or Reopened reports, a non-empty
            // comment, and a current user whose primary role matches the approver's role.
            return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.FirstApprovalClosureComment) &&
                 FirstApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && FirstApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
                (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Reopened));

        }

        /// <summary>
        /// The report type id is sent in the ParentReportId field, and RefereshSummaryTab is sent
        /// so the tab reloads after the edit.
        /// </summary>
        private void NavigateEditFirstApproverComments()
        {
            if (SummaryDetail != null)
            {
                var hazOccsParameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = new Action<object>(RefereshSummaryTab)
                };

                // The comment is passed as the HSEQ manager field or the Fleet Manager field to
                // match the column it was read from.
                if (_isFirstApproverCommentInMsqColumn)
                {
                    hazOccsParameter.HseqManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                else
                {
                    hazOccsParameter.FleetManagerClosureComments = SummaryDetail.FirstApprovalClosureComment;
                }
                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOccsParameter);
            }
        }

        /// <summary>
        /// The same rule as for the first approver, checked against the second approver's role and
        /// comment.
        /// </summary>
        private bool CanEditSecondApproverComments()
        {
            return _isVesselInManagement && SummaryDetail != null && !string.IsNullOrWhiteSpace(SummaryDetail.SecondApprovalClosureComment) &&
                   SecondApprovalClosureDetail != null && _user != null && _user.PrimaryRole != null && SecondApprovalClosureDetail.RoleId == _user.PrimaryRole.RoleId &&
                   (_reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open) || _reportStatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Reopened));

        }

        /// <summary>
        /// Mirrors the first approver navigation, using the second approver's comment and column
        /// flag.
        /// </summary>
        private void NavigateEditSecondApproverComments()
        {
            if (SummaryDetail != null)
            {
                var hazOccsParameter = new HazOcsParameter()
                {
                    PopupTitle = "Closure Comment",
                    VesselId = _vesselId,
                    Type = _type,
                    ReportId = SummaryDetail.ImrId,
                    ParentReportId = _reportTypeId,
                    ExecuteMethod = new Action<object>(RefereshSummaryTab)
                };

                if (_isSecondApproverCommentInMsqColumn)
                {
                    hazOccsParameter.HseqManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                else
                {
                    hazOccsParameter.FleetManagerClosureComments = SummaryDetail.SecondApprovalClosureComment;
                }
                VMService.ModuleNavigationService.HazOcs.NavigateManagerCommentsView(NavigationContext, hazOccsParameter);
            }
        }
        /// <summary>
        /// Releases handlers, child view models and lookups so this instance and its children hold
        /// no references to each other once the tab closes.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same recipient, token and handler as the registration in the constructor.
            Messenger.Default.Unregister<DateTime?>(this, "ObservationDateTimeChanged", ChangeObservationDate);
            CleanupSummaryDetails();
            CleanupParentLookup();
            CleanupSelectedParent();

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
            if (_consequencesLookup != null)
            {
                _consequencesLookup.Clear();
                _consequencesLookup = null;
            }
            if (_operationsLookup != null)
            {
                _operationsLookup.Clear();
                _operationsLookup = null;
            }
            if (_actsLookup != null)
            {
                _actsLookup.Clear();
                _actsLookup = null;
            }
            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }
            if (_crewLookup != null)
            {
                // Unhooked before cleanup so a late refresh cannot call back into a cleaned-up
                // instance.
                _crewLookup.OnRefreshComplete -= SetDetailsOnRefresh;
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_closureQuestions != null)
            {
                _closureQuestions.Cleanup();
                _closureQuestions = null;
            }
            // These selections are items of lookup lists already cleared above, so they are only
            // nulled.
            _selectedCrewRank = null;
            _selectedPotentialSeverity = null;
            _selectedOperation = null;
            _selectedConsequence = null;
            _selectedAct = null;
            _selectedClassification = null;

            if (_selectedCrew != null)
            {
                _selectedCrew.Cleanup();
                _selectedCrew = null;
            }
            // Nulling the delegates keeps this instance from holding the owner's handlers.
            SaveExecuted = null;
            OnPropertyChanged = null;
            _navigateViewDescriptionCommentCommand = null;
            if (_vRulesEditList != null)
            {
                _vRulesEditList.Cleanup();
                _vRulesEditList = null;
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

            // The commands are nulled; a later read of the properties would create new ones.
            _navigateEditFirstApproverCommentCommand = null;
            _navigateEditSecondApproverCommentCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
        /// <summary>
        /// Detaches handlers before cleanup so the old summary cannot raise saves or changes into
        /// this view.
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
        /// Called by Refresh and Cleanup after CleanupSummaryDetails has run.
        /// </summary>
        private void CleanupSelectedParent()
        {
            if (_selectedParent != null)
            {
                _selectedParent.Cleanup();
                // Nulled through the field, so OnSelectedParentChanged does not run.
                _selectedParent = null;
            }
        }

        private void CleanupParentLookup()
        {
            // Called by Refresh and Cleanup; InitialiseParentLookup then creates a new lookup
            // during the next load.
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }
        }
    }
}
