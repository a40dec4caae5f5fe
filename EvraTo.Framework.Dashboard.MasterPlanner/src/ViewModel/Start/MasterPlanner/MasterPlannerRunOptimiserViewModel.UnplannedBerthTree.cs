/*
 * Builds and refreshes the unplanned berth tree for the run-optimiser screen, and loads lookup
 * selections and override options from the request details. InitialisePlanningCellsTreeView copies
 * the current filter properties into _treeRequestFilters through SetTreeParamerts, throws away any
 * earlier tree group, then creates and initialises a new one. It hooks the tree's selection event
 * so command states refresh, and reselects remembered planning cells unless a filter changed.
 * GetFilteredUnplannedBerthTreeResult flattens the first root of that tree into plain hierarchy
 * items. InitialiseOptimiserParameters sets default vessel main type and solve type, and
 * InitLookups marks lookup items and picks options and templates that match the request entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Requests;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using EvraTo.Contracts;
using MasterPlannerSolveType = EvraTo.DataServices.Shared.Enumerations.Crew.MasterPlannerSolveType;


namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner {
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel {
        #region Helper Methods
        /// <summary>
        /// Copies only the first root of UnplannedBerthTreeDetails, so the tree must hold at least
        /// one node and every Items collection on the way down must be non-null. The item type
        /// comes from the depth: the root is Unplanned, its children VesselHeader, their children
        /// Rank and the next level Berth. Berth items get a null Children list, so anything below
        /// the fourth level is dropped.
        /// </summary>
        private UnplannedBerthHierarchyItem GetFilteredUnplannedBerthTreeResult() {
            return new UnplannedBerthHierarchyItem {
                DisplayText = UnplannedBerthTreeDetails[0].Entity.DisplayText,
                Identifier = UnplannedBerthTreeDetails[0].Entity.Identifier,
                HasChildren = UnplannedBerthTreeDetails[0].Entity.HasChildren,
                IsExpanded = UnplannedBerthTreeDetails[0].Entity.IsExpanded,
                IsSelected = UnplannedBerthTreeDetails[0].Entity.IsSelected,
                SlotsCount = UnplannedBerthTreeDetails[0].Entity.SlotsCount,
                UnplannedBerthCount = UnplannedBerthTreeDetails[0].Entity.UnplannedBerthCount,
                UnplannedBerthItemType = UnplannedBerthHierarchyItemType.Unplanned,
                Children = UnplannedBerthTreeDetails[0].Items.Select(selectedPlanningCell => new UnplannedBerthHierarchyItem {
                    DisplayText = selectedPlanningCell.Entity.DisplayText,
                    Identifier = selectedPlanningCell.Entity.Identifier,
                    HasChildren = selectedPlanningCell.Entity.HasChildren,
                    IsExpanded = selectedPlanningCell.Entity.IsExpanded,
                    IsSelected = selectedPlanningCell.Entity.IsSelected,
                    SlotsCount = selectedPlanningCell.Entity.SlotsCount,
                    UnplannedBerthCount = selectedPlanningCell.Entity.UnplannedBerthCount,
                    UnplannedBerthItemType = UnplannedBerthHierarchyItemType.VesselHeader,
                    Children = selectedPlanningCell.Items.Select(selectedVessel => new UnplannedBerthHierarchyItem {
                        DisplayText = selectedVessel.Entity.DisplayText,
                        Identifier = selectedVessel.Entity.Identifier,
                        HasChildren = selectedVessel.Entity.HasChildren,
                        IsExpanded = selectedVessel.Entity.IsExpanded,
                        IsSelected = selectedVessel.Entity.IsSelected,
                        SlotsCount = selectedVessel.Entity.SlotsCount,
                        UnplannedBerthCount = selectedVessel.Entity.UnplannedBerthCount,
                        UnplannedBerthItemType = UnplannedBerthHierarchyItemType.Rank,
                        Children = selectedVessel.Items.Select(selectedRank => new UnplannedBerthHierarchyItem {
                            DisplayText = selectedRank.Entity.DisplayText,
                            Identifier = selectedRank.Entity.Identifier,
                            HasChildren = selectedRank.Entity.HasChildren,
                            IsExpanded = selectedRank.Entity.IsExpanded,
                            IsSelected = selectedRank.Entity.IsSelected,
                            SlotsCount = selectedRank.Entity.SlotsCount,
                            UnplannedBerthCount = selectedRank.Entity.UnplannedBerthCount,
                            UnplannedBerthItemType = UnplannedBerthHierarchyItemType.Berth,
                            Children = null
                        }).ToList()
                    }).ToList()
                }).ToList()
            };
        }
        #endregion

        #region validation
        /// <summary>
        /// The search command can run exactly when Validate passes.
        /// </summary>
        private bool CanSearchUnplannedBerth() {
            return Validate();
        }
        #endregion

        /// <summary>
        /// SetTreeParamerts must run first because the new group is built from _treeRequestFilters.
        /// The old group is Reset before its reference is replaced.
        /// </summary>
        private async Task InitialisePlanningCellsTreeView() {
            SetTreeParamerts();
            if (UnplannedBerthTreeDetails != null) {
                UnplannedBerthTreeDetails.Reset();
                UnplannedBerthTreeDetails = null;
            }
            UnplannedBerthTreeDetails = new UnplannedBerthTreeFiltersGroupViewModel(NavigationContext, _treeRequestFilters);
            await UnplannedBerthTreeDetails.Initialise();
            if (UnplannedBerthTreeDetails != null) {
                UnplannedBerthTreeDetails.IsSelectedChanged += OnUnplannedBerthTreeDetailsIsSelectedChanged;
                // Saved planning-cell selections are restored only on a load that was not caused
                // by a filter change, and only when some IDs were saved. Only direct children of
                // the first root whose Entity.Identifier is in the saved list are selected.
                if (_isFilterChanged==false && _selectedPlanningCellId != null && _selectedPlanningCellId.Any()) {
                    var firstItem = UnplannedBerthTreeDetails.FirstOrDefault();
                    if (firstItem != null) {
                        firstItem.IsExpanded = true;
                        if (firstItem.Items != null) {
                            firstItem.Items.Where(x => x.Entity != null && _selectedPlanningCellId.Contains(x.Entity.Identifier)).ToList().ForEach(x => {
                                x.IsSelected = true;
                            });
                            // Clearing the saved IDs makes the restore a one-time step, so later
                            // reloads do not reselect the same cells.
                            _selectedPlanningCellId.Clear();
                        }
                    }
                }
                // The flag is reset after every successful load, so the next reload can restore
                // selections again unless a filter changes in between.
                _isFilterChanged = false;
            }
        }

        /// <summary>
        /// A selection change in the tree re-evaluates the commands' availability.
        /// </summary>
        private void OnUnplannedBerthTreeDetailsIsSelectedChanged(object sender, EventArgs e) {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing when _treeRequestFilters is null. ReliefStartDate, ReliefEndDate and
        /// MobilisationDate must all have values, because .Value is read without a check.
        /// </summary>
        private void SetTreeParamerts() {
            if (_treeRequestFilters != null) {
                // SpecifyKind keeps the clock time but marks it Unspecified, so the date is not
                // treated as local or UTC time.
                _treeRequestFilters.ReliefStartDateFilter = DateTime.SpecifyKind(ReliefStartDate.Value, DateTimeKind.Unspecified);
                _treeRequestFilters.EndDateFilter = DateTime.SpecifyKind(ReliefEndDate.Value, DateTimeKind.Unspecified);
                _treeRequestFilters.PlanningDateFilter = DateTime.SpecifyKind(MobilisationDate.Value, DateTimeKind.Unspecified);
                _treeRequestFilters.PlanningHorizonFilter = PlanningHorizonInDays;
                _treeRequestFilters.IncludeOptimiser = IncludeOptimiser;
                _treeRequestFilters.BerthTypeList = GetSelectedBerthTypeList();
                // The earlier optimiser request ID is sent only on a re-run. Otherwise it is null.
                _treeRequestFilters.CrwOptimiserRequestId = _isReRunOptimiser ? _requestId : null;
                _treeRequestFilters.SelectedVesselTypeList = GetSelectedVesselTypesList();
                _treeRequestFilters.SelectedRankList = GetSelectedRankList();
                _treeRequestFilters.SelectedRankCategoryList = GetSelectedRankCategoryIdList();
                _treeRequestFilters.SelectedDepartmentList = GetSelectedDepartmentIdList();
                _treeRequestFilters.IncludeEmptyBerth = IncludeEmptyBerth;
            }
        }

        /// <summary>
        /// Never returns null. When the list is missing or nothing is selected, the result is an
        /// empty list. For example, with berth types A, B and C where only B is selected, the
        /// result is ["B"].
        /// </summary>
        private List<string> GetSelectedBerthTypeList() {
            // Used to get selected berth type list
            return BerthTypeList?.Any(berth => berth.IsSelected) == true ? BerthTypeList.Where(berth => berth.IsSelected).Select(berth => berth.Identifier).ToList() : new List<string>();
        }

        /// <summary>
        /// Crew and Officer map to the key of the matching RunOptimiserDefaultValueVesType. No
        /// value, or any other planning type, gives null.
        /// </summary>
        private string GetSelectedVesTypeCode() {
            string vesTypeCode = null;
            if (VesGenTypeEnum.HasValue) {
                if (VesGenTypeEnum.Value == VesselPlanningType.Crew) {
                    vesTypeCode = EnumsHelper.GetKeyValue(RunOptimiserDefaultValueVesType.Crew);
                }
                else if (VesGenTypeEnum.Value == VesselPlanningType.Officer) {
                    vesTypeCode = EnumsHelper.GetKeyValue(RunOptimiserDefaultValueVesType.Officer);
                }
            }
            return vesTypeCode;
        }

        private void InitialiseOptimiserParameters() {
            // The attribute dictionary is built once and reused on later calls.
            if (_attributeIdByEnum == null) {
                _attributeIdByEnum = GetDictionaryByEnum<RunOptimiserDefaultValueAttribute>();
            }
            if (RunOptimiserRequestDetails != null) {
                // Enum key values are stored as integers, so each key must be a numeric string or
                // Convert.ToInt32 throws.
                RunOptimiserRequestDetails.VesselMainTypeId = Convert.ToInt32(EnumsHelper.GetKeyValue(VesselPlanningType.Crew));
                RunOptimiserRequestDetails.VesselMainType = VesselPlanningType.Crew;
                RunOptimiserRequestDetails.SolveType = Convert.ToInt32(EnumsHelper.GetKeyValue(MasterPlannerSolveType.WithPredeployment));
            }
            ResetConfigDetails();
            if (_treeRequestFilters != null) {
                // The tree filter takes the same vessel main type as the request, so the tree
                // loads for the type the optimiser will run with.
                _treeRequestFilters.SelectedVesselMainType = RunOptimiserRequestDetails.VesselMainType;
            }
        }

        /// <summary>
        /// The whole method is skipped when RunOptimiserRequestDetails is null. Each lookup block
        /// runs only when both the list and its source values exist.
        /// </summary>
        private void InitLookups() {
            if (RunOptimiserRequestDetails != null) {
                //BerthTypeList
                if (BerthTypeList != null && RunOptimiserRequestDetails != null && RunOptimiserRequestDetails.Entity != null && RunOptimiserRequestDetails.Entity.BerthTypeId != null) {
                    // An item is selected exactly when its Identifier is in BerthTypeId, so items
                    // that were selected before but are not listed there get cleared. For example,
                    // if two of five IDs appear, SelectedItemCount becomes 2.
                    BerthTypeList.ToList().ForEach(lookup => {
                        lookup.IsSelected = RunOptimiserRequestDetails.Entity.BerthTypeId.Contains(lookup.Identifier);
                    });
                    BerthTypeList.SelectedItemCount = BerthTypeList.Where(berth => berth.IsSelected).Count();
                }
                //ExperienceRankCategoryList
                if (ExperienceRankCategoryList != null && RunOptimiserRequestDetails != null && RunOptimiserRequestDetails.Entity != null && RunOptimiserRequestDetails.Entity.RankCategoryForMinExperienceValues != null) {
                    ExperienceRankCategoryList.ToList().ForEach(lookup => {
                        lookup.IsSelected = RunOptimiserRequestDetails.Entity.RankCategoryForMinExperienceValues.Contains(lookup.Identifier);
                    });
                    ExperienceRankCategoryList.SelectedItemCount = ExperienceRankCategoryList.Where(rankCat => rankCat.IsSelected).Count();
                    // Only the first selected rank category is passed to the request details, even
                    // when several are selected.
                    if (ExperienceRankCategoryList.SelectedItemCount > 0) {
                        RunOptimiserRequestDetails.UpdateAndRaiseSelectedExperienceRankCategory(ExperienceRankCategoryList.FirstOrDefault(rankCat => rankCat.IsSelected));
                    }
                }
                //OptimiserParameter
                if (OverridingOptionList != null && OverridingOptionList.Any()) {
                    // Options are matched by comparing Identifier with the ToString of the
                    // request's override type. Writing the backing field and then raising the
                    // change notification skips any logic in the
                    // SelectedExperienceOverridingOption setter.
                    _selectedExperienceOverridingOption = OverridingOptionList.FirstOrDefault(ovd => (object.Equals(ovd.Identifier, RunOptimiserRequestDetails.MinExperienceOverrideType.ToString())));
                    RaisePropertyChanged(() => SelectedExperienceOverridingOption);
                    // DefaultOverridingOption is set only when the matched option is the Default
                    // override type. In every other case, including no match, it is null.
                    RunOptimiserRequestDetails.DefaultOverridingOption = (_selectedExperienceOverridingOption != null && object.Equals(_selectedExperienceOverridingOption.Identifier, EnumsHelper.GetKeyValue(OptimiserOverrideExperienceType.Default))) ? _selectedExperienceOverridingOption : null;
                    OnDefaultOverridingOptionChanged(true);
                    // These three go through their property setters, and each becomes null when no
                    // option matches.
                    SelectedReliefRuleOption = OverridingOptionList.FirstOrDefault(x => object.Equals(x.Identifier, RunOptimiserRequestDetails.ReliefRuleOverrideType.ToString()));
                    SelectedCombineExperienceOption = OverridingOptionList.FirstOrDefault(x => object.Equals(x.Identifier, RunOptimiserRequestDetails.CombinedExperiencedOverrideType.ToString()));
                    SelectedDocLeadTimeOption = OverridingOptionList.FirstOrDefault(x => object.Equals(x.Identifier, RunOptimiserRequestDetails.DocTimeOverrideType.ToString()));
                }

                if (ReliefRuleTemplateList != null && ReliefRuleTemplateList.Any()) {
                    // A template whose TemplateId matches the saved ID is selected. With no match,
                    // the selection becomes null.
                    SelectedReliefRuleTemplate = ReliefRuleTemplateList.FirstOrDefault(template => object.Equals(template.TemplateId, RunOptimiserRequestDetails.ReliefRuleSelectedTemplateId));
                }

                if (CombineExperienceTemplateList != null && CombineExperienceTemplateList.Any()) {
                    SelectedCombineExperienceTemplate = CombineExperienceTemplateList.FirstOrDefault(template => object.Equals(template.TemplateId, RunOptimiserRequestDetails.CombinedExperiencedSelectedTemplateId));
                }

                if (CombinedExpOilMatrixTypes != null && CombinedExpOilMatrixTypes.Any() == true) {
                    // The oil matrix is matched on Identifier, not TemplateId, against the saved
                    // matrix type ID. With no match, the selection becomes null.
                    SelectedCombineExperienceOilMatrix = CombinedExpOilMatrixTypes.FirstOrDefault(template => object.Equals(template.Identifier, RunOptimiserRequestDetails.CombinedExperienceSelectedMatrixTypeId));
                }
            }
        }
    }
}
