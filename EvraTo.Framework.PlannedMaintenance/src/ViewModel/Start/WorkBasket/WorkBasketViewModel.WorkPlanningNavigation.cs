using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// True when the selected work order is linked to an MOC for its reschedule; the alert is
        /// shown only when text is given, so a caller can test silently with null.
        /// </summary>
        private bool WorkOrderHasActivePostponeviaMocRequest(string alertText)
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.HasRescheduleWorkOrderViaMocLinked)
            {
                if (!string.IsNullOrWhiteSpace(alertText))
                {
                    VMService.DialogService.Alert(alertText);
                }
                return true;
            }

            return false;
        }

        private bool CanNavigateToWorkPlanningModule()
        {
            return HasWorkPlanningAccess && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null;
        }

        /// <summary>
        /// Opens Control of Work on the selected work order's due date; with no selection it opens
        /// on the next seven days (today plus six).
        /// </summary>
        private void NavigateToWorkPlanningModule()
        {
            DateTime now = DateTime.Now;
            var workOrder = SelectedWorkOrder != null ? SelectedWorkOrder.WorkBasketJobDetail : null;

            PlannedMaintenanceStartParameter parameters = new PlannedMaintenanceStartParameter
            {
                StartDate = (workOrder == null) ? now : workOrder.DueDate,
                EndDate = (workOrder == null) ? now.AddDays(6) : workOrder.DueDate,
                MenuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = _vesselId
                },
                ShowDue = true,
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,
                WorkOrderId = workOrder != null ? workOrder.WorkOrderId : null,
                WorkPlanningJobNumber = workOrder != null ? workOrder.WorkPlanningJobNumber : null
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(parameters);
        }

        /// <summary>
        /// Linking needs service requisitions to be required for the selected work order.
        /// </summary>
        private bool CanLinkRequisition()
        {
            return SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
                && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.HasValue
                && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.Value;
        }

        /// <summary>
        /// The history id of the work order's current report; null when the call is cancelled or
        /// an id is blank.
        /// </summary>
        private async Task<string> GetWorkOrderHistoryId(string vesselId, string workOrderId)
        {
            string workOrderHistoryId = null;
            if (string.IsNullOrWhiteSpace(vesselId) || string.IsNullOrWhiteSpace(workOrderId))
            {
                return workOrderHistoryId;
            }

            AddIsBusy();
            try
            {
                workOrderHistoryId = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryId(vesselId, workOrderId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            return workOrderHistoryId;
        }

        /// <summary>
        /// Show Report E-Form Required Work Orders
        /// </summary>
        private bool? ShowReportEformRequiredWorkOrders()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowReportEformRequiredWorkOrders == true)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Show Service Requisition Required Work Orders
        /// </summary>
        private bool? ShowServiceRequisitionRequired()
        {
            if (WorkBasketFilterView != null && WorkBasketFilterView.Filter != null && WorkBasketFilterView.Filter.ShowServiceReuisitionRequired == true)
            {
                return true;
            }
            return null;
        }
    }
}
