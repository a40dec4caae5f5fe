/*
 * Loads the summary counts and detail lists shown on the mobilisation overview operations sub-tab
 * for the currently selected mobilisation cell. Each method follows one pattern: call AddIsBusy,
 * await one data-service call keyed by SelectedMobilisationCell.Identifier, swallow
 * OperationCanceledException, and call RemoveIsBusy in a finally block. Only after that does it
 * publish the result to a bound property, and only when something came back. Summary loaders
 * receive a CancellationToken from the caller, while detail loaders obtain one themselves through
 * GetCurrentCancellationToken or CreateCurrentCancelationToken. Some results are reshaped before
 * publishing: pie-chart lists are built from task and contact counts and set to null when all
 * counts are zero, overdue percentages are derived from the onboard crew count, and overdue
 * contract list headers are composed with row counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.Generated;
using EvraTo.Framework.Resource.ModuleResource;
using EvraTo.Framework.Resource.ModuleResource.ClientResource.Framework.Dashboard.MobilisationOverview.MobilisationOverviewMessageResource;
using EvraTo.Framework.Resource.NonModularResource;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region Private Methods
        /// <summary>
        /// Method to retrieve MO tasks details
        /// </summary>
        /// <param name="assignmentType"></param>
        private async Task GetMOTasksDetails(CRWMOTaskAssignmentType assignmentType)
        {
            // Stays null when the call is cancelled, so the guard below leaves TaskDetailsList
            // null instead of building an empty list.
            List<UserTaskDetails> crewMOTaskDetailsList = null;
            if (TaskDetailsList != null)
            {
                // The previous list is cleaned up and dropped before fetching, so stale tasks from
                // an earlier cell or assignment type are not shown while the new call runs.
                TaskDetailsList.Cleanup();
                TaskDetailsList = null;
            }

            AddIsBusy();

            try
            {
                // SelectedMobilisationCell is dereferenced without a null check, so a cell must be
                // selected before this method is called.
                crewMOTaskDetailsList = await VMService.DataService.CrewingDataserviceAPI.GetMOTaskDetails(SelectedMobilisationCell.Identifier, assignmentType, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (crewMOTaskDetailsList != null && crewMOTaskDetailsList.Any())
            {
                // Each DTO is wrapped in its own view model sharing NavigationContext; an empty
                // response leaves TaskDetailsList null rather than empty.
                TaskDetailsList = new SpecialisedObservableCollection<UserTaskDetailsViewModel>(crewMOTaskDetailsList.Select(x => new UserTaskDetailsViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Does nothing when no cell is selected; on cancellation the previously loaded count is
        /// kept.
        /// </summary>
        private async Task GetCrewValidationDetailCount(CancellationToken token)
        {
            if (SelectedMobilisationCell != null)
            {
                AddIsBusy();
                try
                {
                    // The service result is assigned as is, so a null response replaces any
                    // earlier count with null.
                    CrewMoAPSValidationDetailCount = await VMService.DataService.SSCrewingAPI.GetMOCrewAPSValidationDetailCount(SelectedMobilisationCell.Identifier, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetCrewValidationDetail()
        {
            if (SelectedMobilisationCell != null)
            {
                // The collection is created once and afterwards only reset, so the bound view
                // keeps the same collection instance across refreshes.
                if (CrewMoAPSValidationDetail == null)
                {
                    CrewMoAPSValidationDetail = new SpecialisedObservableCollection<CrewMoAPSValidationDetailViewModel>();
                }
                else
                { CrewMoAPSValidationDetail.Reset(); }

                // Starts as an empty list, so a cancelled call falls through the guard below and
                // leaves the reset collection empty.
                List<CrewMoAPSValidationDetail> validationDetail = new List<CrewMoAPSValidationDetail>();

                AddIsBusy();
                try
                {
                    // The token comes from CreateCurrentCancelationToken here, while the other
                    // detail loaders use GetCurrentCancellationToken.
                    validationDetail = await VMService.DataService.SSCrewingAPI.GetMOCrewAPSValidationDetail(SelectedMobilisationCell.Identifier, CreateCurrentCancelationToken());
                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (validationDetail != null && validationDetail.Any())
                {
                    CrewMoAPSValidationDetail.AddRange(validationDetail.Select(x => new CrewMoAPSValidationDetailViewModel(x, NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// overdueDays selects the band sent to the service and the header text; isExtension asks
        /// for extensions instead and takes priority over the band when the header is chosen.
        /// </summary>
        private async Task GetOverdueContractDetails(int overdueDays, bool isExtension = false)
        {
            if (OverdueContractDetails == null)
            {
                OverdueContractDetails = new SpecialisedObservableCollection<MOOverdueContractDetailsViewModel>();
            }

            if (OverdueContractDetails != null)
            {
                // The rows are cleared before the fetch, so the list is empty while loading and
                // stays empty after a cancellation or an empty result.
                OverdueContractDetails.Clear();
            }

            List<MOOverdueContractDetails> tempList = null;

            AddIsBusy();
            try
            {
                // SelectedMobilisationCell is dereferenced directly, so a cell must be selected;
                // the pool id, band and extension flag travel in one request object.
                tempList = await VMService.DataService.CrewingDataserviceAPI.GetMOContractODDetailsByPoolId(new GetMOContractODDetailsByPoolIdRequest { CrewPoolId= SelectedMobilisationCell.Identifier, OverdueDays = overdueDays ,IsExtension = isExtension}, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempList != null && tempList.Any())
            {
                OverdueContractDetails.AddRange(tempList.Select(x => new MOOverdueContractDetailsViewModel(x, NavigationContext)).ToList());

                //Update the header name for Embarked pool
                if (SelectedMobilisationOverviewPlanningDetailFlags.HasValue)
                {
                    // The header is only rewritten when rows came back and
                    // SelectedMobilisationOverviewPlanningDetailFlags has a value; otherwise the
                    // previous header text stays. Extensions win over the band, e.g. 3 rows with
                    // isExtension true give "Extensions (3)" whatever overdueDays is. Any
                    // overdueDays other than 1, 15 or 30 leaves the header unchanged.
                    if (isExtension)
                    {
                        OverdueContractHeaderCount = "Extensions (" + OverdueContractDetails.Count().ToString() + ")";
                    }
                    else if (overdueDays == 1)
                    {
                        // For example, 5 rows with overdueDays 1 give "Overdue 1 to 14 Days (5)".
                        OverdueContractHeaderCount = "Overdue 1 to 14 Days (" + OverdueContractDetails.Count().ToString() + ")";
                    }
                    else if (overdueDays == 15)
                    {
                        OverdueContractHeaderCount = "Overdue 15 to 29 Days (" + OverdueContractDetails.Count().ToString() + ")";
                    }
                    else if(overdueDays == 30)
                    {
                        OverdueContractHeaderCount = "Overdue more than 30 Days (" + OverdueContractDetails.Count().ToString() + ")";
                    }
                }
            }
        }

        /// <summary>
        /// cellAction selects which document action list the service returns for the selected pool.
        /// </summary>
        private async Task GetActionDetails(MobilisationOverviewCrewActions cellAction)
        {
            // The old list is cleaned up first, so it ends up null when no cell is selected, the
            // call is cancelled, or the response has no details.
            if (CrewCellDocActionDetailResponseList != null)
            {
                CrewCellDocActionDetailResponseList.Cleanup();
                CrewCellDocActionDetailResponseList = null;
            }
            CrewCellDocActionResponse response = null;
            if (SelectedMobilisationCell != null)
            {
                AddIsBusy();
                try
                {
                    // The request carries the pool id and the action and sets FetchResults to
                    // true.
                    response = await VMService.DataService.CrewingDataserviceAPI.GetMOActionDetailsByPoolId(new GetMOActionDetailsByPoolIdRequest { CplId = SelectedMobilisationCell.Identifier, CellAction = cellAction, FetchResults = true }, GetCurrentCancellationToken());
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (response != null && response.DetailsList != null && response.DetailsList.Any())
            {
                // The response's DetailsList items become the collection's rows without being
                // wrapped in view models.
                CrewCellDocActionDetailResponseList = new SpecialisedObservableCollection<CrewCellDocActionDetailResponse>(response.DetailsList.Select(x => x).ToList());

                #region Crew column specifics
                // Only for the two participation actions and expiring certificates is a display
                // name composed from the crew name parts.
                if (cellAction == MobilisationOverviewCrewActions.ParticipationExpired || cellAction == MobilisationOverviewCrewActions.ParticipationExpiringSoon 
                    || cellAction == MobilisationOverviewCrewActions.CertificateExpiring)
                {
                    // For surname "Smith", forename "Ann" and middle names "Lee" this yields
                    // "Smith, Ann Lee"; a blank surname yields an empty Name even when the other
                    // parts are set.
                    CrewCellDocActionDetailResponseList.ToList().ForEach(x => x.Name = string.IsNullOrWhiteSpace(x.CrwSurname) ? string.Empty : x.CrwSurname + ", " + 
                                                                                                                                             x.CrwForeName + " " + x.CrwMiddleNames);
                }
                #endregion                
            }
        }

        /// <summary>
        /// isActiveCrew chooses between active and inactive crew with missing next-of-kin data.
        /// </summary>
        private async Task GetDataQualityNOKDetail(bool isActiveCrew)
        {
            List<CrewMOMissingNOKCrewDetails> crewMOMissingNOKCrewDetailsList = null;

            AddIsBusy();
            // A new collection replaces the old one on every call, so a cancelled or empty result
            // leaves an empty list bound instead of the previous rows.
            DataQualityMissingNOKCrewDetails = new SpecialisedObservableCollection<CrewMOMissingNOKCrewDetailsViewModel>();
            try
            {
                // SelectedMobilisationCell must be set before this runs; it is dereferenced
                // without a check.
                crewMOMissingNOKCrewDetailsList = await VMService.DataService.CrewingDataserviceAPI.GetMOMissingNOKCrewDetails(SelectedMobilisationCell.Identifier, isActiveCrew, GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (crewMOMissingNOKCrewDetailsList != null && crewMOMissingNOKCrewDetailsList.Any())
            {
                DataQualityMissingNOKCrewDetails.AddRange(crewMOMissingNOKCrewDetailsList.Select(x => new CrewMOMissingNOKCrewDetailsViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Loads scheduled contact counts and derives the pie chart from them; on cancellation or a
        /// null response both the summary and the chart keep their previous values.
        /// </summary>
        private async Task GetScheduleContactsSummaryCount(CancellationToken token)
        {
            MOScheduledContactSummary tempMOScheduledContactSummary = null;

            AddIsBusy();
            try
            {
                tempMOScheduledContactSummary = await VMService.DataService.CrewingDataserviceAPI.GetMOScheduledContactSummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempMOScheduledContactSummary != null)
            {
                ScheduleContactsCountSummary = tempMOScheduledContactSummary;

                //Add chart data
                if (ScheduleContactsCountSummary.DueTodayScheduledContactsCount == 0 && ScheduleContactsCountSummary.DueWeekScheduledContactsCount == 0 && ScheduleContactsCountSummary.OverdueScheduledContactsCount == 0)
                {
                    ScheduleContactsPieChartDetails = null;
                }
                else
                {
                    // Slices are always added in the order overdue, today, week, all, e.g. counts
                    // 2, 0, 5 and 9 give ValueData 2, 0, 5, 9 in that order.
                    ScheduleContactsPieChartDetails = new List<PiechartDetailsViewModel>()
                    {
                        new PiechartDetailsViewModel { ValueData = ScheduleContactsCountSummary.OverdueScheduledContactsCount },
                        new PiechartDetailsViewModel { ValueData = ScheduleContactsCountSummary.DueTodayScheduledContactsCount },
                        new PiechartDetailsViewModel { ValueData = ScheduleContactsCountSummary.DueWeekScheduledContactsCount },
                        new PiechartDetailsViewModel { ValueData = ScheduleContactsCountSummary.DueAllScheduledContactsCount }
                    };
                }
            }
        }


        /// <summary>
        /// A null or cancelled result keeps the previously shown debriefing summary.
        /// </summary>
        private async Task GetDebriefingSummary(CancellationToken token)
        {
            CrewDebriefingSummary summary = null;

            AddIsBusy();

            try
            {
                summary = await VMService.DataService.CrewingDataserviceAPI.GetCrewDebriefingSummaryByCplId(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (summary != null)
            {
                DebriefingSummary = summary;
            }
        }

        private async Task GetDespensationsSummaryByPoolId(CancellationToken token)
        {
            CrewDispensationsSummary summary = null;

            AddIsBusy();

            try
            {
                // The request is scoped to the mobilisation cell by its pool id, with
                // IsMobilisationCell set to true and CmpCellId left null.
                summary = await VMService.DataService.CrewingDataserviceAPI.GetDespensationsSummaryByPoolId(new GetDespensationsSummaryByPoolIdRequest { CplId = SelectedMobilisationCell.Identifier, IsMobilisationCell = true, CmpCellId = null }, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (summary != null)
            {
                DispensationsSummary = summary;
            }
        }

        /// <summary>
        /// Reads training bookings from CrewNotificationService rather than CrewingDataserviceAPI;
        /// a null or cancelled result keeps the previous summary.
        /// </summary>
        private async Task GetTrainingBookingsummaryByPoolId(CancellationToken token)
        {
            TrainingBookingsSummary summary = null;

            AddIsBusy();

            try
            {
                summary = await VMService.DataService.CrewNotificationService.GetTrainingBookingSummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (summary != null)
            {
                //Assign to global
                TrainingBookingsSummary = summary;
            }
        }

        private async Task GetTrainingNeedsSummaryCount(CancellationToken token)
        {
            MOTrainingNeedsSummary trainingNeedsSummary = null;

            // The request is built before AddIsBusy, so it reads
            // SelectedMobilisationCell.Identifier before the view is marked busy.
            CrewDashboardTrainingNeedsRequest request = new CrewDashboardTrainingNeedsRequest { MobilisationCellId = SelectedMobilisationCell.Identifier };

            AddIsBusy();
            try
            {
                trainingNeedsSummary = await VMService.DataService.CrewingDataserviceAPI.GetMOTrainingNeedSummaryByPool(request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation or a null response the earlier training needs summary stays bound.
            if (trainingNeedsSummary != null)
            {
                //Assign to global
                TrainingNeedsSummaryCount = trainingNeedsSummary;
            }
        }

        private async Task GetMODocumentSummaryCount(CancellationToken token)
        {
            MODocVerificationSummary docVerificationSummary = null;

            AddIsBusy();
            try
            {
                docVerificationSummary = await VMService.DataService.CrewingDataserviceAPI.GetMODocVerificationCountById(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Unlike the other summaries this wrapper is replaced unconditionally, so after a
            // cancellation or null response it is constructed around a null summary.
            DocVerificationSummary = new MODocVerificationSummaryViewModel(docVerificationSummary, NavigationContext);
        }

        private async Task GetDataQualityInactiveCrewSummary(CancellationToken token)
        {
            CrewMODataQualitySummary inactiveCrewDataQualitySummary = null;
            AddIsBusy();
            try
            {
                // false requests the inactive crew data quality summary; the active crew loader
                // below differs only in passing true.
                inactiveCrewDataQualitySummary = await VMService.DataService.CrewingDataserviceAPI.GetMODataQualitySummary(SelectedMobilisationCell.Identifier, false, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (inactiveCrewDataQualitySummary != null)
            {
                // The wrapper is only replaced when data came back, so a cancellation leaves the
                // previous inactive summary on screen.
                InactiveCrewDataQualitySummary = new CrewMODataQualitySummaryViewModel(inactiveCrewDataQualitySummary, NavigationContext, false);
            }
        }

        private async Task GetDataQualityActiveCrewSummary(CancellationToken token)
        {
            CrewMODataQualitySummary activeCrewDataQualitySummary = null;            
            AddIsBusy();
            try
            {
                activeCrewDataQualitySummary = await VMService.DataService.CrewingDataserviceAPI.GetMODataQualitySummary(SelectedMobilisationCell.Identifier, true, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (activeCrewDataQualitySummary != null)
            {
                // The third constructor argument is false here as well, the same as for the
                // inactive crew summary.
                ActiveCrewDataQualitySummary = new CrewMODataQualitySummaryViewModel(activeCrewDataQualitySummary, NavigationContext, false);
            }
        }

        /// <summary>
        /// Makes no call unless a cell with a non-blank identifier is selected, checking the
        /// backing field _selectedMobilisationCell.
        /// </summary>
        private async Task GetMOPoliciesCount(CancellationToken token)
        {
            // The summary is cleared first, so a missing cell, a blank identifier or a cancelled
            // call leaves it null rather than showing another cell's count.
            CrewMOPoliciesSummary = null;
            if (_selectedMobilisationCell != null && !string.IsNullOrWhiteSpace(_selectedMobilisationCell.Identifier))
            {
                AddIsBusy();
                try
                {
                    CrewMOPoliciesSummary = await VMService.DataService.SSCrewingAPI.GetCrewPolicyDetailsCount(SelectedMobilisationCell.Identifier, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task GetMOTasksSummaryCount(CancellationToken token)
        {
            MOTasksSummary tempMOTaskSummary = null;

            AddIsBusy();
            try
            {
                tempMOTaskSummary = await VMService.DataService.CrewingDataserviceAPI.GetMOTasksSummary(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempMOTaskSummary != null)
            {
                // AddTaskPieChartData reads MOTaskSummary, so it is only called after a non-null
                // summary has been stored.
                MOTaskSummary = tempMOTaskSummary;
                AddTaskPieChartData();
            }
        }
        /// <summary>
        /// Builds three charts, for assigned tasks, the user's cell tasks and owned tasks, each in
        /// the slice order active, due, overdue.
        /// </summary>
        private void AddTaskPieChartData()
        {
            //My Task summary chart data
            MobilisationMyTasksPieChart = new List<PiechartDetailsViewModel>()
            {
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.AssignedActiveTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.AssignedDueTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.AssignedOverdueTasks }
            };

            //My Cell Tasks summary chart data
            MobilisationMyCellTasksPieChart = new List<PiechartDetailsViewModel>()
            {
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.MyCellActiveTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.MyCellDueTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.MyCellOverdueTasks }
            };

            //Tasks I own summary chart data
            MobilisationTasksIOwnPieChart = new List<PiechartDetailsViewModel>()
            {
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.OwnerActiveTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.OwnerDueTasks },
                new PiechartDetailsViewModel { ValueData = MOTaskSummary.OwnerOverdueTasks }
            };

            // A chart whose counts are all zero is set to null, independently of the others; e.g.
            // assigned counts 0, 0, 0 with owner counts 1, 0, 2 hide only the first chart.
            if (MobilisationMyTasksPieChart.All(x => x.ValueData == 0))
            {
                MobilisationMyTasksPieChart = null;
            }
            if (MobilisationMyCellTasksPieChart.All(x => x.ValueData == 0))
            {
                MobilisationMyCellTasksPieChart = null;
            }
            if (MobilisationTasksIOwnPieChart.All(x => x.ValueData == 0))
            {
                MobilisationTasksIOwnPieChart = null;
            }
        }

        /// <summary>
        /// Method to get the overdue contract summary count
        /// </summary>
        /// <param name="token"></param>
        private async Task GetOverdueContractSummaryCount(CancellationToken token)
        {
            // Stays null on cancellation, which leads to the else branch at the end that zeroes
            // all three percentages while OverdueContractSummary keeps its previous value.
            MOOverdueContractSummary tempOverdueContractSummary = null;

            AddIsBusy();
            try
            {
                tempOverdueContractSummary = await VMService.DataService.CrewingDataserviceAPI.GetMOContractODSummaryByPoolId(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (tempOverdueContractSummary != null)
            {
                OverdueContractSummary = tempOverdueContractSummary;

                // OnboardCount is read through .Value, so the service summary is expected to
                // always carry an onboard count.
                int totalOnboardCrewCount = OverdueContractSummary.OnboardCount.Value;

                // Zero onboard crew would make the divisions below divide by zero, so that case
                // sets every percentage to 0.
                if (totalOnboardCrewCount > 0)
                {
                    if (OverdueContractSummary.CriticalOverdueCount.HasValue)
                    {
                        // Decimal division, then rounded to two places; e.g. 3 critical out of 40
                        // onboard gives 3 / 40 = 0.075, times 100 = 7.50.
                        CriticalOverduePercentage = Math.Round((Convert.ToDecimal(OverdueContractSummary.CriticalOverdueCount.Value) / totalOnboardCrewCount) * 100, 2);
                    }
                    else { CriticalOverduePercentage = 00; }

                    // A missing count produces 0 for that band alone; the other bands are still
                    // computed.
                    if (OverdueContractSummary.WarningOverdueCount.HasValue)
                    {
                        WarningOverduePercentage = Math.Round((Convert.ToDecimal(OverdueContractSummary.WarningOverdueCount.Value) / totalOnboardCrewCount) * 100, 2);
                    }
                    else { WarningOverduePercentage = 00; }

                    if (OverdueContractSummary.OneDayOverdueCount.HasValue)
                    {
                        OneDayOverduePercentage = Math.Round((Convert.ToDecimal(OverdueContractSummary.OneDayOverdueCount.Value) / totalOnboardCrewCount) * 100, 2);
                    }
                    else { OneDayOverduePercentage = 00; }
                }
                else
                {
                    CriticalOverduePercentage = 00;
                    WarningOverduePercentage = 00;
                    OneDayOverduePercentage = 00;
                }
            }
            else
            {
                CriticalOverduePercentage = 00;
                WarningOverduePercentage = 00;
                OneDayOverduePercentage = 00;
            }
        }

        /// <summary>
        /// Method to get the Embarked DisEmbarked summary count
        /// </summary>
        /// <param name="token"></param>
        private async Task GetEmbarkDisEmbarkSummaryById(CancellationToken token)
        {
            MOEmbarkDisEmbarkSummary moEmbarkDisEmbarkSummary = null;

            AddIsBusy();

            try
            {
                moEmbarkDisEmbarkSummary = await VMService.DataService.CrewingDataserviceAPI.GetEmbarkDisEmbarkSummaryById(SelectedMobilisationCell.Identifier, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (moEmbarkDisEmbarkSummary != null)
            {
                // A fresh wrapper is built only for a non-null summary; a cancelled call keeps the
                // previously shown embark and disembark figures.
                MobilisationSummaryDetails = new MOEmbarkDisEmbarkSummaryViewModel(moEmbarkDisEmbarkSummary, NavigationContext);
            }
        }
        #endregion
    }
}
