/*
 * Loads, edits and saves the run optimiser's default values for one vessel planning type at a
 * time, with Operational and General as the two recognised types. RefreshAsync fetches lookups,
 * templates and every stored default record in parallel. InitConfigAndLookups then turns the
 * records for the current type into list ticks, option selections and a new
 * OptimiserConfigurationViewModel while _initialised is false. Once _initialised is true, setter
 * changes and lookup ticks call AddIsDirty and RaiseCommandChanges, which makes SaveCommand
 * re-query CanSave. Save validates the configuration, writes the screen values into clones of the
 * stored records for the current type and sends them. Loads and saves share the token from
 * CreateCurrentCancelationToken, so a newer refresh or save cancels an older one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RunOptimiser
{
    /// <summary>
    /// Uses base members throughout: AddIsBusy and RemoveIsBusy bracket every service call,
    /// ReleaseCurrentCancelationToken and CreateCurrentCancelationToken supply the shared token,
    /// and AddIsDirty and ClearIsDirty drive the dirty state. NavigationContext is both the source
    /// for CanSave and the context handed to each LookupViewModel and to the configuration view
    /// model.
    /// </summary>
    public class RunOptimiserDefaultValuesMaintainerViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Raw rank-category lookups, fetched once and kept until Cleanup. Each
        /// InitConfigAndLookups wraps them in fresh LookupViewModel instances, so switching vessel
        /// type needs no new fetch.
        /// </summary>
        private List<Lookup> _rankCategoryLookupCache;
        /// <summary>
        /// Raw berth-type lookups, cached the same way as the rank categories and wrapped anew each
        /// time BerthTypeList is rebuilt.
        /// </summary>
        private List<Lookup> _berthTypesLookupCache;
        /// <summary>
        /// Every stored default record for all vessel types together. Loading reads single values
        /// through GetValue with an attribute key and a vessel type code, and saving filters the
        /// list by VesTypeCode. It is replaced on each refresh and stays null until the first fetch
        /// succeeds.
        /// </summary>
        private List<RunOptimiserDefaultValueDetail> _defaultValueDetails;
        /// <summary>
        /// Maps each RunOptimiserDefaultValueAttribute value to its EnumsHelper key. That key is
        /// the attribute id passed to GetValue on load and compared with each record's RvhId on
        /// save, so loading and saving both depend on this one mapping. It is built on first use
        /// and nulled by Cleanup.
        /// </summary>
        private Dictionary<RunOptimiserDefaultValueAttribute, string> _attributeIdByEnum;
        /// <summary>
        /// Separates loading from editing. While false, setters and lookup callbacks only store
        /// values. While true, they mark dirty, and OnDefaultOverridingOptionChanged also clears
        /// the experience minimums and rank ticks. It stays false until the first
        /// InitConfigAndLookups completes.
        /// </summary>
        private bool _initialised;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the configuration view model with every numeric and boolean default. Each
        /// InitConfigAndLookups disposes it and builds a new one rather than editing it in place,
        /// so bindings see a new instance after a refresh or a vessel type change.
        /// </summary>
        private OptimiserConfigurationViewModel _runOptimiserRequestDetails;
        private List<LookupViewModel> _berthTypeList;
		private List<Lookup> _overridingOptionList;
		private List<LookupViewModel> _experienceRankCategoryList;
        private Lookup _selectedOverridingOption;
        /// <summary>
        /// Counts of ticked rank categories and berths, recomputed from IsSelected by
        /// UpdateExperienceRankCategorySelectionCount and OnBerthCheckUncheckedChanged.
        /// InitOptimiserConfiguration passes a rank category to the configuration only when the
        /// rank count is above zero.
        /// </summary>
        private int _selectedRankCategoryExperienceCount = 0;
        private int _selectedIncludeBerthCount = 0;
        private int _selectedIncludePlanningStatusCount = 0;
		private List<CrewMaintainerTemplateResponse> _reliefRulesTemplateList;
		private List<CrewMaintainerTemplateResponse> _combinedExperienceTemplatesList;
		private List<Lookup> _combinedExpOilMatrixType;
		private Lookup _selectedDocsLeadTimeOption;
		private Lookup _selectedReliefRulesOption;
		private Lookup _selectedCombineExperiencesOption;
        private Lookup _selectedCombineExperiencesOilMatrix;
		private CrewMaintainerTemplateResponse _selectedReliefRulesTemplate;
		private CrewMaintainerTemplateResponse _selectedCombineExperiencesTemplate;
		private bool _isEnableCombinedExpTemplateList;
		private bool _isEnableReliefRuleTemplateList;
		private bool _isEnableDocsLeadTime;

        /// <summary>
        /// Switching type discards unsaved edits of the previous type, because the rebuild calls
        /// ClearIsDirty and replaces RunOptimiserRequestDetails. No service call is made; the
        /// values come from the details and lookups already loaded.
        /// </summary>
        public VesselPlanningType? VesGenTypeEnum
        {
            get => _vesGenTypeEnum;
            set
            {
                // Set returns true only when the value changes, so assigning the current type
                // again does not rebuild.
                if (Set(() => VesGenTypeEnum, ref _vesGenTypeEnum, value))
                {
                    InitConfigAndLookups();
                }
            }
        }

        public OptimiserConfigurationViewModel RunOptimiserRequestDetails
        {
            get => _runOptimiserRequestDetails;
            set => Set(() => RunOptimiserRequestDetails, ref _runOptimiserRequestDetails, value);
        }

        public List<LookupViewModel> BerthTypeList
        {
            get => _berthTypeList;
            set => Set(() => BerthTypeList, ref _berthTypeList, value);
        }

        public List<Lookup> OverridingOptionList
        {
            get => _overridingOptionList;
            set => Set(() => OverridingOptionList, ref _overridingOptionList, value);
        }

        public List<LookupViewModel> ExperienceRankCategoryList
        {
            get => _experienceRankCategoryList;
            set => Set(() => ExperienceRankCategoryList, ref _experienceRankCategoryList, value);
        }

        public Lookup SelectedOverridingOption
        {
            get => _selectedOverridingOption;
            set
            {
                // Set returns false for an unchanged value, which skips the whole block. The load
                // path assigns the backing field directly, so this setter never runs during
                // InitConfigAndLookups.
                if (Set(() => SelectedOverridingOption, ref _selectedOverridingOption, value))
                {
                    // Before loading finishes the value is only stored: the minimums are not reset
                    // and nothing is marked dirty.
                    if (_initialised)
                    {
                        if (RunOptimiserRequestDetails != null)
                        {
                            // DefaultOverridingOption is non-null only when the NoDefault option
                            // is chosen, so IsOverrideExpDefault is true exactly for NoDefault.
                            // Any other option, or null, clears it.
                            RunOptimiserRequestDetails.DefaultOverridingOption = value != null && Equals(value.Identifier,
                                EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.NoDefault))
                                ? value
                                : null;
                            // The change handler clears the six experience minimums and every
                            // rank-category tick on each user change of option, so a switch
                            // discards values the planner had entered.
                            OnDefaultOverridingOptionChanged();
						}

						// AddIsDirty comes before RaiseCommandChanges, which makes SaveCommand
						// re-query CanSave and its NavigationContext.IsDirty check.
						AddIsDirty();
						RaiseCommandChanges();
					}
                }
            }
        }

        /// <summary>
        /// These are bound counts. Within this class only the rank count is read back, by
        /// InitOptimiserConfiguration, before it passes a category on.
        /// </summary>
        public int SelectedRankCategoryExperienceCount
        {
            get => _selectedRankCategoryExperienceCount;
            set => Set(() => SelectedRankCategoryExperienceCount, ref _selectedRankCategoryExperienceCount, value);
        }
        public int SelectedIncludeBerthCount
        {
            get => _selectedIncludeBerthCount;
            set => Set(() => SelectedIncludeBerthCount, ref _selectedIncludeBerthCount, value);
        }
        public int SelectedIncludePlanningStatusCount
        {
            get => _selectedIncludePlanningStatusCount;
            set => Set(() => SelectedIncludePlanningStatusCount, ref _selectedIncludePlanningStatusCount, value);
        }

        /// <summary>
        /// Relief-rules templates from the service, replaced on every refresh.
        /// SetAndEnableReliefruleTemplateList picks the first entry, and InitReliefRulesTemplate
        /// matches a saved TemplateId against the list.
        /// </summary>
        public List<CrewMaintainerTemplateResponse> ReliefRulesTemplateList
        {
            get => _reliefRulesTemplateList;
            set => Set(() => ReliefRulesTemplateList, ref _reliefRulesTemplateList, value);
        }

        /// <summary>
        /// Combined-experience templates, replaced on every refresh and matched by TemplateId in
        /// the same way as the relief templates.
        /// </summary>
        public List<CrewMaintainerTemplateResponse> CombineExperienceTemplatesList
        {
            get => _combinedExperienceTemplatesList;
            set => Set(() => CombineExperienceTemplatesList, ref _combinedExperienceTemplatesList, value);
        }

        /// <summary>
        /// Oil-matrix types for combined experience. The property also acts as its own cache,
        /// because SetCombinedExpOilMatrixTypesAsync fetches only while it is null or empty.
        /// </summary>
        public List<Lookup> CombinedExpOilMatrixType
        {
            get => _combinedExpOilMatrixType;
            set => Set(() => CombinedExpOilMatrixType, ref _combinedExpOilMatrixType, value);
        }

        public Lookup SelectedDocsLeadTimeOption
        {
            get => _selectedDocsLeadTimeOption;
            set
            {
                // Unlike the other option setters, this runs even when the value did not change,
                // and it marks the screen dirty only after initialisation.
                Set(() => SelectedDocsLeadTimeOption, ref _selectedDocsLeadTimeOption, value);

                // A null option skips every step, so IsEnableDocsLeadTime keeps its old value and
                // nothing is marked dirty.
                if (SelectedDocsLeadTimeOption != null)
                {
                    // The option is matched on its Description text, not its Identifier, so
                    // renaming the NoDefault description changes this branch.
                    if (string.Equals(SelectedDocsLeadTimeOption.Description, EnumsHelper.GetDescription(OptimiserOverrideExperienceType.NoDefault)))
                    {
                        IsEnableDocsLeadTime = false;
                        // Choosing NoDefault forces the saved lead time to zero. Moving back to
                        // another option does not restore the earlier number.
                        if (RunOptimiserRequestDetails != null)
                            RunOptimiserRequestDetails.DefaultDocLeadTime = 0;
                    }
                    else
                    {
                        // Each of the three Mandatory options enables the lead-time field and
                        // leaves the stored number unchanged.
                        IsEnableDocsLeadTime = true;
                    }

                    // During loading the option is set while _initialised is false, so restoring
                    // the saved choice does not count as an edit.
                    if (_initialised)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        public Lookup SelectedReliefRulesOption
        {
            get => _selectedReliefRulesOption;
            set
            {
                // The Set result is ignored, so assigning the current non-NoDefault option again
                // still resets the template to the first in the list.
                Set(() => SelectedReliefRulesOption, ref _selectedReliefRulesOption, value);

                if (SelectedReliefRulesOption != null)
                {
                    // Choosing NoDefault clears the relief-rules template. Any other option
                    // selects the first template in the list, which replaces a template loaded
                    // from saved defaults.
                    if (string.Equals(SelectedReliefRulesOption.Description, EnumsHelper.GetDescription(OptimiserOverrideExperienceType.NoDefault)))
                    {
                        DisableReliefruleTemplateList();
                    }
                    else
                    {
                        SetAndEnableReliefruleTemplateList();
                    }

					// During initialisation _initialised is false, so selecting the loaded option
					// does not raise the dirty flag.
					if (_initialised)
					{
						AddIsDirty();
						RaiseCommandChanges();
					}
				}
            }
        }

        public Lookup SelectedCombineExperiencesOption
        {
            get => _selectedCombineExperiencesOption;
            set
            {
                // This setter is also unconditional. Assigning the same option again resets both
                // the template and the oil matrix to the first entry of each list, or clears both
                // for NoDefault.
                Set(() => SelectedCombineExperiencesOption, ref _selectedCombineExperiencesOption, value);

                if (SelectedCombineExperiencesOption != null)
                {
                    // The match is on Description. Description.ToString() throws if Description is
                    // null.
                    if (SelectedCombineExperiencesOption.Description.ToString().Equals(EnumsHelper
                        .GetDescription(OptimiserOverrideExperienceType.NoDefault)))
                    {
                       // Choosing NoDefault clears both the combined-experience template and the
                       // oil-matrix type. Any other option picks the first entry of each list.
                       DisableCombinedExperienceTemplateList();
                    }
                    else
                    {
                        SetAndEnableCombinedExperienceTemplateList();
                    }

					if (_initialised)
					{
						AddIsDirty();
						RaiseCommandChanges();
					}
				}
            }
        }

        public Lookup SelectedCombineExperiencesOilMatrix
        {
            get => _selectedCombineExperiencesOilMatrix;
            set
            {
                // Only a real change marks dirty. The combine-experience option helpers assign
                // this value, so a change of that option can reach here too.
                if (Set(() => SelectedCombineExperiencesOilMatrix, ref _selectedCombineExperiencesOilMatrix, value))
                {
                    if (_initialised)
                    {
                        AddIsDirty();
                        RaiseCommandChanges();
                    }
                }
            }
        }

        public CrewMaintainerTemplateResponse SelectedReliefRulesTemplate
        {
            get => _selectedReliefRulesTemplate;
            set
            {
                // This is gated on Set, so clearing a template that is already null during
                // NoDefault handling does not mark dirty again.
                if (Set(() => SelectedReliefRulesTemplate, ref _selectedReliefRulesTemplate, value))
                {
					if (_initialised)
					{
						AddIsDirty();
						RaiseCommandChanges();
					}
				}
            }
        }

        public CrewMaintainerTemplateResponse SelectedCombineExperiencesTemplate
        {
            get => _selectedCombineExperiencesTemplate;
            set
            {
                if (Set(() => SelectedCombineExperiencesTemplate, ref _selectedCombineExperiencesTemplate, value))
                {
					if (_initialised)
					{
						AddIsDirty();
						RaiseCommandChanges();
					}
				}
            }
        }

		/// <summary>
		/// Enable flags for the template and lead-time inputs. Only the option setters and their
		/// Disable and Enable helpers set them; they are never loaded from stored records.
		/// </summary>
		public bool IsEnableCombinedExpTemplateList
		{
			get => _isEnableCombinedExpTemplateList;
			set => Set(() => IsEnableCombinedExpTemplateList, ref _isEnableCombinedExpTemplateList, value);
		}

		public bool IsEnableReliefRuleTemplateList
		{
			get => _isEnableReliefRuleTemplateList;
			set => Set(() => IsEnableReliefRuleTemplateList, ref _isEnableReliefRuleTemplateList, value);
		}

		public bool IsEnableDocsLeadTime
		{
			get => _isEnableDocsLeadTime;
			set => Set(() => IsEnableDocsLeadTime, ref _isEnableDocsLeadTime, value);
		}

		/// <summary>
		/// Both flags are computed only from DefaultOverridingOption.
		/// OnDefaultOverridingOptionChanged raises their change notifications, because no setter
		/// does it for them.
		/// </summary>
		public bool IsOverrideExpDefault => RunOptimiserRequestDetails?.DefaultOverridingOption != null;

        /// <summary>
        /// The exact negation of IsOverrideExpDefault, including when RunOptimiserRequestDetails is
        /// null: the null-conditional then yields null, so this flag is true and the other is
        /// false.
        /// </summary>
        public bool IsOverrideExpNotDefault => RunOptimiserRequestDetails?.DefaultOverridingOption == null;

        #endregion

        #region Commands

        private RelayCommand _experienceRankCategorySelectionCommand;

        /// <summary>
        /// Each command is created on first access and then cached. Cleanup nulls the fields, so a
        /// later access builds new instances.
        /// </summary>
        public RelayCommand ExperienceRankCategorySelectionCommand
        {
            get
            {
                return _experienceRankCategorySelectionCommand
                       ?? (_experienceRankCategorySelectionCommand = new RelayCommand(OnExperienceRankCategorySelectionChanged));
            }
        }

        private RelayCommand _berthCheckUncheckedCommand;
        /// <summary>
        /// Only recounts the ticked berths. Dirty marking for a berth tick comes from the
        /// OnLookupSelectionChanged callback that each LookupViewModel receives, not from this
        /// command.
        /// </summary>
        public RelayCommand BerthCheckUncheckedCommand
        {
            get
            {
                return _berthCheckUncheckedCommand
                       ?? (_berthCheckUncheckedCommand = new RelayCommand(OnBerthCheckUncheckedChanged));
            }
        }

        private RelayCommand _saveCommand;

        /// <summary>
        /// Its enabled state follows CanSave only when RaiseCommandChanges calls
        /// RaiseCanExecuteChanged. The setters, the lookup callback and the configuration's
        /// PropertyChanged handler all make that call.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Discards edits by reloading everything from the service, the same path a successful save
        /// takes.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                       ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The screen starts on Operational defaults. Setting VesGenTypeEnum to a different value
        /// rebuilds every list and selection from the cached details for that type.
        /// </summary>
        private VesselPlanningType? _vesGenTypeEnum = VesselPlanningType.Operational;
		/// <summary>
		/// Only sets the title and icon. No data is loaded until RefreshAsync runs.
		/// </summary>
		public RunOptimiserDefaultValuesMaintainerViewModel()
            : base("Optimiser Controlling Parameter", "Optimiser Controlling Parameter",
                new ResourceIcon("CrewPoolVesselConfigurationGeometry"))
        {
            // At design time only, a design NavigationContext is hooked so the context is not left
            // unset.
            if (IsInDesignMode)
                HookContext(NavigationContext.DesignContext());
		}

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Starts every lookup and the defaults fetch together under one fresh token, so any
        /// earlier refresh or save is cancelled first. A cancelled or failed fetch leaves its field
        /// as before, which may be null.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Each loader catches only OperationCanceledException. Any other exception faults its
            // task, and WhenAll rethrows it after all six have finished. InitConfigAndLookups is
            // then skipped, so the previous screen state stays.
            var references = new List<Task>
            {
                SetRankCategoryListAsync(token),
                SetBerthTypeListAsync(token),
                SetDefaultValueDetailsAsync(token),
                SetReliefRuleTemplateAsync(token),
                SetCombineExperienceTemplateAsync(token),
                SetCombinedExpOilMatrixTypesAsync(token)
            };
            await Task.WhenAll(references);
            // Runs only after all loads finish, because InitConfigAndLookups reads every cache. It
            // dereferences _defaultValueDetails, which stays null if the first defaults fetch was
            // cancelled.
            InitConfigAndLookups();
        }

        /// <summary>
        /// Only SaveCommand has a can-execute predicate here, so it alone is refreshed before the
        /// base raises its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Rebuilds all selections from _defaultValueDetails for the current vessel type.
        /// _initialised is held false throughout, so the setters skip dirty marking. Init order
        /// matters: OverridingOptionList must exist before the doc-lead-time, relief and combine
        /// options that pick from it. The option setters pick the first template or matrix, so the
        /// template Init calls must follow them to restore the saved choice.
        /// </summary>
        private void InitConfigAndLookups()
        {
            _initialised = false;
            // Built lazily because Cleanup nulls it. A rebuild after Cleanup recreates it from the
            // enum.
            if (_attributeIdByEnum == null)
            {
                _attributeIdByEnum = GetDictionaryByEnum<EvraTo.DataServices.Shared.Enumerations.Crew.RunOptimiserDefaultValueAttribute>();
            }

            // Both selection lists are rebuilt before InitOptimiserConfiguration, which reads the
            // rank selection count.
            InitExperienceRankCategoryList(GetSelectedRankCategoryList());
            InitBerthTypeList(GetSelectedBerthList());

            // Read once for the option and template lookups below. The list helpers and
            // InitOptimiserConfiguration call GetSelectedVesTypeCode again and get the same code,
            // because nothing in this method changes VesGenTypeEnum.
            var vesTypeCode = GetSelectedVesTypeCode();
			InitOverridingOptionList(_defaultValueDetails.GetValue(
				_attributeIdByEnum[RunOptimiserDefaultValueAttribute.JoinOpenRLOverrideOption],
				vesTypeCode));

            InitDocLeadTimeOption(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.DocsLeadTimeOption]
                , vesTypeCode));

            InitReliefRuleOption(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.ReliefRulesRetiredCrew]
                , vesTypeCode));

            InitCombineExpOption(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombineExperiences]
                , vesTypeCode));

            InitReliefRulesTemplate(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.DefaultTemplateReliefRules]
                , vesTypeCode));

            InitCombineEXPTemplate(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.DefaultTemplateCombineExperience]
                , vesTypeCode));

            InitCombineEXPMatrixTemplate(_defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombineExperiencesOilMatrixType]
                , vesTypeCode));

            // Comes after the option inits, so it reads _selectedOverridingOption and
            // SelectedRankCategoryExperienceCount as just restored. It also replaces the
            // configuration that InitDocLeadTimeOption may have changed.
            InitOptimiserConfiguration();

            // From here on, user edits to the setters and lookups mark the screen dirty.
            _initialised = true;
            // Called after _initialised changes, so SaveCommand re-queries CanSave against the
            // state left by ClearIsDirty and SetStartMarkDirty.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the CrewBerthType record for the current vessel type and returns its identifiers
        /// for InitBerthTypeList to tick.
        /// </summary>
        private List<string> GetSelectedBerthList()
        {
            string rankIdsString = _defaultValueDetails.GetValue(
                _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CrewBerthType]
                , GetSelectedVesTypeCode());
            // The IsNullOrEmpty test adds nothing once IsNullOrWhiteSpace is false. Null means no
            // berth is pre-selected. Example: "3,7" gives ["3","7"]. No trimming is done, so "3,
            // 7" would not match Identifier "7".
            if (!string.IsNullOrWhiteSpace(rankIdsString) && !string.IsNullOrEmpty(rankIdsString))
            {
                // Split keeps empty pieces, so a trailing comma as in "3," yields ["3", ""].
                return rankIdsString.Split(',').ToList();
            }
            return null;
        }
        /// <summary>
        /// Reads the IncludeExperiences record, which lists the ticked rank categories, for
        /// InitExperienceRankCategoryList.
        /// </summary>
        private List<string> GetSelectedRankCategoryList()
        {
            string rankIdsString = _defaultValueDetails.GetValue(
                 _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeExperiences]
                , GetSelectedVesTypeCode());
            // Uses the same comma-separated rule as the berth list. Null means no rank category is
            // pre-selected.
            if (!string.IsNullOrWhiteSpace(rankIdsString) && !string.IsNullOrEmpty(rankIdsString))
            {
                return rankIdsString.Split(',').ToList();
            }
            return null;
        }
        /// <summary>
        /// Disposes the old view models, then builds new ones from the cache and ticks those whose
        /// Identifier appears in the saved list. Setting IsSelected here does not mark dirty
        /// because _initialised is false.
        /// </summary>
        private void InitExperienceRankCategoryList(List<string> selectedRankCatIds)
        {
            // The old wrappers get Cleanup before the list is replaced.
            CleanupExperienceRankCategoryList();
            // With a null or empty cache, the list stays null after cleanup and no ticks are
            // applied. UpdateExperienceRankCategorySelectionCount then leaves the old count in
            // place.
            if (_rankCategoryLookupCache != null && _rankCategoryLookupCache.Any())
            {
                // Each wrapper shares the screen's NavigationContext and reports tick changes
                // through OnLookupSelectionChanged.
                ExperienceRankCategoryList = _rankCategoryLookupCache
                    .Select(lookup => new LookupViewModel(lookup, NavigationContext, OnLookupSelectionChanged)).ToList();
            }

            if (ExperienceRankCategoryList != null && selectedRankCatIds != null && selectedRankCatIds.Any())
            {
                // Matching is exact ordinal string equality on Identifier, and saved ids that
                // match nothing are ignored. Example: saved "2,5" against categories with
                // identifiers "1" to "5" ticks 2 and 5 and gives a count of 2.
                ExperienceRankCategoryList.Where(expRnk => selectedRankCatIds.Contains(expRnk.Identifier))
                                            .ToList().ForEach(exp => exp.IsSelected = true);
            }

            // The configuration is not updated here. InitOptimiserConfiguration passes the first
            // ticked category once the configuration exists.
            UpdateExperienceRankCategorySelectionCount();
        }
        private void InitBerthTypeList(List<string> selectedBerthTypeIds)
        {
            CleanupBerthTypeList();
            if (_berthTypesLookupCache != null && _berthTypesLookupCache.Any())
            {
                // Berth wrappers use the same callback, so berth ticks mark dirty only after
                // loading.
                BerthTypeList = _berthTypesLookupCache
                    .Select(lookup => new LookupViewModel(lookup, NavigationContext, OnLookupSelectionChanged)).ToList();
            }

            if (BerthTypeList != null && selectedBerthTypeIds != null && selectedBerthTypeIds.Any())
            {
                // Uses the same exact matching as the rank categories, and unmatched ids are
                // dropped.
                BerthTypeList.Where(berthTypes => selectedBerthTypeIds.Contains(berthTypes.Identifier))
                                            .ToList().ForEach(berth => berth.IsSelected = true);

            }
            // Recomputes the berth count after the list is rebuilt, including to zero matches. If
            // the cache is empty the list is null and the old count stays.
            OnBerthCheckUncheckedChanged();
        }

        /// <summary>
        /// The four options are fixed, and this same list also feeds the doc-lead-time,
        /// relief-rules and combine-experience selectors. CleanupOverridingOptionList also clears
        /// the dirty flag on every reinitialisation.
        /// </summary>
        private void InitOverridingOptionList(string selectedId)
        {
            CleanupOverridingOptionList();
			// New Lookup objects are built on every call. Each carries the enum key as Identifier,
			// which is saved and matched on load, and the enum description, which the option
			// setters compare against.
			OverridingOptionList = new List<Lookup>
			{
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.NoDefault),
					Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.NoDefault)
				},
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.MandatoryForJoin),
					Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.MandatoryForJoin)
				},
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.MandatoryForRelief),
					Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.MandatoryForRelief)
				},
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.MandatoryForJoinAndRelief),
					Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.MandatoryForJoinAndRelief)
				}

			};

			// The backing field is set directly to bypass the setter, so loading does not reset
			// the experience minimums. An unknown or missing saved id falls back to the first
			// option, NoDefault.
			_selectedOverridingOption = OverridingOptionList.FirstOrDefault(lookup => Equals(lookup.Identifier, selectedId)) ?? OverridingOptionList.FirstOrDefault() ;
            // Raised by hand because the backing field was assigned directly.
            // OnDefaultOverridingOptionChanged is not called here; InitOptimiserConfiguration
            // calls it once the new configuration exists.
            RaisePropertyChanged(() => SelectedOverridingOption);
		}

		/// <summary>
		/// Runs through the public setter while _initialised is false. When NoDefault is restored,
		/// the setter zeros DefaultDocLeadTime on the configuration that exists at this point.
		/// InitOptimiserConfiguration then replaces that configuration, so the new one takes the
		/// lead time from its stored record.
		/// </summary>
		private void InitDocLeadTimeOption(string selectedId)
		{
			if (OverridingOptionList != null && OverridingOptionList.Any())
			{
				// An unknown or missing saved id falls back to the first option, NoDefault.
				SelectedDocsLeadTimeOption = OverridingOptionList.FirstOrDefault(lookup => Equals(lookup.Identifier, selectedId)) ?? OverridingOptionList.FirstOrDefault();
			}
		}

		/// <summary>
		/// Goes through the public setter, which selects the first relief template or clears it.
		/// InitReliefRulesTemplate later replaces that pick with the saved template.
		/// </summary>
		private void InitReliefRuleOption(string selectedId)
		{
			if (OverridingOptionList != null && OverridingOptionList.Any())
			{
				SelectedReliefRulesOption = OverridingOptionList.FirstOrDefault(lookup => Equals(lookup.Identifier, selectedId))?? OverridingOptionList.FirstOrDefault();
            }
		}

        /// <summary>
        /// Also goes through the setter. Its first-entry picks for the template and oil matrix are
        /// overwritten by the two template inits that follow.
        /// </summary>
        private void InitCombineExpOption(string selectedId)
        {
            if (OverridingOptionList != null && OverridingOptionList.Any())
            {
                SelectedCombineExperiencesOption = OverridingOptionList.FirstOrDefault(lookup => Equals(lookup.Identifier, selectedId)) ?? OverridingOptionList.FirstOrDefault();
            }
        }

        /// <summary>
        /// An id with no matching template gives null, so the selection is cleared.
        /// </summary>
        private void InitReliefRulesTemplate(string selectedId)
        {
            // A null list skips the restore, so the option setter's choice stays. An empty list
            // yields null.
            if (ReliefRulesTemplateList != null)
            {
                // This overrides the first-template pick made by the relief-rules option setter
                // with the saved template, or null.
                SelectedReliefRulesTemplate = ReliefRulesTemplateList.FirstOrDefault(template => Equals(template.TemplateId, selectedId));
            }
        }

        /// <summary>
        /// Unlike the relief version, this also skips an empty list, where the option setter has
        /// already left the selection null.
        /// </summary>
        private void InitCombineEXPTemplate(string selectedId)
        {
            if (CombineExperienceTemplatesList != null && CombineExperienceTemplatesList.Any())
            {
                // An unmatched id clears the template, even when a Mandatory option left the list
                // enabled.
                SelectedCombineExperiencesTemplate = CombineExperienceTemplatesList.FirstOrDefault(template => Equals(template.TemplateId, selectedId));
            }
        }

        private void InitCombineEXPMatrixTemplate(string selectedId)
        {
            if (CombinedExpOilMatrixType != null && CombinedExpOilMatrixType.Any())
            {
                // Matched on Identifier; no match clears the oil matrix.
                SelectedCombineExperiencesOilMatrix = CombinedExpOilMatrixType.FirstOrDefault(type => Equals(type.Identifier, selectedId));
            }
        }

        /// <summary>
        /// Returns null for a null or unrecognised planning type. GetValue is then asked for a null
        /// vessel type code, and save filters details whose code equals null.
        /// </summary>
        private string GetSelectedVesTypeCode()
        {
            // Example: VesselPlanningType.General gives the key of
            // RunOptimiserDefaultValueVesType.General. Any value other than Operational or General
            // gives null, the same as a null type.
            return VesGenTypeEnum == null ?
                null : VesGenTypeEnum.Value == VesselPlanningType.Operational ?
                EnumsHelper.GetKeyValue(RunOptimiserDefaultValueVesType.Operational)
                : VesGenTypeEnum.Value == VesselPlanningType.General ?
                EnumsHelper.GetKeyValue(RunOptimiserDefaultValueVesType.General) : null;

        }

        /// <summary>
        /// Replaces the configuration view model and reads every attribute for the current vessel
        /// type. Nullable numeric results are kept as they are. Boolean results default to false.
        /// AgeRestrictionLimit defaults to 0.
        /// </summary>
        private void InitOptimiserConfiguration()
        {
            // The old configuration is unsubscribed and cleaned up before the new one is built.
            CleanupRunOptimiserRequestDetails();
            var vesTypeCode = GetSelectedVesTypeCode();
            // The lambda captures vesTypeCode, so every attribute below is read for the same
            // vessel type.
            Func<RunOptimiserDefaultValueAttribute, string> getDValueStringFunc = (attType) =>
                _defaultValueDetails.GetValue(_attributeIdByEnum[attType], vesTypeCode);
            // PropertyChanged is not yet subscribed while these initialisers run, so the
            // assignments do not call RaiseCommandChanges.
            RunOptimiserRequestDetails = new OptimiserConfigurationViewModel(NavigationContext, false)
            {
                DefaultDocLeadTime = getDValueStringFunc(RunOptimiserDefaultValueAttribute.DocsLeadTime).ToValue<int>(),
                COEOverInDays = getDValueStringFunc(RunOptimiserDefaultValueAttribute.COEOverDays).ToValue<int>(),
                COEUnderInDays = getDValueStringFunc(RunOptimiserDefaultValueAttribute.COEUnderDays).ToValue<int>(),
                IsIncludePoolAdherance = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludePoolAdherence).ToValue<bool>().GetValueOrDefault(),
                IncludeOptimiser = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeOptimize).ToValue<bool>().GetValueOrDefault(),
                IsIncludeIncompatibility = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeIncompatibility).ToValue<bool>().GetValueOrDefault(),
                WaitingPenaltyValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.WaitingPenaltyUnit).ToValue<double>(),
                IncludeOpenAndOpenEscCount = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeOpenAndOpenEsc).ToValue<int>(),
                IncludeSfCCount = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeSfC).ToValue<int>(),
                IncludeApplicantCount = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeApplicant).ToValue<int>(),
                WagesCostValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.CostOfWagesUnit).ToValue<double>().GetValueOrDefault(),
                RecruitmentCostFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.CostOfRecruitment).ToValue<double>(),
                TravelCostValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.CostOfTravelUnit).ToValue<double>().GetValueOrDefault(),
                EscalationCostFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.EscalationCostUnit).ToValue<double>(),
                VesselExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VesselExperience).ToValue<double>(),
                VesselExpMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VesselExperienceMin).ToValue<int>(),
                VMSExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VmsVerExperience).ToValue<double>(),
                VMSExperienceMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VmsVerExperienceMin).ToValue<int>(),
                ClientExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ClientExperience).ToValue<double>(),
                ClientExpMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ClientExperienceMin).ToValue<int>(),
                VesGenTypeExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VesGenTypeExperience).ToValue<double>(),
                VesGenTypeExpMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.VesGenTypeExperienceMin).ToValue<int>(),
                RankExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.RankCategoryExperience).ToValue<double>(),
                RankExpMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.RankCategoryExperienceMin).ToValue<int>(),
                EngineCategoryExperienceFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.EngineCategoryExperience).ToValue<double>(),
                EngineCategoryExpMinimumValue = getDValueStringFunc(RunOptimiserDefaultValueAttribute.EngineCategoryExperienceMin).ToValue<int>(),
                IsMatchBudgetedNationality = getDValueStringFunc(RunOptimiserDefaultValueAttribute.MatchBudgetNationality).ToValue<bool>().GetValueOrDefault(),
                MatchBudgetedNationalityFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.MatchBudgetNationalityFactor).ToValue<double>(),
                IsConsiderForOneUpRank = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ConsiderForOneUpRank).ToValue<bool>().GetValueOrDefault(),
                ConsiderForOneUpRankFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ConsiderForOneUpRankFactor).ToValue<double>(),
                IsConsiderForOneDownRank = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ConsiderForOneDownRank).ToValue<bool>().GetValueOrDefault(),
                ConsiderForOneDownRankFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.ConsiderForOneDownRankFactor).ToValue<double>(),
                IsPairedSeafarer = getDValueStringFunc(RunOptimiserDefaultValueAttribute.PairedSeafarer).ToValue<bool>().GetValueOrDefault(),
                PairedSeafarerFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.PairedSeafarerFactor).ToValue<double>(),
                CrewChangePenaltyFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.CrewChangePenaltyFactor).ToValue<double>(),
                COEOverPenaltyFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.COEOverFactor).ToValue<double>(),
                COEUnderPenaltyFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.COEUnderFactor).ToValue<double>(),
                PreferenceFactorBonusFactor = getDValueStringFunc(RunOptimiserDefaultValueAttribute.PreferenceFactorBonusFactor).ToValue<double>(),
                IncludeTPACrew = getDValueStringFunc(RunOptimiserDefaultValueAttribute.IncludeTPACrew).ToValue<bool>().GetValueOrDefault(),
                AgeRestrictionLimit = getDValueStringFunc(RunOptimiserDefaultValueAttribute.AgeRestrictionLimit).ToValue<int>() ?? 0
            };
            // Passes on only the first ticked rank category, even when several are ticked.
            if (SelectedRankCategoryExperienceCount > 0 && ExperienceRankCategoryList != null)
            {
                RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(ExperienceRankCategoryList
                    .FirstOrDefault(lookup => lookup.IsSelected));
            }

            // Applies the same rule as the SelectedOverridingOption setter. The handler call that
            // follows skips its resets because _initialised is still false here.
            RunOptimiserRequestDetails.DefaultOverridingOption = _selectedOverridingOption != null &&
                Equals(_selectedOverridingOption.Identifier,
                    EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.NoDefault))
                ? _selectedOverridingOption
                : null;
            OnDefaultOverridingOptionChanged();

			// Resetting validation and the dirty baseline comes last, so the values assigned above
			// count as the clean state. The handler is unsubscribed again in
			// CleanupRunOptimiserRequestDetails.
			RunOptimiserRequestDetails.ResetValidationForMaintainer();
            RunOptimiserRequestDetails.PropertyChanged += OnPropertyChanged;
			RunOptimiserRequestDetails.SetStartMarkDirty();
		}
        /// <summary>
        /// Refreshes command state on any configuration property change. It does not call
        /// AddIsDirty itself.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// With none ticked the configuration receives null. Otherwise it receives the first ticked
        /// category.
        /// </summary>
        private void OnExperienceRankCategorySelectionChanged()
        {
            // Updated first, so the bound count is current even when no configuration exists yet.
            UpdateExperienceRankCategorySelectionCount();

            if (ExperienceRankCategoryList != null && RunOptimiserRequestDetails != null)
            {
                // Example: with the second and fourth categories ticked, the configuration
                // receives the second.
                if (ExperienceRankCategoryList.Any(x => x.IsSelected))
                {
                    RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(
                    ExperienceRankCategoryList.FirstOrDefault(x => x.IsSelected));
                }
                else
                {
                    RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(null);
                }
            }
        }

        private void UpdateExperienceRankCategorySelectionCount()
        {
            if (ExperienceRankCategoryList != null)
            {
                SelectedRankCategoryExperienceCount = ExperienceRankCategoryList.Count(lookup => lookup.IsSelected);
            }
        }

        /// <summary>
        /// Berth ticks feed only this count and, on save, the GetFormattedString call over
        /// BerthTypeList. The configuration never sees them.
        /// </summary>
        private void OnBerthCheckUncheckedChanged()
        {
            if (BerthTypeList != null)
            {
                SelectedIncludeBerthCount = BerthTypeList.Count(lookup => lookup.IsSelected);
            }
        }

		#endregion

		#region Lookup Async Methods

		private async Task SetRankCategoryListAsync(CancellationToken token)
        {
            // Rank categories are fetched once and reused on later refreshes until Cleanup clears
            // them.
            if(_rankCategoryLookupCache == null)
            {
                // The busy call is undone in finally, so it is released whether the fetch
                // completes, is cancelled or throws. The other loaders and the save follow the
                // same pattern.
                AddIsBusy();
                try
                {
                    // A cancelled fetch leaves the cache null, so the next refresh tries again.
                    _rankCategoryLookupCache = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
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
        /// <summary>
        /// Cached in the same way as the rank categories.
        /// </summary>
        private async Task SetBerthTypeListAsync(CancellationToken token)
        {
            if (_berthTypesLookupCache == null)
            {
                AddIsBusy();
                try
                {
                    _berthTypesLookupCache = await VMService.DataService.CrewingDataserviceAPI.GetCrewBerthTypes(token);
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

        /// <summary>
        /// Fetched on every refresh, unlike the lookup caches, so a reload after saving reads the
        /// values just written.
        /// </summary>
        private async Task SetDefaultValueDetailsAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled fetch keeps the previous list.
                _defaultValueDetails = await VMService.DataService.CrewingDataserviceAPI.GetRunOptimiserDefaultValueDetails(token);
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
        /// Cancellation is swallowed and leaves sucessful false, so a cancelled save shows the
        /// error alert. Other exceptions propagate into a discarded task.
        /// </summary>
        private async Task SaveRunOptimiserDefaultValueDetailsAsync(CancellationToken token)
        {
            // The records are built before any await, so they capture the screen as it was when
            // Save ran.
            var defaultValueDetails = GetDefaultValuesForSave();
            var sucessful = false;
            AddIsBusy();
            try
            {
                // The service reports success as a boolean. False takes the error branch, as a
                // cancellation does.
                sucessful = await VMService.DataService.CrewingDataserviceAPI.SaveRunOptimiserDefaultValueDetails(defaultValueDetails, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (sucessful)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Default value details updated successfully.");
                // A successful save reloads from the service through Cancel, which also clears the
                // dirty state.
                Cancel();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while updating Default value details");
            }
        }

        /// <summary>
        /// Returns false when there is no NavigationContext.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Validate runs on the configuration only; option and template selections are not checked
        /// here.
        /// </summary>
        private void Save()
        {

            // Nothing is sent when validation fails. A new save cancels any in-flight refresh or
            // save that shares the token.
            if (RunOptimiserRequestDetails != null && RunOptimiserRequestDetails.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Not awaited. The async method reports its own outcome through the alerts.
                var _ = SaveRunOptimiserDefaultValueDetailsAsync(token);

            }
        }

        private void Cancel()
        {
            // Not awaited. RefreshAsync(null) cancels whatever is in flight, including a save, and
            // then reloads.
            var _ = RefreshAsync(null);
        }

        #endregion

        #region Save Details Mapping

        /// <summary>
        /// Only records that already exist for this vessel type are sent, each as a clone with its
        /// value replaced. An attribute with no stored record is never created.
        /// </summary>
        private List<RunOptimiserDefaultValueDetail> GetDefaultValuesForSave()
        {
            // Uses the same vessel type code as loading, so records of the other type are never
            // sent.
            var vesTypeCode = GetSelectedVesTypeCode();
            var details = RunOptimiserRequestDetails.Entity;
            var result = new List<RunOptimiserDefaultValueDetail>();
            // Example: if 40 records are loaded, 20 with the Operational code and 20 with the
            // General code, saving Operational sends 20 updated clones. Equals compares the codes
            // by value.
            foreach (var dvf in _defaultValueDetails.Where(dvf => Equals(dvf.VesTypeCode, vesTypeCode)).ToList())
            {
                result.Add(UpdatedDetails(dvf.GetClone()));
            }

            return result;
        }

        /// <summary>
        /// Maps each record to its screen value by attribute id. An id not listed here keeps its
        /// loaded value. Booleans are written upper-case, for example true gives "TRUE".
        /// </summary>
        private RunOptimiserDefaultValueDetail UpdatedDetails(RunOptimiserDefaultValueDetail dvfDetail)
        {
            // Branches are tested in order and the first matching attribute id wins. A null record
            // falls through every branch and is returned as null.
            if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.DocsLeadTime])
            {
                // Numeric values go through ExtensionMethods.ToString, which receives the nullable
                // results kept on load.
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.DefaultDocLeadTime);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.COEOverDays])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.COEOverInDays);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.COEUnderDays])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.COEUnderInDays);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludePoolAdherence])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsIncludePoolAdherance.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeOptimize])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IncludeOptimiser.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeIncompatibility])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsIncludeIncompatibility.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.WaitingPenaltyUnit])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.WaitingPenaltyValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeOpenAndOpenEsc])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.IncludeOpenAndOpenEscCount);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeSfC])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.IncludeSfCCount);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeApplicant])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.IncludeApplicantCount);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CostOfWagesUnit])
            {
                // These two values use plain ToString, not ExtensionMethods.ToString, because they
                // were made non-nullable on load.
                dvfDetail.Value = RunOptimiserRequestDetails.WagesCostValue.ToString();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CostOfRecruitment])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.RecruitmentCostFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CostOfTravelUnit])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.TravelCostValue.ToString();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.EscalationCostUnit])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.EscalationCostFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VesselExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VesselExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VesselExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VesselExpMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VmsVerExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VMSExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VmsVerExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VMSExperienceMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ClientExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.ClientExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ClientExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.ClientExpMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VesGenTypeExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VesGenTypeExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.VesGenTypeExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.VesGenTypeExpMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.RankCategoryExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.RankExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.RankCategoryExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.RankExpMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.EngineCategoryExperience])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.EngineCategoryExperienceFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.EngineCategoryExperienceMin])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.EngineCategoryExpMinimumValue);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.MatchBudgetNationality])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsMatchBudgetedNationality.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.MatchBudgetNationalityFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.MatchBudgetedNationalityFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ConsiderForOneUpRank])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsConsiderForOneUpRank.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ConsiderForOneUpRankFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.ConsiderForOneUpRankFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ConsiderForOneDownRank])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsConsiderForOneDownRank.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ConsiderForOneDownRankFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.ConsiderForOneDownRankFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.PairedSeafarer])
            {
                dvfDetail.Value = RunOptimiserRequestDetails.IsPairedSeafarer.ToString().ToUpper();
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.PairedSeafarerFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.PairedSeafarerFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CrewChangePenaltyFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.CrewChangePenaltyFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.COEOverFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.COEOverPenaltyFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.COEUnderFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.COEUnderPenaltyFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.PreferenceFactorBonusFactor])
            {
                dvfDetail.Value = ExtensionMethods.ToString(RunOptimiserRequestDetails.PreferenceFactorBonusFactor);
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.JoinOpenRLOverrideOption])
            {
                // Written as the option's Identifier, which InitOverridingOptionList matches on
                // load.
                dvfDetail.Value = SelectedOverridingOption?.Identifier;
            }
            else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CrewBerthType])
            {
                // Berth and rank-category selections are written back through GetFormattedString,
                // to be parsed by the comma-split on the next load.
                dvfDetail.Value = BerthTypeList.GetFormattedString();
            }
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeExperiences])
			{
				// Rank-category ticks are saved as one formatted string under IncludeExperiences.
				// All ticked categories are written, not only the single category passed to the
				// configuration.
				dvfDetail.Value = ExperienceRankCategoryList.GetFormattedString();
			}
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.ReliefRulesRetiredCrew])
			{
                // Saved as the option's Identifier. With NoDefault this is the NoDefault key, and
                // the relief template record is then written as null.
                dvfDetail.Value = SelectedReliefRulesOption?.Identifier;
			}
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.DefaultTemplateReliefRules])
			{
                // A cleared template, as after NoDefault, saves a null Value.
                dvfDetail.Value = SelectedReliefRulesTemplate?.TemplateId;
			}
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombineExperiences])
			{
                dvfDetail.Value = SelectedCombineExperiencesOption?.Identifier;
			}
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.DefaultTemplateCombineExperience])
			{
                dvfDetail.Value = SelectedCombineExperiencesTemplate?.TemplateId;
			}
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombineExperiencesOilMatrixType])
			{
                dvfDetail.Value = SelectedCombineExperiencesOilMatrix?.Identifier;
            }
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.DocsLeadTimeOption])
			{
                // Only the option is written here. The number goes to the DocsLeadTime record, and
                // it is zero after NoDefault was chosen.
                dvfDetail.Value = SelectedDocsLeadTimeOption?.Identifier;
            }

			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.AgeRestrictionLimit])
            {
                // Example: a limit of 65 is written as "65".
                dvfDetail.Value = Convert.ToString(RunOptimiserRequestDetails.AgeRestrictionLimit);
            }
			else if (dvfDetail != null && dvfDetail.RvhId == _attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeTPACrew])
           {
                dvfDetail.Value = RunOptimiserRequestDetails.IncludeTPACrew.ToString().ToUpper();
            }

            return dvfDetail;
        }

		#endregion

		#region Cleanups

		/// <summary>
		/// Marks the lookup dirty only after initialisation, so ticks restored during load are
		/// ignored.
		/// </summary>
		private void OnLookupSelectionChanged(LookupViewModel lookup)
        {
            // A null lookup is ignored. The dirty call goes to the lookup's own AddIsDirty, not to
            // this view model's.
            if (lookup != null && _initialised)
            {
                lookup.AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Maps every enum value to its key string. Duplicate keys would throw in ToDictionary.
        /// </summary>
        public static Dictionary<T, string> GetDictionaryByEnum<T>() where T : struct, IConvertible
        {
            // Enum.GetValues throws for a T that is not an enum, which the generic constraint
            // alone does not rule out. Example: an enum with three values gives three entries,
            // each keyed by its value.
            return Enum.GetValues(typeof(T)).OfType<T>().ToDictionary(obj => obj, obj => EnumsHelper.GetKeyValue(obj));
        }

        private async Task SetCombinedExpOilMatrixTypesAsync(CancellationToken token)
        {
            // Fetched only while empty. An empty service result is fetched again on the next
            // refresh.
            if (CombinedExpOilMatrixType == null || !CombinedExpOilMatrixType.Any())
            {
                AddIsBusy();
                try
                {
                    // Assigned through the property, so the view sees the new list at once.
                    CombinedExpOilMatrixType = await VMService.DataService.CrewingDataserviceAPI.GetCrewExpMatrixTypeLookups(token);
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

        /// <summary>
        /// Templates are fetched on every refresh, unlike the cached lookups.
        /// </summary>
        private async Task SetReliefRuleTemplateAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled fetch keeps the previous list.
                ReliefRulesTemplateList = await VMService.DataService.CrewingDataserviceAPI.GetCrwReliefRulesHdrTemplates(true, null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SetCombineExperienceTemplateAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Handled in the same way as the relief templates.
                CombineExperienceTemplatesList = await VMService.DataService.CrewingDataserviceAPI.GetCrwCombinedExpTemplates(true, null, token);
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
        /// The flag is set first. The two nulling setters mark dirty only if they change a value
        /// and _initialised is true.
        /// </summary>
        private void DisableCombinedExperienceTemplateList()
        {
			IsEnableCombinedExpTemplateList = false;
            SelectedCombineExperiencesTemplate = null;
            SelectedCombineExperiencesOilMatrix = null;
        }

        private void SetAndEnableCombinedExperienceTemplateList()
        {
            // A null or empty list gives a null selection, and the list is still enabled
            // afterwards.
            SelectedCombineExperiencesOilMatrix = CombinedExpOilMatrixType != null ? CombinedExpOilMatrixType.FirstOrDefault() : null;
            SelectedCombineExperiencesTemplate = CombineExperienceTemplatesList != null ? CombineExperienceTemplatesList.FirstOrDefault() : null;
            IsEnableCombinedExpTemplateList = true;
        }

        private void SetAndEnableReliefruleTemplateList()
        {
            IsEnableReliefRuleTemplateList = true;
            // The list is enabled before the pick, the reverse order of the combined-experience
            // helper. A null or empty list gives a null template.
            SelectedReliefRulesTemplate = ReliefRulesTemplateList != null ? ReliefRulesTemplateList.FirstOrDefault() : null;
        }

        /// <summary>
        /// If the template list is null the list stays enabled and the selection is kept.
        /// </summary>
        private void DisableReliefruleTemplateList()
        {
            if(ReliefRulesTemplateList != null)
            {
                IsEnableReliefRuleTemplateList = false;
                SelectedReliefRulesTemplate = null;
            }
        }

		/// <summary>
		/// Both computed flags get change notices on every call, because no setter raises them. The
		/// resets happen only after loading.
		/// </summary>
		private void OnDefaultOverridingOptionChanged()
        {
            RaisePropertyChanged(() => IsOverrideExpDefault);
            RaisePropertyChanged(() => IsOverrideExpNotDefault);
            if(_initialised)
            {
                if(RunOptimiserRequestDetails != null)
                {
                    // Zeroing goes through the configuration's setters, so each one raises
                    // PropertyChanged and the subscribed OnPropertyChanged refreshes command
                    // state.
                    RunOptimiserRequestDetails.VesselExpMinimumValue = 0;
                    RunOptimiserRequestDetails.VMSExperienceMinimumValue = 0;
                    RunOptimiserRequestDetails.ClientExpMinimumValue = 0;
                    RunOptimiserRequestDetails.VesGenTypeExpMinimumValue = 0;
                    RunOptimiserRequestDetails.RankExpMinimumValue = 0;
                    RunOptimiserRequestDetails.EngineCategoryExpMinimumValue = 0;
                }

                if(ExperienceRankCategoryList != null)
                {
                    ExperienceRankCategoryList.ForEach(rankCat => rankCat.IsSelected = false);
                    // After the ticks are cleared, this pushes a null category to the
                    // configuration and drops the count to zero.
                    OnExperienceRankCategorySelectionChanged();
                }
            } 
        }

		/// <summary>
		/// Each wrapper gets Cleanup, then the list is emptied and the property is set to null,
		/// which notifies the view.
		/// </summary>
		private void CleanupExperienceRankCategoryList()
        {
            if (ExperienceRankCategoryList != null)
            {
                ExperienceRankCategoryList.ForEach(lookup => lookup.Cleanup());
                ExperienceRankCategoryList.Clear();
                ExperienceRankCategoryList = null;
            }
        }

        private void CleanupBerthTypeList()
        {
            if (BerthTypeList != null)
            {
                BerthTypeList.ForEach(lookup => lookup.Cleanup());
                BerthTypeList.Clear();
                BerthTypeList = null;
            }
        }

        /// <summary>
        /// ClearIsDirty runs even when the list is already null, so every InitOverridingOptionList
        /// starts clean.
        /// </summary>
        private void CleanupOverridingOptionList()
        {
            if (OverridingOptionList != null)
            {
                OverridingOptionList.Clear();
                OverridingOptionList = null;
            }
			ClearIsDirty();
        }

        private void CleanupRunOptimiserRequestDetails()
        {
            if(RunOptimiserRequestDetails != null)
            {
                RunOptimiserRequestDetails.PropertyChanged -= OnPropertyChanged;
                RunOptimiserRequestDetails.Cleanup();
                RunOptimiserRequestDetails = null;
            }
        }

        /// <summary>
        /// The selected-value setters after the lists are cleared run with _initialised still true,
        /// so they may mark the screen dirty as it is torn down.
        /// </summary>
        public override void Cleanup()
        {

            // The command fields are dropped so that a reused instance builds new commands on next
            // access.
            _saveCommand = null;
            _cancelCommand = null;
            _experienceRankCategorySelectionCommand = null;
            _berthCheckUncheckedCommand = null;
            CleanupExperienceRankCategoryList();
            CleanupBerthTypeList();
            CleanupOverridingOptionList();
            CleanupRunOptimiserRequestDetails();
            // Caches are cleared so that a later RefreshAsync fetches every lookup again.
            if (_berthTypesLookupCache != null)
            {
                _berthTypesLookupCache.Clear();
                _berthTypesLookupCache = null;
            }
            if(_rankCategoryLookupCache != null)
            {
                _rankCategoryLookupCache.Clear();
                _rankCategoryLookupCache = null;
            }
            if(_attributeIdByEnum != null)
            {
                _attributeIdByEnum.Clear();
                _attributeIdByEnum = null;
            }
            if(_defaultValueDetails != null)
            {
                _defaultValueDetails.Clear();
                _defaultValueDetails = null;
            }
            if(ReliefRulesTemplateList != null)
            {
                ReliefRulesTemplateList.Clear();
                ReliefRulesTemplateList = null;
            }
            if (CombineExperienceTemplatesList != null)
            {
                CombineExperienceTemplatesList.Clear();
                CombineExperienceTemplatesList = null;
            }
            if (CombinedExpOilMatrixType != null)
            {
                CombinedExpOilMatrixType.Clear();
                CombinedExpOilMatrixType = null;
            }
            if (SelectedReliefRulesOption != null)
            {
                // With a null value the option setter skips its template handling, so only the
                // stored value changes.
                SelectedReliefRulesOption = null;
            }
            if (SelectedCombineExperiencesOption != null)
            {
                SelectedCombineExperiencesOption = null;
            }
            SelectedCombineExperiencesOilMatrix = null;
            SelectedReliefRulesTemplate = null;
            SelectedCombineExperiencesTemplate = null;
            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
		#endregion
	}
}
