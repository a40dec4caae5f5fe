/*
 * Decides whether the review, edit-review, update-review, HSE/safety-precaution and Control of
 * Work planning actions are enabled for work-planning rows, and opens the matching view when they
 * run. Each action has a Can/Do pair that takes an optional row: a non-null row means a one-row
 * action, and null means the action works on every row in Items whose IsSelected is true. The Can
 * methods combine row status checks with a module security key. The Do methods pack the chosen
 * entities, _vesselId and a refresh callback into a PMSNavigationParameter, so the list reloads
 * once the opened view saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        #region CanReview

        /// <summary>
        /// With no row passed, this is true only when Items is non-empty, at least one row is
        /// checked, and every checked row's StatusId is blank, Reviewed or Planned. For example,
        /// checked rows with Planned and Initiated give false because of Initiated. A single passed
        /// row must have one of those same statuses.
        /// </summary>
        private bool CanReview(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                var revalidatePlannedWorkOrders = true;
                revalidatePlannedWorkOrders = Items != null && Items.Count != 0;

                if (Items != null)
                {
                    var selectedItems =
                        Items.Where(x => x.IsSelected)
                            .ToList();
                    // The Any looks for a checked row whose status is set but is neither Reviewed
                    // nor Planned. An empty selection also turns the action off.
                    if (selectedItems != null && (selectedItems.Any(x =>
                                                    !string.IsNullOrWhiteSpace(x.StatusId) &&
                                                    x.StatusId != EnumsHelper
                                                            .GetKeyValue<WorkPlanningStatus>(
                                                                WorkPlanningStatus.Reviewed) &&
                                                    x.StatusId != EnumsHelper
                                                            .GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Planned)) ||
                                                selectedItems.Count == 0))
                    {
                        revalidatePlannedWorkOrders = false;
                    }
                }

                // The && short-circuits, so the security key is read only when the row checks have
                // passed.
                return revalidatePlannedWorkOrders && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission;
            }

            return selectedItem != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission
                   && (selectedItem.StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Reviewed) || selectedItem.StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Planned)
                   || string.IsNullOrWhiteSpace(selectedItem.StatusId));
        }

        #endregion CanReview

        #region Review

        /// <summary>
        /// Collects the passed row's entity, or the entities of all checked rows, and opens the
        /// review view with them. RefreshAfterPlanCOW is the save callback, so a saved review
        /// reloads the list with the returned job id remembered.
        /// </summary>
        private void Review(WorkPlannedDetailResponseViewModel selectedItem)
        {
            List<WorkPlannedDetailResponse> selectedWorkOrders = null;

            if (selectedItem != null)
            {
                selectedWorkOrders = new List<WorkPlannedDetailResponse> { selectedItem.Entity };
            }
            else
            {
                selectedWorkOrders =
                    Items.Where(x => x.IsSelected)
                        .Select(x => x.Entity)
                        .ToList();
            }

            if (selectedWorkOrders != null)
            {
                var navigationParameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    SelectedWorkOrders = selectedWorkOrders,
                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToReviewWorkOrderDetailsView(NavigationContext,
                    navigationParameter);
            }
        }

        #endregion Review

        #region EditReview

        /// <summary>
        /// With no row passed, at least one checked row must have both StatusId and MlaIdRiskFactor
        /// set, and then every checked row must pass CheckCanEditReview. For example, checked rows
        /// (Planned, any factor) and (COWCriteria, COWCriteria) give true. Adding a row with
        /// (RiskAssessmentCompleted, COWCriteria) gives false.
        /// </summary>
        private bool CanEditReview(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                bool revalidatePlannedWorkOrders = false;

                revalidatePlannedWorkOrders = Items != null && Items.Any();

                if (revalidatePlannedWorkOrders)
                {
                    var selectedItems = Items.Where(x => x.IsSelected).ToList();

                    revalidatePlannedWorkOrders = selectedItems != null && selectedItems.Any(x =>
                    !string.IsNullOrWhiteSpace(x.StatusId) && !string.IsNullOrWhiteSpace(x.MlaIdRiskFactor));

                    if (revalidatePlannedWorkOrders)
                    {
                        // The flag is combined with &&, so one failing row makes it false for
                        // good, and CheckCanEditReview is skipped for the rows after it.
                        selectedItems.ForEach(x =>
                        {
                            revalidatePlannedWorkOrders = revalidatePlannedWorkOrders && CheckCanEditReview(x.StatusId, x.MlaIdRiskFactor);
                        });
                    }
                }
                return revalidatePlannedWorkOrders && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission;
            }

            // A single row needs both status and risk factor set before the status/factor pairing
            // is checked.
            return selectedItem != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission && !string.IsNullOrWhiteSpace(selectedItem.StatusId)
                   && !string.IsNullOrWhiteSpace(selectedItem.MlaIdRiskFactor) && CheckCanEditReview(selectedItem.StatusId, selectedItem.MlaIdRiskFactor);
        }

        /// <summary>
        /// Accepts three cases: status COWCriteria with risk factor COWCriteria; status
        /// RiskAssessmentCompleted with risk factor RiskAssessmentPerformed or
        /// RiskAssessmentSelected; or status Planned or Reviewed with any risk factor. Every other
        /// pairing returns false. CanEditReview and CanUpdateReview both use this rule.
        /// </summary>
        private bool CheckCanEditReview(string statusId, string mlaIdRiskFactor)
        {
            if ((statusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.COWCriteria)) && (mlaIdRiskFactor == EnumsHelper.GetKeyValue<COWRiskFactor>(COWRiskFactor.COWCriteria)))
            {
                return true;
            }

            if ((statusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.RiskAssessmentCompleted)) && ((mlaIdRiskFactor == EnumsHelper.GetKeyValue<COWRiskFactor>(COWRiskFactor.RiskAssessmentPerformed)) || (mlaIdRiskFactor == EnumsHelper.GetKeyValue<COWRiskFactor>(COWRiskFactor.RiskAssessmentSelected))))
            {
                return true;
            }

            if ((statusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Planned)) || (statusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Reviewed)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the same entity list as Review but opens the review view with IsInEditMode set to
        /// true.
        /// </summary>
        private void EditReview(WorkPlannedDetailResponseViewModel selectedItem)
        {
            List<WorkPlannedDetailResponse> selectedWorkOrders = null;

            if (selectedItem != null)
            {
                selectedWorkOrders = new List<WorkPlannedDetailResponse> { selectedItem.Entity };
            }
            else
            {
                selectedWorkOrders =
                    Items.Where(x => x.IsSelected)
                        .Select(x => x.Entity)
                        .ToList();
            }
            // Navigation needs either a single passed selectedItem or at least one checked row
            // in Items.
            if (selectedItem != null || (Items != null && Items.Any(x => x.IsSelected == true)))
            {
                var navigationParameter = new PMSNavigationParameter
                {
                    IsInEditMode = true,
                    VesselId = _vesselId,
                    SelectedWorkOrders = selectedWorkOrders,
                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToReviewWorkOrderDetailsView(NavigationContext,
                    navigationParameter);
            }
        }
        #endregion EditReview

        #region UpdateReview

        /// <summary>
        /// Applies the CheckCanEditReview rule to every checked row, or to the passed row, and also
        /// requires IsWorkOrder. Unlike CanEditReview, it does not first require a non-blank status
        /// and risk factor.
        /// </summary>
        private bool CanUpdateReview(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                bool revalidatePlannedWorkOrders = true;

                revalidatePlannedWorkOrders = Items != null && Items.Count != 0;

                if (Items != null)
                {
                    var selectedItems = Items.Where(x => x.IsSelected).ToList();

                    // An empty selection makes the result false even when Items has rows.
                    revalidatePlannedWorkOrders = selectedItems.Count > 0 && revalidatePlannedWorkOrders;

                    if (revalidatePlannedWorkOrders)
                    {
                        selectedItems.ForEach(x =>
                        {
                            revalidatePlannedWorkOrders = revalidatePlannedWorkOrders && CheckCanEditReview(x.StatusId, x.MlaIdRiskFactor) && x.IsWorkOrder;
                        });
                    }
                }
                return revalidatePlannedWorkOrders && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission;
            }
            if (selectedItem != null)
            {
                return selectedItem != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "45AD3E17-F07B-4DB6-804B-BCC7A6D28691").Permission && CheckCanEditReview(selectedItem.StatusId, selectedItem.MlaIdRiskFactor) && selectedItem.IsWorkOrder;
            }

            return false;
        }

        /// <summary>
        /// Opens the same review view as Review and EditReview, but with the OnWorkPlanningJobSaved
        /// callback, which is wired to RefreshListing instead of RefreshAfterPlanCOW.
        /// </summary>
        private void UpdateReview(WorkPlannedDetailResponseViewModel selectedItem)
        {
            List<WorkPlannedDetailResponse> selectedWorkOrders = null;

            if (selectedItem != null)
            {
                selectedWorkOrders = new List<WorkPlannedDetailResponse> { selectedItem.Entity };
            }
            else
            {
                selectedWorkOrders =
                    Items.Where(x => x.IsSelected)
                        .Select(x => x.Entity)
                        .ToList();
            }

            if (selectedWorkOrders != null)
            {
                var navigationParameter = new PMSNavigationParameter
                {
                    IsInEditMode = !selectedWorkOrders.Any(x => string.IsNullOrWhiteSpace(x.PpwId)),
                    VesselId = _vesselId,
                    SelectedWorkOrders = selectedWorkOrders,
                    OnWorkPlanningJobSaved = RefreshListing
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToReviewWorkOrderDetailsView(NavigationContext,
                    navigationParameter);
            }
        }

        #endregion UpdateReview

        #region AddHseSafetyPrecautions
        /// <summary>
        /// Needs exactly one target row, and it must be a work order. It also needs either
        /// WorkOrderHSEAssessmentRequired, or JobStatus Deleted while
        /// _enableHseAndSafetyPrecautionsInSWO is on. No security key is checked here.
        /// </summary>
        private bool CanAddHseSafetyPrecautions(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                // The Count() == 1 test comes before the FirstOrDefault calls, so those calls
                // always find a checked row.
                return Items != null && Items.Where(x => x.IsSelected).Count() == 1 && Items.FirstOrDefault(x => x.IsSelected).IsWorkOrder && ((Items.FirstOrDefault(x => x.IsSelected).JobStatus == JobStatus.Deleted && _enableHseAndSafetyPrecautionsInSWO) || Items.FirstOrDefault(x => x.IsSelected).WorkOrderHSEAssessmentRequired);
            }

            return selectedItem != null && selectedItem.IsWorkOrder && ((selectedItem.JobStatus == JobStatus.Deleted && _enableHseAndSafetyPrecautionsInSWO) || selectedItem.WorkOrderHSEAssessmentRequired);
        }

        private void AddHseSafetyPrecautions(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Uses the passed row, or else the first checked row. CanAddHseSafetyPrecautions makes
            // sure there is only one.
            var currentItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);

            if (currentItem != null)
            {
                // Only the statuses RiskAssessmentCompleted, Planned, Initiated and Reviewed lead
                // to navigation. Any other StatusId shows the alert, and nothing is opened.
                if (currentItem.StatusId != EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.RiskAssessmentCompleted)
                                            && currentItem.StatusId != EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Planned)
                                            && currentItem.StatusId != EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Initiated)
                                            && currentItem.StatusId != EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.Reviewed))
                {
                    VMService.DialogService.Alert("HSE/Safety Precautions cannot be updated as Control of Work is planned for this Work Order.");
                }
                else
                {
                    // Both WorkOrderId and SourceId take the row's SourceId, with SWO as the
                    // risk-assessment source type and WORKORDER as the safety-precaution source.
                    // ParentId is this view model's ID, and RefreshList is the save callback.
                    var navigationParameter = new PMSNavigationParameter
                    {
                        ScheduleTaskId = currentItem.PstId,
                        VesselId = currentItem.VesselId,
                        ComponentId = currentItem.PtrId,
                        SystemAreaId = currentItem.PgrId,
                        WorkOrderId = currentItem.SourceId,
                        SourceId = currentItem.SourceId,
                        SourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.SWO),
                        ParentId = ID,
                        SaveAction = RefreshList,
                        SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.WORKORDER)
                    };

                    VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navigationParameter);
                }
            }
        }

        #endregion

        #region PlanCOW

        /// <summary>
        /// Stores the returned job id before calling RefreshList, so the id is already set in
        /// _selectedJobId when the list reloads.
        /// </summary>
        private void RefreshAfterPlanCOW(string ppwId)
        {
            SetSelectedJobId(ppwId);
            RefreshList();
        }

        /// <summary>
        /// Public setter for _selectedJobId. RefreshAfterPlanCOW also uses it before each reload.
        /// </summary>
        public void SetSelectedJobId(string ppwId)
        {
            _selectedJobId = ppwId;
        }
        /// <summary>
        /// Uses a different security key from the review actions. It needs exactly one target row
        /// with status RiskAssessmentCompleted.
        /// </summary>
        private bool CanPlanCOW(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem == null)
            {
                // The permission is checked first here. The Count() == 1 test makes sure the
                // FirstOrDefault that follows returns a row.
                return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "86484ECE-9DB0-4208-8D52-2992EF463B4F").Permission && Items != null && Items.Where(x => x.IsSelected).Count() == 1 && Items.FirstOrDefault(x => x.IsSelected).StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.RiskAssessmentCompleted);
            }

            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "86484ECE-9DB0-4208-8D52-2992EF463B4F").Permission && selectedItem != null && selectedItem.StatusId == EnumsHelper.GetKeyValue<WorkPlanningStatus>(WorkPlanningStatus.RiskAssessmentCompleted);
        }
        #endregion PlanCOW
    }
}
