/*
 * Builds an optimiser run request from the view model's filter selections and asks the crewing
 * data service for a summary of the resulting problem. It shows that summary in a Yes/No
 * confirmation. On Yes it submits the run, announces the new queue request, closes this view and
 * opens the optimiser result view. The helpers turn each selectable lookup collection into a list
 * of selected identifiers, check recursively whether any unplanned berth is selected, reset every
 * filter, and load vessel types. RunOptimiserRequestDetails and its Entity are changed in place on
 * each run, and each service call is wrapped in AddIsBusy/RemoveIsBusy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
        #region Methods

        /// <summary>
        /// The method returns to the caller at its first await, and the submit step runs later
        /// inside the dialog's Closed callback, so nothing after the Confirm call can rely on the
        /// run having happened.
        /// </summary>
        private async void RunOptimiser()
        {
            // _isFilterChanged makes the user search first, so the request is never built from a
            // berth tree that no longer matches the chosen filters.
            if (_isFilterChanged)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Filters for unplanned berth tree are changed. Please search before run.");
            }
            else
            {
                // With no request details object nothing happens and no message is shown.
                if (RunOptimiserRequestDetails != null)
                {
                    // ReliefStartDate, ReliefEndDate and MobilisationDate must hold values here,
                    // or .Value throws. SpecifyKind changes only the Kind flag and not the ticks,
                    // so a picked 09:00 is sent as 09:00 with Kind Unspecified.
                    RunOptimiserRequestDetails.ReliefStartDate = DateTime.SpecifyKind(ReliefStartDate.Value, DateTimeKind.Unspecified);
                    RunOptimiserRequestDetails.ReliefEndDate = DateTime.SpecifyKind(ReliefEndDate.Value, DateTimeKind.Unspecified);
                    RunOptimiserRequestDetails.PlanningDate = DateTime.SpecifyKind(MobilisationDate.Value, DateTimeKind.Unspecified);

                    RunOptimiserRequestDetails.IncludeOptimiser = IncludeOptimiser;

                    // The berth types are set before Validate runs, so validation sees the current
                    // selection.
                    RunOptimiserRequestDetails.Entity.BerthTypeId = GetSelectedBerthTypeList();
                        
                    var validated = false;

                    // If validation fails the method ends here, with no service call and no alert
                    // from this code.
                    validated = RunOptimiserRequestDetails.Validate();

                    if (validated)
                    {
                        if (UnplannedBerthTreeDetails != null && UnplannedBerthTreeDetails.Any())
                        {
                                // ExpandIsAnySelected is applied to the tree before the filtered
                                // result is taken. A null filtered result leaves the request's
                                // previous UnplannedBerthTree in place.
                                UnplannedBerthTreeDetails.ExpandIsAnySelected();
                                var filteredTreeResult = GetFilteredUnplannedBerthTreeResult();
                                if (filteredTreeResult != null)
                                {
                                    RunOptimiserRequestDetails.UnplannedBerthTree = filteredTreeResult;
                                }
                        }

                        // The horizon and the empty-berth flag are copied after the tree step,
                        // whatever that step's outcome.
                        RunOptimiserRequestDetails.PlanningHorizonInDays = PlanningHorizonInDays;

                        RunOptimiserRequestDetails.IncludeEmptyBerth = IncludeEmptyBerth;

                        if (RunOptimiserRequestDetails.Entity != null)
                        {
                            // The helpers below return null when their source collection is null
                            // and an empty list when it exists but nothing is selected.
                            RunOptimiserRequestDetails.Entity.VesselTypeList = GetSelectedVesselTypesList();
                            RunOptimiserRequestDetails.Entity.RankIdList = GetSelectedRankList();
                            RunOptimiserRequestDetails.Entity.CategoryIdList = GetSelectedRankCategoryIdList();
                            RunOptimiserRequestDetails.Entity.DepartmentIdList = GetSelectedDepartmentIdList();

                            RunOptimiserRequestDetails.Entity.RankCategoryForMinExperienceValues = GetSelectedExperienceRankCategoryIdList();
                            // An Identifier of "2" gives 2. A null option or a blank Identifier
                            // gives 0. A non-numeric Identifier makes Convert.ToInt32 throw a
                            // FormatException.
                            RunOptimiserRequestDetails.Entity.MinExperienceOverrideType = SelectedExperienceOverridingOption != null && !string.IsNullOrWhiteSpace(SelectedExperienceOverridingOption.Identifier) ?
                                                                                           Convert.ToInt32(SelectedExperienceOverridingOption.Identifier) : 0;
                            // Unlike the helper methods, this sends null rather than an empty list
                            // when no planning status is selected.
                            RunOptimiserRequestDetails.Entity.PlanningStatusList = CrewPlanningStatusList != null && CrewPlanningStatusList.Any(x => x.IsSelected) ?
                                                                                       CrewPlanningStatusList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
                            RunOptimiserRequestDetails.Entity.BerthAttributeOverrideType = SelectedBerthOverriddingOption != null && !string.IsNullOrWhiteSpace(SelectedBerthOverriddingOption.Identifier) ?
                                                                                          Convert.ToInt32(SelectedBerthOverriddingOption.Identifier) : 0;
                            // Only attributes whose BerthAttributeValue is true are sent. If none
                            // are true, null is sent.
                            RunOptimiserRequestDetails.Entity.BerthAttributeTypeId = BerthAttributeListDetails != null &&
                                                                                        BerthAttributeListDetails.Any(x => x.BerthAttributeValue) ?
                                                                                       BerthAttributeListDetails.Where(x => x.BerthAttributeValue)
                                                                                       .Select(x => x.AttributeTypeId)
                                                                                       .ToList() : null;
                            /*Overwrite optimizer config*/

                            RunOptimiserRequestDetails.Entity.DocTimeOverrideType = SelectedDocLeadTimeOption != null ? Convert.ToInt32(SelectedDocLeadTimeOption.Identifier) : 0;
                            // These overrides check only that the option exists. A null Identifier
                            // converts to 0, but a blank one throws.
                            RunOptimiserRequestDetails.Entity.ReliefRuleOverrideType = SelectedReliefRuleOption != null ? Convert.ToInt32(SelectedReliefRuleOption.Identifier) : 0;
                            RunOptimiserRequestDetails.Entity.CombinedExperiencedOverrideType = SelectedCombineExperienceOption != null ? Convert.ToInt32(SelectedCombineExperienceOption.Identifier) : 0;

                            // The template and matrix ids are sent as null when nothing is
                            // selected.
                            RunOptimiserRequestDetails.Entity.ReliefRuleSelectedTemplateId = SelectedReliefRuleTemplate != null ? SelectedReliefRuleTemplate.TemplateId : null;
                            RunOptimiserRequestDetails.Entity.CombinedExperiencedSelectedTemplateId = SelectedCombineExperienceTemplate != null ? SelectedCombineExperienceTemplate.TemplateId : null;
                            RunOptimiserRequestDetails.Entity.CombinedExperienceSelectedMatrixTypeId = SelectedCombineExperienceOilMatrix != null ? SelectedCombineExperienceOilMatrix.Identifier : null;

                            // The flag is true only when SelectedHistoricalExpType equals
                            // "ConsiderLastXMonths". Any other value, or null, gives false.
                            RunOptimiserRequestDetails.Entity.IsVesselTypeExpForLastXMonths = (SelectedHistoricalExpType != null && SelectedHistoricalExpType.Equals("ConsiderLastXMonths")) ? true : false;
                        }

                        // result is declared out here because the Closed lambda captures it and
                        // assigns it later.
                        var result = string.Empty;
                        OptimiserConfiguration tempResult = null;
                        AddIsBusy();
                        try
                        {
                            // This first call returns the configuration that describes the
                            // problem, not a run. If it is cancelled, tempResult stays null and no
                            // dialog appears.
                            tempResult = await VMService.DataService.CrewingDataserviceAPI.GetBerthListForRunOptimiser(RunOptimiserRequestDetails.Entity, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                            // catch if the request is canceled
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        if (tempResult != null)
                        {
                            // For counts of 3, 5, 40 and 120, the dialog lists Planning Cell : 3,
                            // Vessel : 5, Berth : 40 and No. of slots : 120, each on its own line,
                            // before the question.
                            DialogParameters dialogParameters = new DialogParameters
                            {
                                Content = "Your current problem definition "
                       + "\n Planning Cell : " + tempResult.PlanningCellCount.ToString()
                       + "\n Vessel : " + tempResult.VesselCount.ToString()
                       + "\n Berth : " + tempResult.BerthCount.ToString()
                       + "\n No. of slots : " + tempResult.SlotsCount.ToString() + "\n Would you like to run the optimiser?",
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Closed = async returnValue =>
                                {
                                    // Static object.Equals matches only a boxed true. False, null
                                    // or any other value closes the dialog without running.
                                    if (Equals(returnValue, true))
                                    {
                                        AddIsBusy();
                                        try
                                        {
                                            // The configuration returned by the first call is sent
                                            // back as-is to start the run.
                                            result = await VMService.DataService.CrewingDataserviceAPI.RunPlanningOptimisation(tempResult, GetCurrentCancellationToken());
                                        }
                                        catch (OperationCanceledException)
                                        {
                                            // catch if the request is canceled
                                        }
                                        finally
                                        {
                                            RemoveIsBusy();
                                        }

                                        // A non-blank string is taken as the request id. A blank
                                        // result, including the empty string left by a cancelled
                                        // call, leads to the failure alert.
                                        if (!string.IsNullOrWhiteSpace(result))
                                        {
                                            // Both RequestId and AdditionalInformation carry the
                                            // returned id, and RefreshRequired asks receivers to
                                            // refresh.
                                            var generateRequest = new Common.Model.CustomQueueRequest();
                                            generateRequest.RequestId = result;
                                            generateRequest.RefreshRequired = true;
                                            generateRequest.AdditionalInformation = result;
                                            // The message goes out as an Add change tagged with
                                            // this navigation context's ID, so receivers can add
                                            // the new queue entry for this context.
                                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                                              new EntityChangedMessage<Common.Model.CustomQueueRequest>(
                                              generateRequest, ChangeTypes.Add, NavigationContext.ID));
                                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Success! Optimiser request has been sent succesfully.");
                                            // The view is closed before navigating, so the result
                                            // view opens with the same NavigationContext after
                                            // this one is gone.
                                            Close();
                                            VMService.ModuleNavigationService.MasterPlanner.NavigatesToOptimiserResultView(NavigationContext);
                                        }
                                        else
                                        {
                                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failure! Optimiser request could not be send.");
                                        }
                                    }
                                }
                            };
                            // Confirm only shows the dialog. The Closed callback above does the
                            // submitting once the user answers.
                            VMService.DialogService.Confirm(dialogParameters);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the collection itself is null, otherwise the Identifier of each
        /// selected item, which may be an empty list.
        /// </summary>
        private List<string> GetSelectedExperienceRankCategoryIdList()
        {
            return ExperienceRankCategoryList != null ? ExperienceRankCategoryList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
        }

        private List<string> GetSelectedDepartmentIdList()
        {
            return DepartmentsList != null ? DepartmentsList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
        }
        
        private List<string> GetSelectedRankCategoryIdList()
        {
            return RankCategorysList != null ? RankCategorysList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
        }
        
        private List<string> GetSelectedRankList()
        {
            // Unlike the other helpers, this one takes RankId rather than Identifier from each
            // selected rank.
            return FilteredRankList != null ? FilteredRankList.Where(x => x.IsSelected).Select(x => x.RankId).ToList() : null;
        }

        private List<string> GetSelectedVesselTypesList()
        {
            return VesselTypesList != null ? VesselTypesList.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
        }

        /// <summary>
        /// The run is allowed only when the view model validates and at least one unplanned berth
        /// is selected somewhere in the tree.
        /// </summary>
        private bool CanRunOptimiser()
        {
            return Validate() && IsAnyUnplannedBerthSelected(UnplannedBerthTreeDetails);
        }

        /// <summary>
        /// Returns true if any top-level item is selected. Otherwise it descends into each item
        /// that is an UnplannedBerthTreeFiltersItemViewModel. For example, a tree whose only
        /// selection is a grandchild still returns true through two levels of recursion.
        /// </summary>
        private bool IsAnyUnplannedBerthSelected(UnplannedBerthTreeFiltersGroupViewModel filterItemTrees)
        {
            return (filterItemTrees != null && filterItemTrees.Any(item => item.IsSelected)) ||
                   (filterItemTrees != null && filterItemTrees.Any() &&
                    filterItemTrees.Any(item => item is UnplannedBerthTreeFiltersItemViewModel && IsAnyUnplannedBerthSelected(item as UnplannedBerthTreeFiltersItemViewModel)));
        }

        /// <summary>
        /// Checks this item's direct children first, then recurses into children that are
        /// themselves item view models. An item with null Items returns false.
        /// </summary>
        private bool IsAnyUnplannedBerthSelected(UnplannedBerthTreeFiltersItemViewModel filterItemTrees)
        {
            return (filterItemTrees != null && filterItemTrees.Items != null && filterItemTrees.Items.Any(item => item.IsSelected)) ||
                   (filterItemTrees.Items != null && filterItemTrees.Items.Any() &&
                    filterItemTrees.Items.Any(item => item is UnplannedBerthTreeFiltersItemViewModel && IsAnyUnplannedBerthSelected(item as UnplannedBerthTreeFiltersItemViewModel)));
        }

        /// <summary>
        /// ResetConfigDetails and InitLookups run first, then each filter's stored request list is
        /// cleared, its SelectedItemCount is set to 0 and each item is deselected.
        /// </summary>
        private void ClearFilters()
        {            
            ResetConfigDetails();

            InitLookups();

            if (_treeRequestFilters != null && _treeRequestFilters.SelectedRankList != null)
            { _treeRequestFilters.SelectedRankList.Clear(); }
            if (FilteredRankList != null)
            {
                FilteredRankList.SelectedItemCount = 0;
                // ToList iterates over a copy, so setting IsSelected cannot disturb the collection
                // while it is being walked.
                FilteredRankList.ToList().ForEach(x => x.IsSelected = false);
            }

            if (_treeRequestFilters != null && _treeRequestFilters.SelectedDepartmentList != null)
            { _treeRequestFilters.SelectedDepartmentList.Clear(); }
            if (DepartmentsList != null)
            {
                DepartmentsList.SelectedItemCount = 0;
                DepartmentsList.ToList().ForEach(x => x.IsSelected = false);
                // Clearing departments rebuilds FilteredRankList from _ranksList, so ranks
                // narrowed by a department choice come back in full.
                if (FilteredRankList != null)
                {
                    FilteredRankList.CleanupItems();
                    if (_ranksList != null) { FilteredRankList.AddRange(_ranksList); }
                }
            }

            if (_treeRequestFilters != null && _treeRequestFilters.SelectedRankCategoryList != null)
            { _treeRequestFilters.SelectedRankCategoryList.Clear(); }
            if (RankCategorysList != null)
            {
                RankCategorysList.SelectedItemCount = 0;
                RankCategorysList.ToList().ForEach(x => x.IsSelected = false);
                // Rank categories get the same rebuild from _ranksList, so clearing them also
                // restores every rank.
                if (FilteredRankList != null)
                {
                    FilteredRankList.CleanupItems();
                    if (_ranksList != null) { FilteredRankList.AddRange(_ranksList); }
                }
            }

            if (_treeRequestFilters != null && _treeRequestFilters.SelectedVesselTypeList != null)
            { _treeRequestFilters.SelectedVesselTypeList.Clear(); }
            if (VesselTypesList != null)
            {
                VesselTypesList.SelectedItemCount = 0;
                VesselTypesList.ToList().ForEach(x => x.IsSelected = false);
            }
        }

        private void Reset()
        {
            
        }

        private async Task GetVesselTypes(CancellationToken token)
        {
            // The list is replaced with a new empty collection before loading. After a cancelled
            // call or an empty response, vessel types therefore stay empty rather than keeping the
            // old entries.
            VesselTypesList = new SpecialisedObservableCollection<LookupViewModel>();

            List<Lookup> tempAllVesselTypesList = new List<Lookup>();

            AddIsBusy();
            try
            {
                // Null is passed as the group argument to the vessel type lookup.
                tempAllVesselTypesList = await VMService.DataService.CrewingDataserviceAPI.GetVesselTypeByGenGroupType(null, token);
            }
            catch (OperationCanceledException)
            {
                // catch if the request is canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempAllVesselTypesList != null && tempAllVesselTypesList.Any())
            {
                // Each Lookup is wrapped in a LookupViewModel bound to this view's
                // NavigationContext and added in one AddRange call.
                VesselTypesList.AddRange((tempAllVesselTypesList.Select(x => new LookupViewModel(x, NavigationContext)).ToList()));
            }
                       
        }

        #endregion
    }
}
