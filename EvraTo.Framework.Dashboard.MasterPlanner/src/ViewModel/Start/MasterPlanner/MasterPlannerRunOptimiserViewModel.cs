/*
 * Holds the filter and option state that a user sets before running the master planner optimiser,
 * exposed as notifying properties for data binding. The relief start date and the planning horizon
 * together give the end date. Each date, horizon and include setter flags the filters as changed,
 * and both relief date setters call ChangePlanningHorizon. The override option setters write
 * defaults into RunOptimiserRequestDetails, switch enable flags, and clear or reload template
 * lists by matching the OverrideMinCompMatrixTime option. The vessel type and solve type setters
 * only act once IsInitialised is true and the value really changes. Commands are held in backing
 * fields, and DepartmentSelectionCommand is built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using static EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data.Enumerations;
using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
        #region Variables & Property
        private UnplannedTreeSelectedFiltersViewModel _treeRequestFilters;
        private SpecialisedObservableCollection<LookupViewModel> _allVesselTypesList;
        private List<string> _selectedPlanningCellId;
        private List<RunOptimiserDefaultValueDetail> _defaultValueDetails;

        /// <summary>
        /// Keyed by attribute enum, holding the attribute id as a string; null until
        /// InitialiseOptimiserParameters first builds it.
        /// </summary>
        private Dictionary<RunOptimiserDefaultValueAttribute, string> _attributeIdByEnum;
        private string _requestId;
        private List<CrewRankViewModel> _ranksList;
        /// <summary>
        /// The lookup list properties go through Set, which stores the list and raises change
        /// notification for that property name; replacing a list has no other side effect and
        /// leaves any selection made from it as it was.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> DepartmentsList
        {
            get { return _departmentsList; }

            set { Set(() => DepartmentsList, ref _departmentsList, value); }
        }
        public SpecialisedObservableCollection<LookupViewModel> RankCategorysList
        {
            get { return _rankCategorysList; }

            set { Set(() => RankCategorysList, ref _rankCategorysList, value); }
        }
        public SpecialisedObservableCollection<LookupViewModel> CrewPlanningStatusList
        {
            get { return _crewPlanningStatusList; }

            set { Set(() => CrewPlanningStatusList, ref _crewPlanningStatusList, value); }
        }
        /// <summary>
        /// Shared by several setters: SelectedExperienceOverridingOption and
        /// SelectedDocLeadTimeOption write into it only when it is non-null, and
        /// IsOverrideExpDefault and IsOverrideExpNotDefault read it. Replacing it does not raise
        /// those two computed flags.
        /// </summary>
        public OptimiserConfigurationViewModel RunOptimiserRequestDetails
        {
            get { return _runOptimiserRequestDetails; }

            set { Set(() => RunOptimiserRequestDetails, ref _runOptimiserRequestDetails, value); }
        }
        public UnplannedBerthTreeFiltersGroupViewModel UnplannedBerthTreeDetails
        {
            get { return _unplannedBerthTreeDetails; }

            set { Set(() => UnplannedBerthTreeDetails, ref _unplannedBerthTreeDetails, value); }
        }
        public SpecialisedObservableCollection<LookupViewModel> VesselTypesList
        {
            get { return _vesselTypesList; }

            set { Set(() => VesselTypesList, ref _vesselTypesList, value); }
        }
        private bool _isReRunOptimiser;
        /// <summary>
        /// True only while OnPlanningHorizonInDaysChanged is assigning ReliefEndDate, and reset
        /// right after, so at any other time it is false.
        /// </summary>
        private bool _isChangeDateFilter;
        /// <summary>
        /// Null is allowed; a null start date stops OnPlanningHorizonInDaysChanged from deriving an
        /// end date. The Set result is not checked, so the notifications, the changed flag and the
        /// ChangePlanningHorizon call all run again even when the same date is assigned again.
        /// </summary>
        public DateTime? ReliefStartDate
        {
            get { return _reliefStartDate; }
            set
            {
                Set(() => ReliefStartDate, ref _reliefStartDate, value);
                // Any date, horizon or include flag change marks the filters as changed.
                _isFilterChanged = true;
                RaisePropertyChanged(() => ReliefStartDate);
                // Both dates are raised so that bindings validating one against the other refresh
                // together.
                RaisePropertyChanged(() => ReliefEndDate);
                // Runs on every start date change, even while the end date is being set from the
                // horizon; the horizon handler guards against re-entry with _isChangeDateFilter.
                ChangePlanningHorizon();
            }
        }
        /// <summary>
        /// Assigned both from the date picker and by OnPlanningHorizonInDaysChanged; only in the
        /// second case is _isChangeDateFilter true while this setter runs.
        /// </summary>
        public DateTime? ReliefEndDate
        {
            get { return _reliefEndDate; }
            set
            {
                Set(() => ReliefEndDate, ref _reliefEndDate, value);
                _isFilterChanged = true;
                RaisePropertyChanged(() => ReliefStartDate);
                // Both dates are raised so that bindings validating one against the other refresh
                // together.
                RaisePropertyChanged(() => ReliefEndDate);
                // Runs on every end date change, including the one set from the horizon.
                ChangePlanningHorizon();
            }
        }
        /// <summary>
        /// Unlike the relief dates, it takes no part in the horizon calculation; a change only
        /// marks the filters as changed and raises its own notification.
        /// </summary>
        public DateTime? MobilisationDate
        {
            get { return _mobilisationDate; }
            set
            {
                Set(() => MobilisationDate, ref _mobilisationDate, value);
                _isFilterChanged = true;
                RaisePropertyChanged(() => MobilisationDate);
            }
        }
        /// <summary>
        /// The Set result is not checked, so assigning the horizon it already holds still runs
        /// OnPlanningHorizonInDaysChanged and recomputes the end date from the current start date.
        /// </summary>
        public int? PlanningHorizonInDays
        {
            get { return _planningHorizonInDays; }
            set
            {
                Set(() => PlanningHorizonInDays, ref _planningHorizonInDays, value);
                OnPlanningHorizonInDaysChanged();
            }
        }

        private void OnPlanningHorizonInDaysChanged()
        {
            _isFilterChanged = true;
            // Nothing happens without a start date or a horizon, so clearing either leaves the end
            // date untouched.
            if (ReliefStartDate.HasValue && PlanningHorizonInDays.HasValue && !_isChangeDateFilter)
            {
                // Guard flag: setting ReliefEndDate calls ChangePlanningHorizon, and without the
                // flag that path could recompute the horizon and bounce back here in a loop.
                _isChangeDateFilter = true;
                // The horizon is counted in weeks despite its name: 4 gives an end date 28 days
                // after the start, with the kind forced to Unspecified so the picker shows the
                // date as entered.
                ReliefEndDate = DateTime.SpecifyKind(ReliefStartDate.Value.AddDays(PlanningHorizonInDays.Value * 7), DateTimeKind.Unspecified);
                _isChangeDateFilter = false;
            }
        }

        private int OptimiserVesselTypeExpMonthValue;
        private SpecialisedObservableCollection<LookupViewModel> _departmentsList;
        private SpecialisedObservableCollection<LookupViewModel> _rankCategorysList;
        private SpecialisedObservableCollection<LookupViewModel> _crewPlanningStatusList;
        private OptimiserConfigurationViewModel _runOptimiserRequestDetails;
        private UnplannedBerthTreeFiltersGroupViewModel _unplannedBerthTreeDetails;
        private SpecialisedObservableCollection<LookupViewModel> _vesselTypesList;
        private DateTime? _reliefStartDate;
        private DateTime? _reliefEndDate;
        private DateTime? _mobilisationDate;
        private int? _planningHorizonInDays;
        /// <summary>
        /// Set to true by the date, horizon and include setters even when the assigned value equals
        /// the old one, since none of them check what Set returns; none of the setters here set it
        /// back to false.
        /// </summary>
        private bool _isFilterChanged;
        private List<Lookup> _overridingOptionList;
        /// <summary>
        /// The override option lists only store and notify; replacing one does not reset
        /// SelectedExperienceOverridingOption, SelectedBerthOverriddingOption or the other selected
        /// options.
        /// </summary>
        public List<Lookup> OverridingOptionList
        {
            get { return _overridingOptionList; }
            set { Set(() => OverridingOptionList, ref _overridingOptionList, value); }
        }
        private List<Lookup> _overridingBerthAttributeOptionList;
        public List<Lookup> OverridingBerthAttributeOptionList
        {
            get { return _overridingBerthAttributeOptionList; }
            set { Set(() => OverridingBerthAttributeOptionList, ref _overridingBerthAttributeOptionList, value); }
        }
        private Lookup _selectedExperienceOverridingOption;
        public Lookup SelectedExperienceOverridingOption
        {
            get { return _selectedExperienceOverridingOption; }
            set
            {
                // The Set result is ignored here, so choosing the same option again still rewrites
                // the default overriding option and calls OnDefaultOverridingOptionChanged.
                Set(() => SelectedExperienceOverridingOption, ref _selectedExperienceOverridingOption, value);
                // Before the request details exist, only the selection is stored and no default is
                // applied.
                if (RunOptimiserRequestDetails != null)
                {
                    // The OverrideMinCompMatrixTime option clears the default overriding option to
                    // null, so IsOverrideExpDefault becomes false; any other non-null choice is
                    // stored as the default.
                    RunOptimiserRequestDetails.DefaultOverridingOption = value != null && !Equals(value.Identifier, EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.OverrideMinCompMatrixTime)) ? value : null;
                    // Called after the default is written, so it sees the new
                    // DefaultOverridingOption.
                    OnDefaultOverridingOptionChanged(false);
                }
            }
        }
        private Lookup _selectedBerthOverriddingOption;
        public Lookup SelectedBerthOverriddingOption
        {
            get { return _selectedBerthOverriddingOption; }
            set
            {
                bool changed = Set(() => SelectedBerthOverriddingOption, ref _selectedBerthOverriddingOption, value);

                // Only an actual change to OverrideMinCompMatrixTime unchecks every berth
                // attribute; choosing another option leaves the current ticks as they are.
                if (changed && SelectedBerthOverriddingOption != null && Equals(SelectedBerthOverriddingOption.Identifier, EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.OverrideMinCompMatrixTime)))
                {
                    if (BerthAttributeListDetails != null && BerthAttributeListDetails.Any())
                    {
                        // Sets each attribute's value in place on the existing list; the list
                        // reference is not replaced, so no notification is raised for
                        // BerthAttributeListDetails itself.
                        BerthAttributeListDetails.ForEach(x => x.BerthAttributeValue = false);
                    }
                }
            }
        }
        private SpecialisedObservableCollection<LookupViewModel> _experienceRankCategoryList;
        public SpecialisedObservableCollection<LookupViewModel> ExperienceRankCategoryList
        {
            get { return _experienceRankCategoryList; }
            set { Set(() => ExperienceRankCategoryList, ref _experienceRankCategoryList, value); }
        }
        private bool _isSolveTypeChange;
        public bool IsSolveTypeChange
        {
            get { return _isSolveTypeChange; }
            set { Set(() => IsSolveTypeChange, ref _isSolveTypeChange, value); }
        }
        private bool _includeOptimiser;
        /// <summary>
        /// Like the dates, it marks the filters as changed, but it does not call
        /// ChangePlanningHorizon.
        /// </summary>
        public bool IncludeOptimiser
        {
            get { return _includeOptimiser; }
            set
            {
                Set(() => IncludeOptimiser, ref _includeOptimiser, value);
                _isFilterChanged = true;
            }
        }
        private bool _includeEmptyBerth;
        public bool IncludeEmptyBerth
        {
            get { return _includeEmptyBerth; }
            set
            {
                Set(() => IncludeEmptyBerth, ref _includeEmptyBerth, value);
                _isFilterChanged = true;
            }
        }
        private SpecialisedObservableCollection<LookupViewModel> _berthTypeList;
        public SpecialisedObservableCollection<LookupViewModel> BerthTypeList
        {
            get { return _berthTypeList; }
            set { Set(() => BerthTypeList, ref _berthTypeList, value); }
        }
        private bool _isCriticalRunSelected;
        public bool IsCriticalRunSelected
        {
            get { return _isCriticalRunSelected; }
            set { Set(() => IsCriticalRunSelected, ref _isCriticalRunSelected, value); }
        }
        private SpecialisedObservableCollection<CrewRankViewModel> _filteredRankList;
        public SpecialisedObservableCollection<CrewRankViewModel> FilteredRankList
        {
            get { return _filteredRankList; }
            set { Set(() => FilteredRankList, ref _filteredRankList, value); }
        }
        private VesselPlanningType? _vesGenTypeEnum;
        public VesselPlanningType? VesGenTypeEnum
        {
            get { return _vesGenTypeEnum; }
            set
            {
                // Set returns true only on a real change, so assigning the same type again does
                // not reload vessel types.
                if (Set(() => VesGenTypeEnum, ref _vesGenTypeEnum, value))
                {
                    // While the screen is still initialising, the value is stored without side
                    // effects.
                    if (value != null && IsInitialised)
                    {
                        // SetVesselType receives the unwrapped value; assigning null only stores
                        // null and calls nothing.
                        SetVesselType(value.Value);
                    }
                }
            }
        }
        private MasterPlannerSolveType? _solveTypeEnum;
        /// <summary>
        /// A solve type assigned before IsInitialised turns true is not applied later by this
        /// setter. Assigning the same value after initialisation does nothing either, so to apply
        /// it the value must change first or SetSolveType must be called directly.
        /// </summary>
        public MasterPlannerSolveType? SolveTypeEnum
        {
            get { return _solveTypeEnum; }
            set
            {
                if (Set(() => SolveTypeEnum, ref _solveTypeEnum, value))
                {
                    // While the screen is still initialising, the value is stored without side
                    // effects, and assigning the same value again does nothing.
                    if (value != null && IsInitialised)
                    {
                        SetSolveType(value.Value);
                    }
                }
            }
        }
        private List<BerthAttributeDetailViewModel> _berthAttributeListDetails;
        /// <summary>
        /// Replaced as a whole through Set; changes to single BerthAttributeValue entries, such as
        /// the reset in SelectedBerthOverriddingOption, raise no notification for this property.
        /// </summary>
        public List<BerthAttributeDetailViewModel> BerthAttributeListDetails
        {
            get { return _berthAttributeListDetails; }
            set { Set(() => BerthAttributeListDetails, ref _berthAttributeListDetails, value); }
        }
        private List<CrewMaintainerTemplateResponse> _reliefRuleTemplateList;
        private List<CrewMaintainerTemplateResponse> _combinedExperienceTemplateList;
        private List<Lookup> _combinedExpOilMatrixTypes;
        private Lookup _selectedDocLeadTimeOption;
        private Lookup _selectedReliefRuleOption;
        private Lookup _selectedCombineExperienceOption;
        private Lookup _selectedCombineExperienceOilMatrix;
        private CrewMaintainerTemplateResponse _selectedReliefRuleTemplate;
        private CrewMaintainerTemplateResponse _selectedCombineExperienceTemplate;
        private bool _isEnableCombinedExpTemplateList;
        private bool _isEnableReliefRuleTemplateList;
        /// <summary>
        /// Backs IsEnableDocLeadTime. SelectedDocLeadTimeOption turns it off for the
        /// OverrideMinCompMatrixTime option and on for any other non-null option.
        /// </summary>
        private bool _isEnableDocLeadTime;
        private List<Lookup> _historicalExpTypeList;
        /// <summary>
        /// Holds a key string rather than a Lookup; its setter compares it with the literal key
        /// ConsiderLastXMonths.
        /// </summary>
        private string _selectedHistoricalExpType;
        private bool _isLastMonthExperienceSelected;
        public List<CrewMaintainerTemplateResponse> ReliefRuleTemplateList
        {
            get { return _reliefRuleTemplateList; }
            set { Set(() => ReliefRuleTemplateList, ref _reliefRuleTemplateList, value); }
        }
        public List<CrewMaintainerTemplateResponse> CombineExperienceTemplateList
        {
            get { return _combinedExperienceTemplateList; }
            set { Set(() => CombineExperienceTemplateList, ref _combinedExperienceTemplateList, value); }
        }
        public List<Lookup> CombinedExpOilMatrixTypes
        {
            get { return _combinedExpOilMatrixTypes; }
            set { Set(() => CombinedExpOilMatrixTypes, ref _combinedExpOilMatrixTypes, value); }
        }
        public Lookup SelectedDocLeadTimeOption
        {
            get { return _selectedDocLeadTimeOption; }
            set
            {
                Set(() => SelectedDocLeadTimeOption, ref _selectedDocLeadTimeOption, value);
                if (_selectedDocLeadTimeOption != null)
                {
                    // Matched by description text, not identifier, so a change to the enum
                    // description changes this match.
                    if (string.Equals(SelectedDocLeadTimeOption.Description, EnumsHelper.GetDescription(OptimiserOverrideExperienceType.OverrideMinCompMatrixTime)))
                    {
                        if (RunOptimiserRequestDetails != null)
                        {
                            // With the OverrideMinCompMatrixTime option, any typed lead time is
                            // dropped and the field is disabled; a null selection leaves both
                            // untouched.
                            RunOptimiserRequestDetails.DefaultDocLeadTime = null;
                        }
                        IsEnableDocLeadTime = false;
                    }
                    else
                    {
                        // Any option whose description differs enables the field, including one
                        // whose Description is null, because string.Equals with a null operand
                        // returns false.
                        IsEnableDocLeadTime = true;
                    }
                }
            }
        }
        public Lookup SelectedReliefRuleOption
        {
            get { return _selectedReliefRuleOption; }
            set
            {
                // The Set result is not checked, so selecting the option it already holds runs the
                // clear or reload again.
                Set(() => SelectedReliefRuleOption, ref _selectedReliefRuleOption, value);
                // A null selection is stored but neither clears nor reloads the relief rule
                // templates, so the template list that was loaded before stays in place.
                if (_selectedReliefRuleOption != null)
                {
                    // Matched by description; OverrideMinCompMatrixTime clears the relief rule
                    // templates, any other option reloads them.
                    if (string.Equals(SelectedReliefRuleOption.Description, EnumsHelper.GetDescription(OptimiserOverrideExperienceType.OverrideMinCompMatrixTime)))
                    {
                        ClearsReliefRuleTemplateList();
                    }
                    else
                    {
                        SetRelieftRuleTemplateList();
                    }
                }
            }
        }
        public Lookup SelectedCombineExperienceOption
        {
            get { return _selectedCombineExperienceOption; }
            set
            {
                // As with the relief rule option, choosing the same option again repeats the load
                // or clear, and a null selection leaves the combined experience templates
                // untouched.
                Set(() => SelectedCombineExperienceOption, ref _selectedCombineExperienceOption, value);
                if (SelectedCombineExperienceOption != null)
                {
                    // Matched by description; OverrideMinCompMatrixTime clears and disables the
                    // combined experience templates, any other option loads them.
                    if (string.Equals(SelectedCombineExperienceOption.Description.ToString(), EnumsHelper.GetDescription(OptimiserOverrideExperienceType.OverrideMinCompMatrixTime)))
                    {
                        ClearAndDisableCombinedExperienceTemplateList();
                    }
                    else
                    {
                        SetCombineExperienceTemplate();
                    }
                }
            }
        }
        public Lookup SelectedCombineExperienceOilMatrix
        {
            get { return _selectedCombineExperienceOilMatrix; }
            set { Set(() => SelectedCombineExperienceOilMatrix, ref _selectedCombineExperienceOilMatrix, value); }
        }
        public CrewMaintainerTemplateResponse SelectedReliefRuleTemplate
        {
            get { return _selectedReliefRuleTemplate; }
            set { Set(() => SelectedReliefRuleTemplate, ref _selectedReliefRuleTemplate, value); }
        }
        public CrewMaintainerTemplateResponse SelectedCombineExperienceTemplate
        {
            get { return _selectedCombineExperienceTemplate; }
            set { Set(() => SelectedCombineExperienceTemplate, ref _selectedCombineExperienceTemplate, value); }
        }
        public bool IsEnableCombinedExpTemplateList
        {
            get { return _isEnableCombinedExpTemplateList; }
            set { Set(() => IsEnableCombinedExpTemplateList, ref _isEnableCombinedExpTemplateList, value); }
        }
        public bool IsEnableReliefRuleTemplateList
        {
            get { return _isEnableReliefRuleTemplateList; }
            set { Set(() => IsEnableReliefRuleTemplateList, ref _isEnableReliefRuleTemplateList, value); }
        }
        public bool IsEnableDocLeadTime
        {
            get { return _isEnableDocLeadTime; }
            set { Set(() => IsEnableDocLeadTime, ref _isEnableDocLeadTime, value); }
        }
        public bool IsOverrideExpDefault
        {
            // IsOverrideExpDefault and IsOverrideExpNotDefault are computed and never raised here,
            // so bindings refresh only when another notification triggers them.
            get { return RunOptimiserRequestDetails != null && RunOptimiserRequestDetails.DefaultOverridingOption != null; }
        }
        public bool IsOverrideExpNotDefault
        {
            // True when no request details are loaded yet, so the non-default view is the starting
            // state.
            get { return RunOptimiserRequestDetails != null ? RunOptimiserRequestDetails.DefaultOverridingOption == null : true; }
        }

        public List<Lookup> HistoricalExpTypeList
        {
            get { return _historicalExpTypeList; }
            set { Set(() => HistoricalExpTypeList, ref _historicalExpTypeList, value); }
        }
        public string SelectedHistoricalExpType
        {
            get { return _selectedHistoricalExpType; }
            set { 
                // The flag is updated only when Set reports a change, so assigning the same key
                // twice leaves IsLastMonthExperienceSelected as it is, even if that flag was set
                // directly in between.
                if(Set(() => SelectedHistoricalExpType, ref _selectedHistoricalExpType, value))
                {
                    // Only the exact key "ConsiderLastXMonths" enables the month input; any other
                    // value or null disables it.
                    IsLastMonthExperienceSelected = (value == "ConsiderLastXMonths");
                }
            }
        }
        public bool IsLastMonthExperienceSelected
        {
            get { return _isLastMonthExperienceSelected; }
            set { Set(() => IsLastMonthExperienceSelected, ref _isLastMonthExperienceSelected, value);}
        }
        #endregion
        #region Command
        /// <summary>
        /// Created lazily on first access and reused after that.
        /// </summary>
        public RelayCommand DepartmentSelectionCommand => _departmentSelectionCommand ?? (_departmentSelectionCommand = new RelayCommand(SetNumberOfDepartmentSelected));

        /// <summary>
        /// Backing field for DepartmentSelectionCommand; null until the property is first read,
        /// then the same instance is returned on every later read.
        /// </summary>
        private RelayCommand _departmentSelectionCommand;

        /// <summary>
        /// Command backing fields; none of these declarations creates a command, so each field
        /// stays null until it is assigned.
        /// </summary>
        private RelayCommand _rankCategorySelectionCommand;

        private RelayCommand _rankSelectionCommand;

        private RelayCommand _crewPlanningStatusSelectionCommand;

        private RelayCommand _searchUnplannedBerthCommand;

        private RelayCommand _runOptimiserCommand;

        private RelayCommand _clearUnplannedBerthsFilters;

        private RelayCommand _resetCommand;

        private RelayCommand _vesselTypesSelectionCommand;

        private RelayCommand _experienceRankCategorySelectionCommand;
        /// <summary>
        /// Takes the solve type as its parameter, unlike the parameterless commands declared around
        /// it.
        /// </summary>
        private RelayCommand<MasterPlannerSolveType> _setSolveTypeCommand;
        private RelayCommand _berthCheckUncheckedCommand;
        #endregion



    }
}
