/*
 * Turns refreshed purchase orders and inspections into task-board cards and task-grid rows, and
 * saves status changes for certificates, landing forms, defects and inspections through the port
 * planning data service. The certificate, landing form and defect saves share one pattern: swap
 * the cancellation token, bracket the service call with AddIsBusy and RemoveIsBusy, show a success
 * or error alert, then call Cleanup on _tasks and Refresh to reload. The two refresh-completed
 * handlers add one card to Tasks and one item to TaskList per record, register a module selection
 * entry and re-sort the grid. Purchase order statuses are folded into port planning states by two
 * parallel mapping methods.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using View = EvraTo.Framework.PortPlanning.View.PortTasksView;
using Telerik.Windows.Controls.TaskBoard;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using Telerik.Windows.Documents.Spreadsheet.Commanding;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public partial class PortTasksViewModel : BaseViewModel
    {
        /// <summary>
        /// Saves certificate status from the request and then reloads the view whatever the
        /// outcome, so the board reflects the stored state even after a failed save.
        /// </summary>
        private async Task UpdateCertificateStatesAsync(PortActivityStatusRequest request)
        {
            // The previous token is released before a new one is created, so this save runs under
            // its own fresh token.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();
            // Stays null if the call is cancelled, which sends the flow to the error alert below.
            UpdateResponse<bool> response = null;
            AddIsBusy();
            // Only cancellation is swallowed here; any other exception leaves the method after the
            // finally block, skipping the alert and the refresh.
            try
            {
                response = await VMService.DataService.PortPlanningService.SaveCertificateStatus(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // In finally so the busy counter added above is always removed, even on
                // cancellation or exception.
                RemoveIsBusy();
            }

            // Success needs both a response and a true Result; a null response (cancelled) or a
            // false Result both show the error alert.
            if ((response != null) && (response.Result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Certificate updated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Updating Certificate failed.");
            }

            // Cleanup runs before Refresh so the reload starts from a cleared task collection.
            if (_tasks != null)
            {
                _tasks.Cleanup();
            }

            Refresh();
        }

        /// <summary>
        /// Same flow as the certificate save, but for landing form status.
        /// </summary>
        private async Task UpdateLandingStatesAsync(PortActivityStatusRequest request)
        {
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                // With a null request no service call is made, response stays null and the user
                // sees the failure alert.
                if (request != null)
                {
                    response = await VMService.DataService.PortPlanningService.SaveLandingFormDetailsStatus(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if ((response != null) && (response.Result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Landing form updated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Updating Landing form failed.");
            }

            if (_tasks != null)
            {
                _tasks.Cleanup();
            }

            Refresh();
        }

        /// <summary>
        /// Same flow as the landing form save, but saves defect status through the defect service
        /// call.
        /// </summary>
        private async Task UpdateDefectStatesAsync(PortActivityStatusRequest request)
        {
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                // A null request skips the call and ends in the error alert, as in the landing
                // form save.
                if (request != null)
                {
                    response = await VMService.DataService.PortPlanningService.SaveDefectManagerInPortPlanning(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if ((response != null) && (response.Result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Defect updated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Updating defect failed.");
            }

            if (_tasks != null)
            {
                _tasks.Cleanup();
            }

            Refresh();
        }

        /// <summary>
        /// Pushes the current vessel, start date and position id into the renewed certificates list
        /// before reloading it; does nothing when that list does not exist.
        /// </summary>
        private void RefreshRenewedCertificates()
        {
            if (_renewedCertificates != null)
            {
                _renewedCertificates.SetParameters(_vesselId, _startDate, _posId);
                _renewedCertificates.Refresh();
            }
        }

        /// <summary>
        /// Builds the Expected Deliveries part of the board once the orders expander has loaded;
        /// each order yields a board card and a grid row.
        /// </summary>
        private void OnOrdersRefreshCompleted()
        {

            // Nothing is added if the expander, its orders, or _tasks are missing, or if there are
            // no orders; the busy, header and command updates below still run.
            if ((_ordersExpander != null) && (_ordersExpander.Orders != null) && _ordersExpander.Orders.Any() && (_tasks != null))
            {
                foreach (PortOrderDetailViewModel order in _ordersExpander.Orders)
                {
                    // The card category comes from the entry at index 2 of _categories, so that
                    // list must hold at least three entries.
                    OrderPortPlanningTaskBoardCardModel card =
                        new OrderPortPlanningTaskBoardCardModel(_categories[2].CategoryName, order.OrderNumberAndCoyId)
                        {
                            CategoryName = _categories[2].CategoryName,
                            ShowCategoryIndicator = true,
                            State = GetOrderState(order.OrderStatus),
                            Title = order.OrderNumberAndCoyId,
                            Description = order.OrderName + " " + order.OrderTypeName,
                            Status = order.OrderStatus != null ? order.OrderStatus.Value.GetDescription<PurchaseOrderStatus>() : null,
                            StatusColor = order.OrderStatusColor,
                            StatusShortCode = order.OrderStatus != null ? order.OrderStatus.Value.GetKeyValue<PurchaseOrderStatus>() : null,
                            Order = order,
                        };
                    // The grid row uses the same mapped state for StateId and StatusId; an order
                    // in Delivered maps to the Completed key, so IsCompleted is true and
                    // StatusColor is KPI.ApprovedPlan, while a Sent order maps to Planned and gets
                    // KPI.VerificationConcern.
                    var t = new OrdersPortPlanningTaskItem(NavigationContext, order)
                    {
                        StateId = GetOrderState(order.OrderStatus),
                        StatusId = GetOrderState(order.OrderStatus),
                        Status =
                            order.OrderStatus != null
                                ? order.OrderStatus.Value.GetDescription<PurchaseOrderStatus>()
                                : null,
                        ItemNo = order.OrderNumberAndCoyId,
                        Title = order.OrderName + " " + order.OrderTypeName,
                        ModuleName = "Expected Deliveries",
                        DueDate = order.ExpectDeliveryDate,
                        IsCompleted = GetOrderState(order.OrderStatus) == PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>(),
                        StatusColor = GetOrderState(order.OrderStatus) == PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>() ? KPI.ApprovedPlan : KPI.VerificationConcern,
                        ModuleSortOrder = 1,
                        ResponsibleRank = order.Responsibility,
                        UserName = order.UserName,
                        ActivityStatus = GetOrderPortPlanningStatusDescription(order.OrderStatus)
                    };

                    // The row and the card are added together, so TaskList and Tasks gain the same
                    // number of entries for orders.
                    TaskList.Add(t);
                    Tasks.Add(card);

                }
                // Registers the Expected Delivery module with its item count, ticked only when a
                // module selection exists and has expected deliveries selected.
                this.AddModuleSelectionTemplate(_ordersExpander.Orders.ItemsCount, "Expected Delivery",
                            PortPlanningModules.Orders.GetKeyValue<PortPlanningModules>(), (_moduleSelection != null) && (_moduleSelection.IsExpectedDeliveriesSelected));
                // ModuleSortOrder 1 places orders ahead of inspections, which use 3.
                SortTaskGridByModuleSortOrder();
            }

            // RemoveIsBusy runs even when nothing was added, so an empty result still clears the
            // busy state.
            RemoveIsBusy();
            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Maps a purchase order status to a port planning state key; branch order matters because
        /// the first match wins.
        /// </summary>
        private string GetOrderState(PurchaseOrderStatus? orderStatus)
        {
            // A missing status counts as not started.
            if (orderStatus == null)
            {
                return PortPlanningStatus.NotStarted.GetKeyValue<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.Delivered || orderStatus == PurchaseOrderStatus.PartiallyDelivered || orderStatus == PurchaseOrderStatus.ReceivingInProgress)
            {
                // Delivered, PartiallyDelivered and ReceivingInProgress all count as completed.
                return PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.AwaitingForDelivery)
            {
                // AwaitingForDelivery is also reported as completed.
                return PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.Sent || orderStatus == PurchaseOrderStatus.V4PartiallyAccepted
                || orderStatus == PurchaseOrderStatus.V4Accepted || orderStatus == PurchaseOrderStatus.New
                || orderStatus == PurchaseOrderStatus.Archived || orderStatus == PurchaseOrderStatus.V1Complete || orderStatus == PurchaseOrderStatus.Received
                || orderStatus == default(PurchaseOrderStatus))
            {
                // This group, including the enum's zero value, counts as planned; for example New
                // returns the Planned key.
                return PortPlanningStatus.Planned.GetKeyValue<PortPlanningStatus>();
            }
            else
            {
                // Any status not listed above falls back to not started.
                return PortPlanningStatus.NotStarted.GetKeyValue<PortPlanningStatus>();
            }
        }

        /// <summary>
        /// Returns the description text for the same state that GetOrderState returns; both methods
        /// must list the same statuses in the same branches or a row's ActivityStatus will disagree
        /// with its StateId.
        /// </summary>
        private string GetOrderPortPlanningStatusDescription(PurchaseOrderStatus? orderStatus)
        {
            if (orderStatus == null)
            {
                return PortPlanningStatus.NotStarted.GetDescription<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.Delivered || orderStatus == PurchaseOrderStatus.PartiallyDelivered || orderStatus == PurchaseOrderStatus.ReceivingInProgress)
            {
                return PortPlanningStatus.Completed.GetDescription<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.AwaitingForDelivery)
            {
                return PortPlanningStatus.Completed.GetDescription<PortPlanningStatus>();
            }
            else if (orderStatus == PurchaseOrderStatus.Sent || orderStatus == PurchaseOrderStatus.V4PartiallyAccepted
                || orderStatus == PurchaseOrderStatus.V4Accepted || orderStatus == PurchaseOrderStatus.New
                || orderStatus == PurchaseOrderStatus.Archived || orderStatus == PurchaseOrderStatus.V1Complete || orderStatus == PurchaseOrderStatus.Received
                || orderStatus == default(PurchaseOrderStatus))
            {
                return PortPlanningStatus.Planned.GetDescription<PortPlanningStatus>();
            }
            else
            {
                return PortPlanningStatus.NotStarted.GetDescription<PortPlanningStatus>();
            }
        }
        /// <summary>
        /// Builds the Inspection part of the board from the inspection activities expander, one
        /// card and one grid row per activity.
        /// </summary>
        private void OnInspPortActivitiesRefreshCompleted()
        {

            // Same guard as for orders: no expander, no activities, an empty list or no _tasks
            // means no cards, but the trailing updates still run.
            if ((_inspPortActivitiesExpander != null) && (_inspPortActivitiesExpander.Activities != null) && _inspPortActivitiesExpander.Activities.Any() && _tasks != null)
            {
                foreach (PortPlanningActivityDetailViewModel inspection in _inspPortActivitiesExpander.Activities)
                {
                    // The card category comes from the entry at index 2 of _categories's neighbour
                    // at index 5, so _categories needs at least six entries; the card also
                    // receives the permission looked up from the module security key.
                    InspectionPortPlanningTaskBoardCardModel card =
                        new InspectionPortPlanningTaskBoardCardModel(_categories[5].CategoryName, inspection.Title, false, VMService.ModuleService.GetSecurityKey("PortPlanning", "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission)
                        {
                            CategoryName = _categories[5].CategoryName,
                            ShowCategoryIndicator = true,
                            State = inspection.StatusId,
                            Title = inspection.Title,
                            Inspection = inspection,
                            VesselName = _vesselName,
                            FilterStart = _filterstartDate,
                            FilterEnd = _filterendDate,
                            SavePortActivity = new Action<PortPlanningActivityDetailViewModel, string>(SaveInspectionInPortActivity)
                        };

                    // Any state other than the Completed key is shown as Planned in
                    // ActivityStatus, so a NotStarted inspection still reads Planned in the grid.
                    var t = new InspectionPortPlanningTaskItem(NavigationContext, inspection)
                    {
                        StateId = inspection.StatusId,
                        StatusId = inspection.StatusId,
                        ActivityStatus = inspection.StatusId == PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>() ?
                            PortPlanningStatus.Completed.GetDescription<PortPlanningStatus>() : PortPlanningStatus.Planned.GetDescription<PortPlanningStatus>(),
                        Title = inspection.Title,
                        ModuleName = "Inspection",
                        DueDate = _filterstartDate,
                        IsCompleted = inspection.StatusId == PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>(),
                        StatusColor = inspection.StatusId == PortPlanningStatus.Completed.GetKeyValue<PortPlanningStatus>() ? KPI.ApprovedPlan : KPI.VerificationConcern,
                        ModuleSortOrder = 3,
                        ResponsibleRank = inspection.Responsibility,
                        UserName = inspection.UserName
                    };

                    TaskList.Add(t);
                    Tasks.Add(card);
                }
                // Registers the Inspection module with its item count, ticked only when the module
                // selection has inspections selected.
                this.AddModuleSelectionTemplate(_inspPortActivitiesExpander.Activities.ItemsCount, "Inspection",
                            PortPlanningModules.Inspection.GetKeyValue<PortPlanningModules>(), (_moduleSelection != null) && (_moduleSelection.IsInspectionSelected));
                SortTaskGridByModuleSortOrder();
            }
            RemoveIsBusy();
            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Chooses between creating and updating: an inspection with no VmaId has no association
        /// yet and is created as a new port activity, otherwise its state is updated; a null
        /// inspection does nothing.
        /// </summary>
        private void SaveInspectionInPortActivity(PortPlanningActivityDetailViewModel inspection, string stateId)
        {
            if (inspection != null)
            {
                if (String.IsNullOrWhiteSpace(inspection.VmaId)) //#17868 Check if association not available then call CreatePortPlanningActivityAsync function
                {
                    // The stateId is not used on this path; the new activity always starts as
                    // Planned through TransformInspectionToPortActivity. The returned task is kept
                    // in a local and not awaited, so this method returns before the save
                    // completes.
                    var t = CreatePortPlanningActivityAsync(new List<PortPlanningActivityDetail> { TransformInspectionToPortActivity(inspection) });
                }
                else
                {
                    //#17433 Move update task card States to new method
                    UpdateInspectionStates(inspection.PpaId, stateId, inspection.VmaId);
                }
            }
        }
        /// <summary>
        /// Starts the asynchronous state update without awaiting it, letting the synchronous card
        /// callback return at once.
        /// </summary>
        private void UpdateInspectionStates(string ppaId, string stateId, string vmaId)
        {
            var t = UpdateInspectionStatesAsync(ppaId, stateId, vmaId);
        }
        /// <summary>
        /// Saves the inspection's new state, then alerts and reloads the board as the other save
        /// methods do.
        /// </summary>
        private async Task UpdateInspectionStatesAsync(string ppaId, string stateId, string vmaId)
        {
            // The third argument is true exactly when the target state is the NotStarted key; for
            // a move to Completed it is false.
            UpdateResponse<bool> response = await UpdatePortActivityStatusAsync(ppaId, stateId, //#18850 - added argument passed for "additional status code"
                stateId == PortPlanningStatus.NotStarted.GetKeyValue<PortPlanningStatus>(), vmaId);

            if ((response != null) && (response.Result))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection moved successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Saving Inspection failed.");
            }

            if (_tasks != null)
            {
                _tasks.Cleanup();
            }

            Refresh();
        }

        /// <summary>
        /// Creating an inspection is always allowed.
        /// </summary>
        private bool CanCreateInspection()
        {
            return true;
        }
        private void CreateInspection()
        {
            // Opens the vessel inspection view for the current vessel and position, flagged as
            // coming from port planning.
            VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters { VesselId = _vesselId, PosId = _posId, IsFromPortPlanning = true });
        }

        /// <summary>
        /// Builds the port activity record used when an inspection has no association yet, tying it
        /// to the current vessel and position and always starting it as Planned.
        /// </summary>
        private PortPlanningActivityDetail TransformInspectionToPortActivity(PortPlanningActivityDetailViewModel inspection)
        {
            return new PortPlanningActivityDetail
            {
                AssociationTypeId = inspection.AssociationTypeId,
                PosId = _posId,
                FromDate = inspection.FromDate,
                StatusId = PortPlanningStatus.Planned.GetKeyValue<PortPlanningStatus>(),
                Title = inspection.Title,
                VesselId = _vesselId,
                VlkIdModule = VesselModules.Inspection.GetKeyValue<VesselModules>(),
                ModuleAssociationDetail = new VesModuleAssociationDetail
                {
                    AssociationTypeId = inspection.AssociationTypeId,
                    RelatedId = inspection.RecordId,
                    RelatedTo = inspection.AssociationTypeId == VesselModuleAssociationType.Machinery.GetKeyValue<VesselModuleAssociationType>() ? VesselModuleAssociationTable.Machinery.GetKeyValue<VesselModuleAssociationTable>() : VesselModuleAssociationTable.Component.GetKeyValue<VesselModuleAssociationTable>(),
                    SourceName = VesselModuleAssociationTable.Inspection.GetKeyValue<VesselModuleAssociationTable>(),
                    VesId = _vesselId
                }
            };
        }
    }
}
