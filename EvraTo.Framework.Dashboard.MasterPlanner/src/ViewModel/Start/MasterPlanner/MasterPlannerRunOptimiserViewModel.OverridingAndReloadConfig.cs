/*
 * Loads the lookup and master data that the optimiser run screen offers, and restores a saved
 * optimiser request onto that screen. Every remote call sits between AddIsBusy and RemoveIsBusy,
 * and the release happens in a finally block. A cancelled call is swallowed, so its target
 * property is left empty or keeps its earlier value. To reload, the stored request parameters are
 * fetched by _requestId and parsed from JSON into an OptimiserConfiguration, which
 * RemainingSetForReload then copies onto the screen's selectable lists. Those lists must be filled
 * before the reload runs, because any list that is null at that point is skipped silently. The
 * template helpers work in pairs: one enables a list and selects its first entry, and the other
 * disables the list and clears its selection.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    using CommonServiceLocator;
    using Unity;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Module.View;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Source;
    using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;

    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
        #region Overriding Option
        /// <summary>
        /// Rebuilds the experience override lookup with four entries in a fixed order: NotOverride,
        /// Vessel, VesselType and Client. Each entry's Identifier is the enum key value and its
        /// Description is the enum description. Unlike the berth variant below, this method selects
        /// nothing.
        /// </summary>
        private void GetOverridingOptionList()
        {
            // A non-empty list is cleared in place, so the same instance stays bound. A null or
            // empty list is replaced by a new instance.
            if (OverridingOptionList != null && OverridingOptionList.Any())
            {
                OverridingOptionList.Clear();
            }
            else
            {
                OverridingOptionList = new System.Collections.Generic.List<DataServices.Shared.Contracts.Common.Lookup>();
            }

            // Not Override
            OverridingOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.NotOverride),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.NotOverride)
            });

            // Vessel
            OverridingOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.Vessel),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.Vessel)
            });

            // Vessel Type
            OverridingOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.VesselType),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.VesselType)
            });

            // Client
            OverridingOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.Client),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.Client)
            });
        }
        #endregion Overriding Option

        #region Overriding Berth Attribute Option
        /// <summary>
        /// Builds the two-entry berth attribute override lookup (NotOverride, then VesselType) and
        /// selects the first entry. RemainingSetForReload may later replace that selection with the
        /// one stored in a configuration.
        /// </summary>
        private void GetOverridingBerthAttributeOptionList()
        {
            if (OverridingBerthAttributeOptionList != null && OverridingBerthAttributeOptionList.Any())
            {
                OverridingBerthAttributeOptionList.Clear();
            }
            else
            {
                OverridingBerthAttributeOptionList = new System.Collections.Generic.List<DataServices.Shared.Contracts.Common.Lookup>();
            }

            // Not Override
            OverridingBerthAttributeOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.NotOverride),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.NotOverride)
            });

            // Vessel Type
            OverridingBerthAttributeOptionList.Add(new DataServices.Shared.Contracts.Common.Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.VesselType),
                Description = EnumsHelper.GetDescription(OptimiserOverrideExperienceType.VesselType)
            });

            // FirstOrDefault yields NotOverride because it is added first, so a freshly built list
            // defaults to no override.
            SelectedBerthOverriddingOption = OverridingBerthAttributeOptionList.FirstOrDefault();
        }
        #endregion Overriding Berth Attribute Option

        #region Berth Type Master Data
        /// <summary>
        /// Fills BerthTypeList with the crew berth types, each wrapped in a LookupViewModel with
        /// null extra arguments.
        /// </summary>
        private async Task GetBerthTypeList(CancellationToken token)
        {
            System.Collections.Generic.List<DataServices.Shared.Contracts.Common.Lookup> berthTypeList = null;
            // The collection is emptied before the fetch, so a cancelled or empty result leaves an
            // empty list rather than stale items.
            if (BerthTypeList != null && BerthTypeList.Any())
            {
                BerthTypeList.Clear();
            }
            else
            {
                BerthTypeList = new SpecialisedObservableCollection<LookupViewModel>();
            }
            // Only OperationCanceledException is caught. Any other exception still runs
            // RemoveIsBusy in finally and then propagates to the caller.
            this.AddIsBusy();
            try
            {
                berthTypeList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewBerthTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // berthTypeList stays null when the call is cancelled, so nothing is added in that
            // case.
            if (berthTypeList != null && berthTypeList.Any())
            {
                BerthTypeList.AddRange(berthTypeList.Select(x => new LookupViewModel(x, null, null)).ToList());
            }
        }

        /// <summary>
        /// Sets the number of selected berth types.
        /// </summary>
        private void SetBerthSelection()
        {
            BerthTypeList.SelectedItemCount = 0;
            if (BerthTypeList != null && BerthTypeList.Any())
            {
                // Counts the ticked berth types; for example, 3 ticked out of 10 gives 3. The
                // filter is marked as changed only when the list has items, so an empty list
                // leaves _isFilterChanged as it was.
                BerthTypeList.SelectedItemCount = BerthTypeList.Where(x => x.IsSelected).Count();
                _isFilterChanged = true;
            }
        }


        #endregion Berth Type Master Data

        #region Berth Attribute Details Tree 

        /// <summary>
        /// Get Berth Attribute Details for Tree View
        /// </summary>
        private async Task GetBerthAttributeTreeDetails(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call falls through the empty check below and
            // leaves BerthAttributeListDetails with its previous contents.
            System.Collections.Generic.List<BerthAttributeDetail> tempBerthAttributeDetails = new System.Collections.Generic.List<BerthAttributeDetail>();
            this.AddIsBusy();
            try
            {
                // Passes null and false as the first two arguments, exactly as given here.
                tempBerthAttributeDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetBerthAttributeDetails(null, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (tempBerthAttributeDetails != null && tempBerthAttributeDetails.Any())
            {
                BerthAttributeListDetails = new System.Collections.Generic.List<Common.Module.ViewModelBase.BerthAttributeDetailViewModel>();
                // Replaces the whole list with new view models built with NavigationContext and
                // false. Any BerthAttributeValue flags set earlier are lost, so this must run
                // before RemainingSetForReload sets them again from a configuration.
                BerthAttributeListDetails = tempBerthAttributeDetails.Select(x => new Common.Module.ViewModelBase.BerthAttributeDetailViewModel(x, NavigationContext, false)).ToList();
            }
        }

        #endregion Berth Attribute Details Tree 

        #region Re Load Config
        /// <summary>
        /// Does nothing unless _requestId holds non-blank text, so a new, non-reloaded run skips
        /// all of this.
        /// </summary>
        private async Task SetReloadConfigurationAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_requestId))
            {
                OptimiserRequestParameterDetails result = null;
                this.AddIsBusy();
                try
                {
                    // On cancellation, result stays null and the whole restore below is skipped.
                    result = await this.VMService.DataService.CrewingDataserviceAPI.GetRequestParametersDetailsById(_requestId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Parsing happens only for non-blank RequestParameter text. JsonConvert throws on
                // malformed JSON, and that exception propagates because this code is outside the
                // try block.
                if (result != null && !string.IsNullOrWhiteSpace(result.RequestParameter))
                {
                    OptimiserConfiguration optimiserConfiguration = JsonConvert.DeserializeObject<OptimiserConfiguration>(result.RequestParameter);

                    // Set Vessel Type Base on Optimiser Configuration
                    SetVesselType(optimiserConfiguration.VesselMainType.HasValue ? optimiserConfiguration.VesselMainType.Value : VesselPlanningType.Cargo);
                    // Built after SetVesselType has run. A configuration without VesselMainType
                    // falls back to Cargo for that call.
                    RunOptimiserRequestDetails = new Common.Module.ViewModelBase.OptimiserConfigurationViewModel(optimiserConfiguration,NavigationContext, false);

                    // Copies the remaining values onto the screen lists. This needs those lists,
                    // and BerthAttributeListDetails, to be loaded already.
                    RemainingSetForReload(optimiserConfiguration);

                }
            }
        }

        /// <summary>
        /// Applies a stored configuration in two tiers. Dates, solve type, statuses, berth
        /// overrides and attributes, and the historical experience choice are restored on every
        /// reload. The planning horizon, department, rank category, rank, vessel type and
        /// empty-berth settings are restored only when _isReRunOptimiser is set.
        /// </summary>
        private void RemainingSetForReload(OptimiserConfiguration configuration)
        {
            if (configuration != null)
            {
                #region Set Scene Associates With Generation type

                // Set Mobilisation Date
                if (configuration.PlanningDate > DateTime.Now)
                {
                    // Only a planning date later than now is restored. A past date leaves the
                    // current MobilisationDate unchanged.
                    MobilisationDate = configuration.PlanningDate;
                }
                IncludeOptimiser = configuration.IncludeOptimiser;
                // Writes the backing field directly and raises the change notification by hand, so
                // any logic in the VesGenTypeEnum setter does not run.
                _vesGenTypeEnum = configuration.VesselMainType;
                RaisePropertyChanged(() => VesGenTypeEnum);
                // Converts the stored solve type to MasterPlannerSolveType by passing its string
                // form to GetEnumById.
                SolveTypeEnum = configuration.SolveType.ToString().GetEnumById<MasterPlannerSolveType>();
                if (CrewPlanningStatusList != null && configuration.PlanningStatusList != null && configuration.PlanningStatusList.Any())
                {
                    // Every status lookup is set to whether its Identifier appears in the stored
                    // list, so statuses not in the list are deselected. When the stored list is
                    // null or empty, this whole block is skipped and the current selection stays.
                    CrewPlanningStatusList.ToList().ForEach(lookup => lookup.IsSelected = configuration.PlanningStatusList.Contains(lookup.Identifier));
                    CrewPlanningStatusList.SelectedItemCount = CrewPlanningStatusList.Where(x => x.IsSelected).Count();
                }
                #endregion

                #region Overide Berth Attribute Logic.

                // The berth override is replaced only for values other than NotOverride, since the
                // list builder already selects NotOverride.
                if (OverridingBerthAttributeOptionList != null && OverridingBerthAttributeOptionList.Any() && configuration.BerthAttributeOverrideType != (int)OptimiserOverrideExperienceType.NotOverride)
                {
                    // Matches Identifier against the string form of the stored override type. If
                    // no entry matches, FirstOrDefault returns null and the selection becomes
                    // null.
                    SelectedBerthOverriddingOption = OverridingBerthAttributeOptionList.FirstOrDefault(x => Equals(x.Identifier, configuration.BerthAttributeOverrideType.ToString()));
                }

                #endregion Overide Berth Attribute Logic.

                #region Berth Attribute  Logic.

                if (BerthAttributeListDetails != null && configuration.BerthAttributeTypeId != null && configuration.BerthAttributeTypeId.Any())
                {
                    // Only sets the listed attribute types to true and never clears the others.
                    // This relies on the list having just been rebuilt by
                    // GetBerthAttributeTreeDetails.
                    BerthAttributeListDetails.Where(x => configuration.BerthAttributeTypeId.Contains(x.AttributeTypeId)).ToList().ForEach(x => x.BerthAttributeValue = true);
                }

                #endregion Berth Attribute  Logic.

                #region Experience Based on Historical Vessel Type 
                if (HistoricalExpTypeList != null)
                {
                    // Maps the stored flag to one of two fixed identifiers, "ConsiderLastXMonths"
                    // or "ConsiderAll". If that identifier is missing from the list, the selection
                    // becomes null.
                    SelectedHistoricalExpType = configuration.IsVesselTypeExpForLastXMonths ? HistoricalExpTypeList.Where(x => x.Identifier == "ConsiderLastXMonths").Select(x => x.Identifier).FirstOrDefault()
                        : HistoricalExpTypeList.Where(x => x.Identifier == "ConsiderAll").Select(x => x.Identifier).FirstOrDefault();
                }
                #endregion Experience Based on Historical Vessel Type

                #region Reload RQ Settings

                if (_isReRunOptimiser)
                {
                    #region Planning Horizon
                    // Clears the horizon length before the stored start and end dates are applied.
                    PlanningHorizonInDays = null;
                    // A past start date leaves ReliefStartDate as it was, while a past end date
                    // falls back to today. For example, a stored end date of yesterday sets
                    // ReliefEndDate to today at midnight.
                    if (configuration.ReliefStartDate > DateTime.Now)
                    {
                        ReliefStartDate = configuration.ReliefStartDate;
                    }

                    if (configuration.ReliefEndDate > DateTime.Now)
                    {
                        ReliefEndDate = configuration.ReliefEndDate;
                    }
                    else
                    {
                        ReliefEndDate = DateTime.Today;
                    }
                    #endregion Planning Horizon

                    #region  Department

                    if (configuration.DepartmentIdList != null && configuration.DepartmentIdList.Any() && DepartmentsList != null)
                    {
                        // Uses the same pattern as the statuses: each department is selected only
                        // if its Identifier is stored, and the selected count is then recomputed.
                        DepartmentsList.ToList().ForEach(x => { x.IsSelected = configuration.DepartmentIdList.Contains(x.Identifier); });
                        DepartmentsList.SelectedItemCount = DepartmentsList.Count(x => x.IsSelected);
                    }
                    #endregion Department

                    #region  RankCategory

                    if (configuration.CategoryIdList != null && configuration.CategoryIdList.Any() && RankCategorysList != null)
                    {
                        RankCategorysList.ToList().ForEach(rankCategory => { rankCategory.IsSelected = configuration.CategoryIdList.Contains(rankCategory.Identifier); });
                        RankCategorysList.SelectedItemCount = RankCategorysList.Count(x => x.IsSelected);
                    }
                    #endregion RankCategory

                    #region Rank

                    if (configuration.RankIdList != null && configuration.RankIdList.Any() && FilteredRankList != null)
                    {
                        // Ranks are matched by RankId rather than by Identifier. Only
                        // FilteredRankList is touched, so ranks outside the current filter keep
                        // their state.
                        FilteredRankList.ToList().ForEach(ranks => { ranks.IsSelected = configuration.RankIdList.Contains(ranks.RankId); });
                        FilteredRankList.SelectedItemCount = FilteredRankList.Count(x => x.IsSelected);
                    }
                    #endregion Rank

                    #region Vessel Type

                    if (configuration.VesselTypeList != null && configuration.VesselTypeList.Any() && VesselTypesList != null)
                    {
                        VesselTypesList.ToList().ForEach(vessel => { vessel.IsSelected = configuration.VesselTypeList.Contains(vessel.Identifier); });
                        VesselTypesList.SelectedItemCount = VesselTypesList.Count(x => x.IsSelected);
                    }
                    #endregion Vessel Type

                    // Copied on re-runs only. A plain reload keeps the current IncludeEmptyBerth
                    // value.
                    IncludeEmptyBerth = configuration.IncludeEmptyBerth;
                }

                #endregion Reload RQ Settings
            }
        }

        #endregion Re Load Config
        #region Get and Set  CombinedExpOilMatrixTypes
        private async Task SetCombinedExpOilMatrixTypesAsync(CancellationToken token)
        {
            // Fetches only when the list is null or empty, so later calls reuse the loaded types.
            // A cancelled fetch leaves the list unchanged.
            if (CombinedExpOilMatrixTypes == null || !CombinedExpOilMatrixTypes.Any())
            {
                this.AddIsBusy();
                try
                {
                    CombinedExpOilMatrixTypes = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewExpMatrixTypeLookups(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }
        #endregion Get and Set  CombinedExpOilMatrixTypes

        #region Relief Rule Template Logic
        private void SetRelieftRuleTemplateList()
        {
            // Enables the relief rule template list and selects its first template. The selection
            // is null when the list is null or empty.
            IsEnableReliefRuleTemplateList = true;
            SelectedReliefRuleTemplate = ReliefRuleTemplateList?.FirstOrDefault();
        }

        private async Task SetReliefRuleTemplateAsync(CancellationToken token)
        {

            this.AddIsBusy();
            try
            {
                // Replaces the template list on every call, passing true and null. A cancelled
                // call leaves the previous list in place.
                ReliefRuleTemplateList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrwReliefRulesHdrTemplates(true, null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }



        #endregion Relief Rule Template Logic

        #region Combine Experience Template Logic   
        private void SetCombineExperienceTemplate()
        {
            // Selects the first oil matrix type and the first combined experience template, each
            // null when its source list is null or empty, and then enables the list.
            SelectedCombineExperienceOilMatrix = CombinedExpOilMatrixTypes?.FirstOrDefault();
            SelectedCombineExperienceTemplate = CombineExperienceTemplateList?.FirstOrDefault();
            IsEnableCombinedExpTemplateList = true;
        }

        private async Task SetCombineExperienceTemplateAsync(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                CombineExperienceTemplateList = await this.VMService.DataService.CrewingDataserviceAPI.GetCrwCombinedExpTemplates(true, null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Disables the combined experience template list and clears its selections.
        /// </summary>
        private void ClearAndDisableCombinedExperienceTemplateList()
        {
            // Disables the list unconditionally. Each selection is cleared only when its source
            // list exists.
            IsEnableCombinedExpTemplateList = false;
            if (CombineExperienceTemplateList != null)
            {
                SelectedCombineExperienceTemplate = null;
            }
            if (CombinedExpOilMatrixTypes != null)
            {
                SelectedCombineExperienceOilMatrix = null;
            }

        }




        #endregion Combine Experience Template Logic

        /// <summary>
        /// Clears the Relief Rule Template List.
        /// </summary>    
        private void ClearsReliefRuleTemplateList()
        {
            // Unlike the combined-experience counterpart, the enable flag is also changed only
            // when the template list exists. A null list leaves the list enabled or disabled as it
            // was.
            if (ReliefRuleTemplateList != null)
            {
                IsEnableReliefRuleTemplateList = false;
                SelectedReliefRuleTemplate = null;
            }
        }

        #region Default Overriding
        private void OnDefaultOverridingOptionChanged(bool isInitialising = false)
        {
            // Both override flags are re-announced on every call, including during initialisation.
            RaisePropertyChanged(() => IsOverrideExpDefault);
            RaisePropertyChanged(() => IsOverrideExpNotDefault);

            // Input is reset only outside initialisation, so values restored from a saved
            // configuration are not wiped when this runs with isInitialising true.
            if (!isInitialising)
            {
                #region Reset Input data.
                if (RunOptimiserRequestDetails != null)
                {
                    // Sets all six minimum experience thresholds to zero. This is skipped when no
                    // request details exist yet.
                    RunOptimiserRequestDetails.VesselExpMinimumValue = 0;
                    RunOptimiserRequestDetails.VMSExperienceMinimumValue = 0;
                    RunOptimiserRequestDetails.ClientExpMinimumValue = 0;
                    RunOptimiserRequestDetails.VesGenTypeExpMinimumValue = 0;
                    RunOptimiserRequestDetails.RankExpMinimumValue = 0;
                    RunOptimiserRequestDetails.EngineCategoryExpMinimumValue = 0;
                }
                #endregion Reset Input data.

                #region Reset Experience Rank  Category By Default Value.
                // Reset the Experience Rank  Category By Default Value.
                if (ExperienceRankCategoryList != null)
                {
                    // Deselects every experience rank category and then refreshes the selected
                    // count through SetNumberOfExperienceRankCategorySelected.
                    ExperienceRankCategoryList.ToList().ForEach(rankCat => rankCat.IsSelected = false);
                    SetNumberOfExperienceRankCategorySelected();
                }
                #endregion Reset Experience Rank  Category By Default Value.

            }
        }
        #endregion Default Overriding

        #region Initialise GlobalSettings
        private async Task InitialiseGlobalSettings(CancellationToken token)
        {
            DataServices.Shared.Contracts.Common.GlobalSettings globalSetting = null;
            this.AddIsBusy();
            try
            {
                // Reads the global settings from the user session data. A cancelled call leaves
                // globalSetting null.
                globalSetting = await this.VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (globalSetting != null)
            {
                // Set only when settings were obtained. Otherwise OptimiserVesselTypeExpMonthValue
                // keeps its previous value.
                OptimiserVesselTypeExpMonthValue = globalSetting.OptimiserCalculateVesselTypeExpForLastXMonths;
            }
        }
        #endregion Initialise GlobalSettings
    }




}
