/*
 * Opens the screens behind the per-row actions of the work planning detail list and decides when
 * each action is enabled. Each action is a pair: a Can method that the command binding can query,
 * and an execute method. The execute methods take the row passed in, or else the first checked row
 * in Items. They copy the vessel, parent ID, user authority and the row's identifiers into a
 * PMSNavigationParameter whose save callback is RefreshAfterPlanCOW. Most of them then open the
 * plan dialog for work orders and the ad hoc job editor for other rows. Enablement depends on how
 * many rows are checked, the row's StatusId, the status keys in _availableActionRights and, for
 * area authority, the user's authority attributes.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        private void PlanCOW(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // An explicit row wins; otherwise the first checked row is used, so with rows A and B
            // both checked, A is planned. There is no null check after this, so a row must be
            // passed or checked before this runs.
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);

            // RefreshAfterPlanCOW is handed over as OnWorkPlanningDetailsSaved, so the list
            // reloads once the dialog saves.
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                WorkPlanningId = currentSelectedItem.PpwId,
                StatusId = currentSelectedItem.StatusId,
                IsInViewMode = false,
                SourceId = currentSelectedItem.SourceId,
                SourceTypeId = currentSelectedItem.SourceTypeId,
                ScheduleTaskId = currentSelectedItem.PstId,
                JobId = currentSelectedItem.PjbId,
                JobName = currentSelectedItem.TaskName,

                OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                HasSimOps = currentSelectedItem.HasSimOps,
                ComponentId = currentSelectedItem.PtrId
            };

            // Unlike the approval actions below, this always opens the plan dialog, whatever
            // IsWorkOrder says.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
        }

        /// <summary>
        /// Editing is allowed only for rows whose status is Ongoing or Saved, compared by the key
        /// that EnumsHelper returns for each status.
        /// </summary>
        private bool CanEdit(WorkPlannedDetailResponseViewModel selectedItem)
        {
            if (selectedItem is null)
            {
                // From the toolbar, exactly one row must be checked: zero or two checked rows give
                // false, and a null Items gives false without evaluating the rest.
                return (Items != null ? Items.Count(x => x.IsSelected) == 1 && (Items.FirstOrDefault(x => x.IsSelected).StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Ongoing)
                        || Items.FirstOrDefault(x => x.IsSelected).StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Saved)) : false);
            }

            // With an explicit row, the checked state of other rows does not matter.
            return selectedItem is not null && (selectedItem.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Ongoing)
                || selectedItem.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Saved));
        }

        /// <summary>
        /// Builds the same parameter as PlanCOW and opens the same dialog, so Edit and PlanCOW
        /// reach the same screen with the same data.
        /// </summary>
        private void Edit(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);

            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                UserAuthorityDetail = _userAuthorityDetail,
                WorkPlanningId = currentSelectedItem.PpwId,
                StatusId = currentSelectedItem.StatusId,
                IsInViewMode = false,
               
                SourceId = currentSelectedItem.SourceId,
                SourceTypeId = currentSelectedItem.SourceTypeId,
                ScheduleTaskId = currentSelectedItem.PstId,
                JobId = currentSelectedItem.PjbId,
                JobName = currentSelectedItem.TaskName,

                OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                HasSimOps = currentSelectedItem.HasSimOps,
                ComponentId = currentSelectedItem.PtrId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
        }

        private bool CanUpdateCOW(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var currentSelectedItem = selectedItem ?? (Items is not null && Items.Any()
                    && Items.Count(x => x.IsSelected) == 1 ? Items.FirstOrDefault(x => x.IsSelected) : null);

            // The result depends only on the action rights, not on the row: it is true when the
            // rights list holds the key of ApprovedByOffice or of Saved, and a null list gives
            // false.
            return _availableActionRights is not null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.ApprovedByOffice)
                    || x == EnumsHelper.GetKeyValue(WorkPlanningStatus.Saved));
        }

        private void UpdateCOW(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Here a missing row is tolerated: with nothing passed and nothing checked, the method
            // does nothing.
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);

            if (currentSelectedItem != null)
            {
                var parameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    UserAuthorityDetail = _userAuthorityDetail,
                    WorkPlanningId = currentSelectedItem.PpwId,
                    StatusId = currentSelectedItem.StatusId,
                    IsInViewMode = false,
                    SourceId = currentSelectedItem.SourceId,
                    SourceTypeId = currentSelectedItem.SourceTypeId,
                    ScheduleTaskId = currentSelectedItem.PstId,
                    JobId = currentSelectedItem.PjbId,
                    JobName = currentSelectedItem.TaskName,

                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                    HasSimOps = currentSelectedItem.HasSimOps,
                    ComponentId = currentSelectedItem.PtrId,
                };

                // Work orders open the plan dialog. Other rows open the ad hoc job editor with the
                // same parameter.
                if (currentSelectedItem.IsWorkOrder)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, parameter);
                }
            }
        }

        private bool CanToolboxTalk(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var currentSelectedItem = selectedItem ?? (Items is not null && Items.Any()
                    && Items.Count(x => x.IsSelected) == 1 ? Items.FirstOrDefault(x => x.IsSelected) : null);

            // True only when the rights list holds the key of Saved. No other status key enables
            // this action.
            return _availableActionRights is not null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.Saved));
        }

        private void ToolboxTalk(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);

            if (currentSelectedItem != null)
            {
                // The parameter has the same fields as in UpdateCOW, so the target view receives
                // the same identifiers for a toolbox talk as for an update.
                var parameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    UserAuthorityDetail = _userAuthorityDetail,
                    WorkPlanningId = currentSelectedItem.PpwId,
                    StatusId = currentSelectedItem.StatusId,
                    IsInViewMode = false,
                   
                    SourceId = currentSelectedItem.SourceId,
                    SourceTypeId = currentSelectedItem.SourceTypeId,
                    ScheduleTaskId = currentSelectedItem.PstId,
                    JobId = currentSelectedItem.PjbId,
                    JobName = currentSelectedItem.TaskName,

                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                    HasSimOps = currentSelectedItem.HasSimOps,
                    ComponentId = currentSelectedItem.PtrId,
                };

                if (currentSelectedItem.IsWorkOrder)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, parameter);
                }
            }
        }

        private bool CanOfficeApprove(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // The row is resolved strictly: an explicit row, or the single checked row. With two
            // rows checked this yields null, and the method returns false.
            var currentSelectedItem = selectedItem ?? (Items is not null && Items.Any()
                    && Items.Count(x => x.IsSelected) == 1 ? Items.FirstOrDefault(x => x.IsSelected) : null);

            // Office approval also needs the AreaAuthorityApproved key in the action rights.
            return currentSelectedItem is not null && _availableActionRights is not null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApproved));
        }

        private void OfficeApprove(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Unlike CanOfficeApprove, this takes the first checked row even when several are
            // checked.
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);
            if (currentSelectedItem != null)
            {
                var parameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    UserAuthorityDetail = _userAuthorityDetail,
                    WorkPlanningId = currentSelectedItem.PpwId,
                    StatusId = currentSelectedItem.StatusId,
                    IsInViewMode = false,
                   
                    SourceId = currentSelectedItem.SourceId,
                    SourceTypeId = currentSelectedItem.SourceTypeId,
                    ScheduleTaskId = currentSelectedItem.PstId,
                    JobId = currentSelectedItem.PjbId,
                    JobName = currentSelectedItem.TaskName,

                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                    HasSimOps = currentSelectedItem.HasSimOps,
                    ComponentId = currentSelectedItem.PtrId,


                };

                // The approval itself happens in the opened view; this method only chooses between
                // the plan dialog and the ad hoc job editor.
                if (currentSelectedItem.IsWorkOrder)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, parameter);
                }
            }
        }

        private bool CanAwaitingAreaAuthorityApproval()
        {
            // The filter action is never disabled.
            return true;
        }

        private void AwaitingAreaAuthorityApproval()
        {
            // Asks the owner to filter to rows awaiting area authority. If no handler is attached,
            // nothing happens.
            this.FilterAwaitingAreaAuthority?.Invoke();
        }

        /// <summary>
        /// Two policies decide area authority approval. When crew certificates are required for
        /// control of work, the user needs the ApproverAuthorityByAreaAuthority attribute.
        /// Otherwise the action rights must hold the key of OfficeApproved.
        /// </summary>
        private bool CanAreaAuthorityApprove(WorkPlannedDetailResponseViewModel selectedItem)
        {
            bool isEnabled = false;
            if (selectedItem is null)
            {
                // Without an explicit row, exactly one row must be checked; otherwise the result
                // stays false.
                if (Items is not null && Items.Where(x => x.IsSelected).Count() == 1)
                {
                    if (_isCrewCertificateRequiredForControlOfWork)
                    {
                        // The user and their detail list are both checked for null before the
                        // search. If either is missing, approval is disabled.
                        isEnabled = (_userAuthorityDetail is not null && _userAuthorityDetail.UserAuthorityDetail is not null
                            && _userAuthorityDetail.UserAuthorityDetail.Any(x => x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.ApproverAuthorityByAreaAuthority)));
                    }
                    else
                    {
                        isEnabled = _availableActionRights is not null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.OfficeApproved));
                    }
                }
            }
            else
            {
                // With an explicit row, the same two policies apply without the selection count
                // check.
                if (_isCrewCertificateRequiredForControlOfWork)
                {
                    isEnabled = (_userAuthorityDetail is not null && _userAuthorityDetail.UserAuthorityDetail is not null
                            && _userAuthorityDetail.UserAuthorityDetail.Any(x => x.AttributeId == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.ApproverAuthorityByAreaAuthority)));
                }
                else
                {
                    isEnabled = _availableActionRights is not null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(WorkPlanningStatus.OfficeApproved));
                }
            }
            return isEnabled;
        }

        private void AreaAuthorityApprove(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // Resolves the row the same way as the other execute methods, then opens the view that
            // matches the row type.
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);
            if (currentSelectedItem != null)
            {
                var parameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    UserAuthorityDetail = _userAuthorityDetail,
                    WorkPlanningId = currentSelectedItem.PpwId,
                    StatusId = currentSelectedItem.StatusId,
                    IsInViewMode = false,
                    
                    SourceId = currentSelectedItem.SourceId,
                    SourceTypeId = currentSelectedItem.SourceTypeId,
                    ScheduleTaskId = currentSelectedItem.PstId,
                    JobId = currentSelectedItem.PjbId,
                    JobName = currentSelectedItem.TaskName,

                    OnWorkPlanningDetailsSaved = RefreshAfterPlanCOW,
                    HasSimOps = currentSelectedItem.HasSimOps,
                    ComponentId = currentSelectedItem.PtrId,
                };

                if (currentSelectedItem.IsWorkOrder)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, parameter);
                }
            }
        }

        private bool CanPrintJobDetailReport(WorkPlannedDetailResponseViewModel selectedItem)
        {
            // The parenthesised condition picks the row check, and the security permission is then
            // required in both cases. An explicit row needs a non-blank PpwId, for example a value
            // made only of spaces fails. Otherwise exactly one checked row with a non-blank PpwId
            // is needed.
            return (selectedItem is not null ? !string.IsNullOrWhiteSpace(selectedItem.PpwId) 
                    : Items is not null && Items.Count(x => x.IsSelected) == 1 && !string.IsNullOrWhiteSpace(Items.FirstOrDefault(x => x.IsSelected).PpwId)) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "B522168D-67E4-4D6B-BFB3-CD8BE9BAA493").Permission;
        }

        private void PrintJobDetailReport(WorkPlannedDetailResponseViewModel selectedItem)
        {
            var currentSelectedItem = selectedItem != null ? selectedItem : Items.FirstOrDefault(x => x.IsSelected);
            // Passes only the resolved row's PpwId to PrintJobDetailReportAsync. The row is not
            // checked for null first, so a row must be passed or checked.
            var onClick = this.PrintJobDetailReportAsync(currentSelectedItem.PpwId);
        }
    }
}
