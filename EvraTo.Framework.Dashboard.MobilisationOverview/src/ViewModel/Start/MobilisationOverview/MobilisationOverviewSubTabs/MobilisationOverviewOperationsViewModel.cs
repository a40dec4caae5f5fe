/*
 * Holds the state that a mobilisation overview operations tab binds to: summary counts, detail
 * lists, pie chart data, header texts and flags that choose which detail section is open.
 * Assigning a non-null SelectedMobilisationCell drives everything. It clears the open detail
 * selection, swaps the cancellation token and starts every summary load at once with one shared
 * token. SelectedMobilisationOverviewPlanningDetailFlags maps the chosen detail item onto the
 * section flags. Each section flag setter clears sibling flags when set true. Properties notify
 * the view through the base Set, which raises a change only when the new value differs from the
 * stored one.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.Generated;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.MastersModule.CrewType;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using Enumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        TravelSummaryCountType? _travelSummarySelectedCountType;
        MOEmbarkingType _embarkingType;
        CrewMODebriefingDetailType _debriefingType;
        /// <summary>
        /// Copy of the last non-null cell assigned to SelectedMobilisationCell. Assigning null to
        /// that property leaves this copy unchanged, so it still holds the cell that the latest
        /// batch of loads was started for.
        /// </summary>
        Lookup _currentMobilisationCell;
        List<TableAttribute> _checklistStatusLookup;
        string _exportFileName;
        #region Fields

        #region PieChart Fields
        /// <summary>
        /// Pie chart slice lists are replaced whole through their properties. Set compares lists by
        /// reference, so adding items to the list already held raises no change and the chart will
        /// not redraw.
        /// </summary>
        private List<PiechartDetailsViewModel> _mobilisationMyTasksPieChart;
        private List<PiechartDetailsViewModel> _mobilisationTasksIOwnPieChart;
        private List<PiechartDetailsViewModel> _mobilisationMyCellTasksPieChart;
        private List<PiechartDetailsViewModel> _planningPiechartDetails;
        private List<PiechartDetailsViewModel> _scheduleContactsPieChartDetails;

        #endregion
        /// <summary>
        /// Bound selected cell. Its setter triggers the reload of every summary, while
        /// _currentMobilisationCell only mirrors its last non-null value.
        /// </summary>
        Lookup _selectedMobilisationCell;
        MOPlanningSummaryViewModel _planningSummaryCount;
        SpecialisedObservableCollection<CrewPlanningDetailsViewModel> _crewPlanningDetails;
        SpecialisedObservableCollection<CrewCellDocActionDetailResponse> _crewCellDocActionDetailResponseList;

        MOEmbarkDisEmbarkSummaryViewModel _mobilisationSummaryDetails;
        CrewChecklistSummaryResponse _crewChecklistSummary;
        TravelSummaryCountType? _selectedTravelSummaryCountTypeFlag;
        /// <summary>
        /// Null means no detail item is chosen. The setter turns a null into every section flag
        /// being cleared.
        /// </summary>
        Enumerations.MobilisationOverview? _selectedMobilisationOverviewPlanningDetailFlags;
        /// <summary>
        /// One flag per detail section of the view. The setters of these flags clear other flags
        /// when set true, so usually only one section is open at a time.
        /// </summary>
        bool _isMobilisationSectionSelected;
        bool _isOnboardMissingChecklistSectionSelected;
        bool _isMobilisationChecklistSectionSelected;
        string _mobChecklistHeaderCount;
        string _mobilisationHeaderCount;
        string _planningDetailHeader;
        string _taskSummaryDetailsTitle;
        SpecialisedObservableCollection<OnBoardMissingChecklistDetailViewModel> _OnboardMissingChecklistDetails;
        List<MOEmbarkDisembarkDetailViewModel> _mobilisationDetails;
        List<CrewChecklistSummaryDetailViewModel> _crewChecklistSummaryDetails;
        List<CrewDebriefingPreviewViewModel> _crewDebriefingPreview;
        List<CrewMoDispensationDetailViewModel> _crewMoDispensationDetailList;

        MOOverdueContractSummary _overdueContractSummary;
        decimal _criticalOverduePercentage;
        decimal _warningOverduePercentage;
        decimal _oneDayOverduePercentage;
        string _overdueContractHeaderCount;
        SpecialisedObservableCollection<MOOverdueContractDetailsViewModel> _overdueContractDetails;
        bool _isAPSValidationSectionSelected;
        bool _isPlanningSectionSelected;
        bool _isTaskSectionSelected;

        MOTasksSummary _moTasksSummary;

        SpecialisedObservableCollection<UserTaskDetailsViewModel> _taskDetailsList;
        MOTrainingNeedsSummary _trainingNeedsSummaryCount;
        TravelDetailsSummary _travelDetailsSummary;
        double _digitalPresencePercent;
        CrewMOPoliciesSummaryDetails _crewMOPoliciesSummary;
        /// <summary>
        /// Two summaries declared in one statement, named for active and inactive crew. The cell
        /// setter starts a separate data quality load for each of them.
        /// </summary>
        CrewMODataQualitySummaryViewModel _activeCrewDataQualitySummary, _inActiveCrewDataQualitySummary;
        bool _isDataQualitySectionSelected;
        bool _isBankAccountSelected;
        SpecialisedObservableCollection<CrewMOMissingNOKCrewDetailsViewModel> _dataQualityMissingNOKCrewDetails;
        int _maxValueActualPlannedGraph;
        MODocVerificationSummaryViewModel _docVerificationSummary;
        /// <summary>
        /// Per-action counts whose names match the five actions the cell setter loads through
        /// GetActionSummaryCount: TravelDocs, PEME, CRA, COC and DCE.
        /// </summary>
        int _actionPEMECount;
        int _actionCRACount;
        int _actionDCECount;
        int _actionTravelDocsCount;
        int _actionCOCCount;

        MOScheduledContactSummary _scheduleContactsCountSummary;
        CrewDebriefingSummary _debriefingSummary;
        CrewDispensationsSummary _dispensationsSummary;
        TrainingBookingsSummary _trainingBookingsSummary;
        bool _isTrainingNeedsSectionSelected;
        bool _isTravelSectionSelected;
        bool _isAppraisalsSectionSelected;
        bool _isAppraisalDueOverDueSelectionSelected;
        bool _isPoliciesSectionSelected;
        SpecialisedObservableCollection<CrewMOTrainingNeedsDetailsViewModel> _trainingNeedsDetailsList;
        int _crewPendingApprovalsAllotmentsCount;
        List<CrewMOPendingApprovalAllotmentResponseViewModel> _crewPendingApprovalAllotmentDetails;
        bool _isCrewAllotmentSectionSelected;
        string _crewAllotmentDetailsHeaderStringFormate;
        CrewAppraisalsCount _crewAppraisalsCount;
        string _checklistSummaryCallOutHeader;
        string _appraisalSummaryHeader;
        string _policiesSummaryHeader;
        List<CrewAppraisalMissingDetailViewModel> _crewAppraisalMissingDetail;
        bool _isBusyDebriefingDetails;
        List<AppraisalDueOverDueDetailsViewModel> _appraisalDetails;
        List<CrewMOPoliciesDetailsViewModel> _policiesDetails;
        bool _isOnboardPoliciesSelected;
        int _crewMoAPSValidationDetailCount;
        SpecialisedObservableCollection<CrewMoAPSValidationDetailViewModel> _crewMoAPSValidationDetail;
        bool _isOpenValidationErrorCallOut;
        List<MoCrewTravelDetailsViewModel> _travelCountDetailList;
        /// <summary>
        /// Travel detail lists grouped by TravelSummaryCountType. A dictionary holds one list per
        /// key, so storing under an existing key replaces that list.
        /// </summary>
        Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>> _travelCountDetailDictionary;
        string _travelSummaryHeader;
        /// <summary>
        /// Backing fields for the view's commands. The generic ones receive a typed parameter, for
        /// example an EventBookingStatusEnum or a TravelSummaryCountType, instead of an object.
        /// </summary>
        RelayCommand<EventBookingStatusEnum> _showTrainingBookingCommand;
        RelayCommand<Enumerations.MobilisationOverview> _showPlanningSummaryRowDetailsCommand;
        RelayCommand<TravelSummaryCountType> _showTravelDetailsCommand;
        RelayCommand<Enumerations.MobilisationOverview> _navigateToScheduleContactsViewCommand;
        RelayCommand _crewAwaitingAcceptanceCommand;
        RelayCommand _crewApprovedAcceptanceCommand;
        RelayCommand _releasedCrewCommand;
        RelayCommand<string> _navigateToCrewPersonalDetailCommand;
        RelayCommand<string> _openUserTaskNotesCommand;
        RelayCommand _navigateToDocumentVeficationCommand;
        RelayCommand _exportTaskDetailsCommand;
        RelayCommand<CrewDebriefingPreviewViewModel> _openEditDebriefingCommand;

        #endregion Fields

        #region Public Properties
        /// <summary>
        /// Name used for the export file. Set notifies only when the text differs, so assigning the
        /// same name twice raises a single change.
        /// </summary>
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }
        #endregion Public Properties

        #region Bindings
        /// <summary>
        /// Computed header text with no backing field, so it never notifies on its own; the
        /// planning detail flag setter raises its change. Example: with the flag equal to
        /// CrewPlanningCrewPlanningDetailsForMobiliseByCellKPIWithWaiverAccepted it returns
        /// "APPROVER", and any other value, null included, gives "APPROVED BY".
        /// </summary>
        public string WaiverApprovedByHeaderName
        {
            get
            {
                return SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewPlanningCrewPlanningDetailsForMobiliseByCellKPIWithWaiverAccepted ? "APPROVER" : "APPROVED BY";
            }
        }
        /// <summary>
        /// Follows the same rule as the approver header: the waiver accepted planning item gives
        /// "APPROVAL DATE", and every other value, null included, gives "APPROVED ON".
        /// </summary>
        public string WaiverApprovedOnHeaderName
        {
            get
            {
                return SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewPlanningCrewPlanningDetailsForMobiliseByCellKPIWithWaiverAccepted ? "APPROVAL DATE" : "APPROVED ON";
            }
        }

        /// <summary>
        /// Set raises a change for these chart lists only when a different list instance is
        /// assigned.
        /// </summary>
        public List<PiechartDetailsViewModel> MobilisationMyTasksPieChart
        {
            get
            {
                return _mobilisationMyTasksPieChart;
            }
            set
            {
                Set(() => MobilisationMyTasksPieChart, ref _mobilisationMyTasksPieChart, value);
            }
        }

        public List<PiechartDetailsViewModel> MobilisationTasksIOwnPieChart
        {
            get
            {
                return _mobilisationTasksIOwnPieChart;
            }
            set
            {
                Set(() => MobilisationTasksIOwnPieChart, ref _mobilisationTasksIOwnPieChart, value);
            }
        }

        public List<PiechartDetailsViewModel> MobilisationMyCellTasksPieChart
        {
            get
            {
                return _mobilisationMyCellTasksPieChart;
            }
            set
            {
                Set(() => MobilisationMyCellTasksPieChart, ref _mobilisationMyCellTasksPieChart, value);
            }
        }

        public List<PiechartDetailsViewModel> PlanningPiechartDetails
        {
            get
            {
                return _planningPiechartDetails;
            }
            set
            {
                Set(() => PlanningPiechartDetails, ref _planningPiechartDetails, value);
            }
        }

        public List<PiechartDetailsViewModel> ScheduleContactsPieChartDetails
        {
            get
            {
                return _scheduleContactsPieChartDetails;
            }
            set
            {
                Set(() => ScheduleContactsPieChartDetails, ref _scheduleContactsPieChartDetails, value);
            }
        }

        /// <summary>
        /// Assigning a non-null cell here starts the full reload of the tab's summaries.
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get
            {
                return _selectedMobilisationCell;
            }
            set
            {
                // Set runs before the reload, so the property already returns the new cell when
                // the loads start.
                Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value);
                // Null deselects without reloading or cancelling anything. The check ignores Set's
                // result, so reassigning the same non-null cell still restarts every load.
                if (SelectedMobilisationCell != null)
                {
                    // Setting the detail item to null clears all section flags through its setter.
                    // Clearing the travel flag also closes the travel section, so no detail panel
                    // from the previous cell stays open.
                    SelectedMobilisationOverviewPlanningDetailFlags = null;
                    SelectedTravelSummaryCountTypeFlag = null;
                    _currentMobilisationCell = SelectedMobilisationCell;
                    
                    // The old token is released before a new one is created, and this single token
                    // is passed to every load below, so the whole batch is tied to one token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The WhenAll task is not awaited. The setter returns at once while the loads
                    // run, and they finish in no fixed order, so none of them can count on another
                    // having completed.
                    Task.WhenAll(GetActionSummaryCount(MobilisationOverviewCrewActions.TravelDocs, token),
                        GetActionSummaryCount(MobilisationOverviewCrewActions.PEME, token),
                        GetActionSummaryCount(MobilisationOverviewCrewActions.CRA, token),
                        GetActionSummaryCount(MobilisationOverviewCrewActions.COC, token),
                        GetActionSummaryCount(MobilisationOverviewCrewActions.DCE, token),
                        GetPlanningSummaryCount(token),
                        GetEmbarkDisEmbarkSummaryById(token),
                        FetchChecklistSummaryAsync(SelectedMobilisationCell.Identifier, token),
                        GetOverdueContractSummaryCount(token),
                        GetMOTasksSummaryCount(token),
                        GetDataQualityActiveCrewSummary(token), GetDataQualityInactiveCrewSummary(token),
                        GetMODocumentSummaryCount(token),
                        GetTrainingNeedsSummaryCount(token),
                        GetScheduleContactsSummaryCount(token),
                        GetDebriefingSummary(token),
                        GetDespensationsSummaryByPoolId(token),
                        GetTrainingBookingsummaryByPoolId(token),
                        FetchChecklistStatusLookupAsync(token),
                        GetMOPendingApprovalsAllotmentsCountAsync(token),
                        SetCrewAppraisalsCountAsync(token),
                        GetMOPoliciesCount(token),
                        GetTravelSummaryDetails(token),
                        GetCrewValidationDetailCount(token));
                }
            }
        }

        /// <summary>
        /// Summary objects are swapped whole. Set raises a change only when the reference differs,
        /// so changing fields of the object already held does not notify through this property.
        /// </summary>
        public MOPlanningSummaryViewModel PlanningSummaryCount
        {
            get
            {
                return _planningSummaryCount;
            }
            set
            {
                Set(() => PlanningSummaryCount, ref _planningSummaryCount, value);
            }
        }

        public SpecialisedObservableCollection<CrewPlanningDetailsViewModel> CrewPlanningDetails
        {
            get
            {
                return _crewPlanningDetails;
            }
            set
            {
                Set(() => CrewPlanningDetails, ref _crewPlanningDetails, value);
            }
        }

        public SpecialisedObservableCollection<CrewCellDocActionDetailResponse> CrewCellDocActionDetailResponseList
        {
            get
            {
                return _crewCellDocActionDetailResponseList;
            }
            set
            {
                Set(() => CrewCellDocActionDetailResponseList, ref _crewCellDocActionDetailResponseList, value);
            }
        }

        public MOEmbarkDisEmbarkSummaryViewModel MobilisationSummaryDetails
        {
            get
            {
                return _mobilisationSummaryDetails;
            }
            set
            {
                Set(() => MobilisationSummaryDetails, ref _mobilisationSummaryDetails, value);
            }
        }

        public CrewChecklistSummaryResponse CrewChecklistSummary
        {
            get
            {
                return _crewChecklistSummary;
            }
            set
            {
                Set(() => CrewChecklistSummary, ref _crewChecklistSummary, value);
            }
        }

        public TravelSummaryCountType? SelectedTravelSummaryCountTypeFlag
        {
            get
            {
                return _selectedTravelSummaryCountTypeFlag;
            }
            set
            {
                // The inner check runs only on an actual change. Null closes the travel section,
                // while a non-null value does not open it here.
                if (Set(() => SelectedTravelSummaryCountTypeFlag, ref _selectedTravelSummaryCountTypeFlag, value))
                {
                    if (value == null)
                    {
                        IsTravelSectionSelected = false;
                    }
                }
            }
        }

        public Enumerations.MobilisationOverview? SelectedMobilisationOverviewPlanningDetailFlags
        {
            get
            {
                return _selectedMobilisationOverviewPlanningDetailFlags;
            }
            set
            {
                // Runs only when the value changes, so choosing the same item again does not reset
                // the section flags.
                if (Set(() => SelectedMobilisationOverviewPlanningDetailFlags, ref _selectedMobilisationOverviewPlanningDetailFlags, value))
                {
                    // Null clears all fourteen section flags, closing every detail panel at once.
                    if (value == null)
                    {
                        IsMobilisationSectionSelected = false;
                        IsMobilisationChecklistSectionSelected = false;
                        IsPlanningSectionSelected = false;
                        IsTaskSectionSelected = false;
                        IsDataQualitySectionSelected = false;
                        IsBankAccountSelected = false;
                        IsTrainingNeedsSectionSelected = false;
                        IsTravelSectionSelected = false;
                        IsCrewAllotmentSectionSelected = false;
                        IsAppraisalsSectionSelected = false;
                        IsAppraisalDueOverDueSelectionSelected = false;
                        IsOnboardMissingChecklistSectionSelected = false;
                        IsPoliciesSectionSelected = false;
                        IsAPSValidationSectionSelected = false;
                    }
                    else
                    {
                        // Any of the eight debriefing KPI items opens the mobilisation section,
                        // and its setter then clears the checklist flag and the other siblings.
                        IsMobilisationSectionSelected = 
                            (SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithWaiverRejected 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithWaiverApproved 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithoutWaiver 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithPEME 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithoutWaiverAndPEME 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithCRASigning 
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithDCEPerform
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.CrewMobilisationDebriefingKPIWithTravelDocs);
                        // Assigned after the mobilisation flag. For a checklist item, the previous
                        // line wrote false and this true then clears the mobilisation flag; for a
                        // debriefing item, this line writes false. For any other item both become
                        // false and the remaining section flags are left as they were.
                        IsMobilisationChecklistSectionSelected = (SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.MobilisationChecklistSummaryCompleted
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.MobilisationChecklistSummaryPending
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.MobilisationChecklistSummaryRejected
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.MobilisationChecklistSummaryExpired
                            || SelectedMobilisationOverviewPlanningDetailFlags == Enumerations.MobilisationOverview.MobilisationChecklistSummaryNotSubmitted);
                    }
                    // Both waiver headers depend on this value, so their change is raised on every
                    // change of it, including a change to null.
                    RaisePropertyChanged(() => WaiverApprovedByHeaderName);
                    RaisePropertyChanged(() => WaiverApprovedOnHeaderName);
                }
            }
        }

        public bool IsMobilisationSectionSelected
        {
            get
            {
                return _isMobilisationSectionSelected;
            }
            set
            {
                // Unlike the selection setters, the sibling clearing below runs on every true
                // assignment, even when the flag was already true.
                Set(() => IsMobilisationSectionSelected, ref _isMobilisationSectionSelected, value);
                // Clears all thirteen other section flags. This cannot recurse, because a false
                // assignment to any sibling clears nothing further.
                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsTrainingNeedsSectionSelected = false;
                    IsTravelSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalsSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        public bool IsOnboardMissingChecklistSectionSelected
        {
            get
            {
                return _isOnboardMissingChecklistSectionSelected;
            }
            set
            {
                Set(() => IsOnboardMissingChecklistSectionSelected, ref _isOnboardMissingChecklistSectionSelected, value);
                // Clears nine siblings but leaves the training needs, travel, appraisals and
                // policies flags unchanged, so one of those can be true at the same time as this
                // one.
                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        public bool IsMobilisationChecklistSectionSelected
        {
            get
            {
                return _isMobilisationChecklistSectionSelected;
            }
            set
            {
                Set(() => IsMobilisationChecklistSectionSelected, ref _isMobilisationChecklistSectionSelected, value);
                // Clears ten siblings but leaves the training needs, travel and appraisals flags
                // as they are. Unlike the onboard missing checklist setter, it does clear the
                // policies flag.
                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Header counts are stored as ready-made strings. Set compares strings by value, so
        /// writing the same text again raises no change.
        /// </summary>
        public string MobChecklistHeaderCount
        {
            get
            {
                return _mobChecklistHeaderCount;
            }
            set
            {
                Set(() => MobChecklistHeaderCount, ref _mobChecklistHeaderCount, value);
            }
        }

        public string MobilisationHeaderCount
        {
            get
            {
                return _mobilisationHeaderCount;
            }
            set
            {
                Set(() => MobilisationHeaderCount, ref _mobilisationHeaderCount, value);
            }
        }

        public string PlanningDetailHeader
        {
            get
            {
                return _planningDetailHeader;
            }
            set
            {
                Set(() => PlanningDetailHeader, ref _planningDetailHeader, value);
            }
        }

        public string TaskSummaryDetailsTitle
        {
            get
            {
                return _taskSummaryDetailsTitle;
            }
            set
            {
                Set(() => TaskSummaryDetailsTitle, ref _taskSummaryDetailsTitle, value);
            }
        }

        public SpecialisedObservableCollection<OnBoardMissingChecklistDetailViewModel> OnboardMissingChecklistDetails
        {
            get
            {
                return _OnboardMissingChecklistDetails;
            }
            set
            {
                Set(() => OnboardMissingChecklistDetails, ref _OnboardMissingChecklistDetails, value);
            }
        }

        /// <summary>
        /// The detail list is replaced whole through Set, so the view sees new rows only when a new
        /// list instance is assigned.
        /// </summary>
        public List<MOEmbarkDisembarkDetailViewModel> MobilisationDetails
        {
            get
            {
                return _mobilisationDetails;
            }
            set
            {
                Set(() => MobilisationDetails, ref _mobilisationDetails, value);
            }
        }
        #endregion Bindings
    }
}
