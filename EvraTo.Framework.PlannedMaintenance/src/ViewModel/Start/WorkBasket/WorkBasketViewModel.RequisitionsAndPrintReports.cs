/*
 * Links, unlinks and creates service requisitions for the selected work-basket job, and exports
 * work-basket reports as PDF. Linking may first load the IDs of requisitions already linked to the
 * work order into _orderIds, then opens the link dialog with parameters built from the selected
 * job. Creating a requisition opens the requisition screen with MapRequisition as its after-save
 * callback, which saves a work-order-to-requisition association. The print methods shown share one
 * sequence: mark busy, swap in a fresh cancellation token, load the report definition by file
 * name, fill its parameters by name, create the progress indicator, export, then release busy and
 * clean up progress in a finally block. Each Can method gates its command on the selection or
 * filter state that its report or dialog reads.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.PlannedMaintenance.Common;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region Method

        /// <summary>
        /// Chooses between two routes to the same link dialog. When the selected job already has
        /// mapped requisitions and no order IDs are cached, the linked IDs are fetched first;
        /// otherwise the dialog opens at once with whatever _orderIds holds. Example: MappedCount 2
        /// with _orderIds null takes the fetch route, while MappedCount 0 or null opens the dialog
        /// directly.
        /// </summary>
        private void LinkRequisition()
        {
            // The _orderIds == null test makes the fetch happen only while nothing is cached, so
            // once IDs are loaded, later calls reuse them.
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionMappedCount.HasValue
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionMappedCount.Value > 0
               && _orderIds == null)
            {
                // The task is not awaited, so the view-more popup below closes before the fetch
                // finishes; the dialog opens later, from LinkRequisitionAynsc.
                _ = LinkRequisitionAynsc(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId);
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateToLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
            }
            // Both branches close the view-more popup.
            ToggleIsViewMoreOpen(false);
        }

        /// <summary>
        /// Every caller in this part passes false, the default.
        /// </summary>
        private void ToggleIsViewMoreOpen(bool isViewMoreOpen = false)
        {
            IsViewMoreOpen = isViewMoreOpen;
        }

        /// <summary>
        /// The order matters: GetRequisitionParameters reads _orderIds, so the fetch must complete
        /// first for the dialog to receive the IDs of requisitions already linked.
        /// </summary>
        private async Task LinkRequisitionAynsc(string workOrderId)
        {
            await GetLinkedRequisition(workOrderId);
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        /// <summary>
        /// Asks the inspection API for the WO_SR associations of this work order on the current
        /// vessel and caches their order IDs. A blank work order ID skips the call and leaves
        /// _orderIds untouched.
        /// </summary>
        private async Task GetLinkedRequisition(string workOrderId)
        {
            if (!string.IsNullOrWhiteSpace(workOrderId))
            {
                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;

                LinkedModuleDetailRequest request = new LinkedModuleDetailRequest
                {
                    VesselId = _vesselId,
                    IsSource = false,
                    SourceName = VesselModuleAssociationTable.WORK_ORDER.ToKeyValue(),
                    SourceId = workOrderId,
                    RelatedToName = VesselModuleAssociationTable.SERVICE_REQUISITION.ToKeyValue(),
                    AssociationTypeId = VesselModuleAssociationType.WO_SR.ToKeyValue(),
                };

                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
                // restored whether the call returns, is cancelled or throws.
                AddIsBusy();

                try
                {
                    // This reuses the current token instead of creating a new one, unlike the
                    // print methods below.
                    var token = GetCurrentCancellationToken();
                    // Cancellation is swallowed and leaves the list null. Any other exception
                    // passes through after the finally block into the task that LinkRequisition
                    // discards.
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a non-empty result replaces _orderIds. An empty or cancelled result leaves
                // it null, so the next LinkRequisition call fetches again.
                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
                    _orderIds = linkedOrderRequisitionDetails.Select(x => x.OrderId)?.ToList();
            }
        }

        /// <summary>
        /// Builds the link dialog's parameters. Multiple selection is allowed, saving is final, and
        /// RefreshList runs after the mapping is saved so the basket reloads. The linked-module
        /// request repeats the WO_SR association used for the fetch, and its SourceId is null when
        /// no work order ID is available.
        /// </summary>
        private LinkRequisitionParameter GetRequisitionParameters()
        {
            var linkedmodulerequest = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest
            {
                SourceId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId) ? SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId : null,
                SourceName = VesselModuleAssociationTable.WORK_ORDER.ToKeyValue(),
                RelatedToName = VesselModuleAssociationTable.SERVICE_REQUISITION.ToKeyValue(),
                AssociationTypeId = VesselModuleAssociationType.WO_SR.ToKeyValue(),
                VesselId = _vesselId,
            };
            // ComponentId and PgrId come from the selected job; PgrId receives the job's
            // SystemAreaId. Both fall back to null when blank. OrderIds passes the cached
            // _orderIds, which may be null.
            return new LinkRequisitionParameter
            {
                IsSingleSelect = false,
                IsFinalSave = true,
                VesselId = _vesselId,
                VesselName = _vesselName,
                ComponentId = SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ComponentId) ? SelectedWorkOrder.WorkBasketJobDetail.ComponentId : null,
                PgrId = SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId) ? SelectedWorkOrder.WorkBasketJobDetail.SystemAreaId : null,
                OnRequisitionMappingSaved = RefreshList,
                LinkedModuleRequest = linkedmodulerequest,
                OrderType = PurchaseOrderType.REQUISITION,
                OrderIds =_orderIds,
            };
        }

        /// <summary>
        /// Unlinking needs both a required service requisition and at least one mapped requisition.
        /// Example: Required true with MappedCount 0 returns false, and Required true with
        /// MappedCount 1 returns true.
        /// </summary>
        private bool CanUnLinkRequisition()
        {
            return SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.HasValue
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.Value
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionMappedCount.HasValue
               && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionMappedCount.Value > 0;
        }

        /// <summary>
        /// Opens the linked-requisition dialog in edit mode, with parameters taken from the
        /// selection, then closes the view-more popup.
        /// </summary>
        private void UnLinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateViewLinkedServiceRequisitionDialogView(NavigationContext, GetUnLinkRequisitionParamter());
            ToggleIsViewMoreOpen(false);
        }

        /// <summary>
        /// Each ID is taken from the selected job and becomes null when blank. The first three read
        /// the _selectedWorkOrder field, and ScheduleTaskId reads the SelectedWorkOrder property.
        /// IsViewMode false together with IsFinalSave true lets the dialog change the links and
        /// save them.
        /// </summary>
        private CommonViewNavigationParameter GetUnLinkRequisitionParamter()
        {
            return new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                ComponentId = (_selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.ComponentId)) ? _selectedWorkOrder.WorkBasketJobDetail.ComponentId : null,
                SystemAreaId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.SystemAreaId) ? _selectedWorkOrder.WorkBasketJobDetail.SystemAreaId : null,
                WorkOrderId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.WorkOrderId) ? _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId : null,
                ScheduleTaskId = SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId) ? SelectedWorkOrder.WorkBasketJobDetail.ScheduleTaskId : null,
                IsViewMode = false,
                IsFinalSave = true
            };
        }

        /// <summary>
        /// Creation needs only the requisition-required flag. Unlike unlinking, it does not look at
        /// how many requisitions are already mapped.
        /// </summary>
        private bool CanCreateRequisition()
        {
            return SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null
                && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.HasValue
                && SelectedWorkOrder.WorkBasketJobDetail.ServiceRequisitionRequired.Value;
        }

        /// <summary>
        /// Opens the requisition screen for a new requisition: no order number, not in edit mode,
        /// and no jump to order lines. Component and system area come from the view model's
        /// _componentId and _systemAreaId fields, not from the selected job. MapRequisition is the
        /// after-save callback, so a requisition saved there is then linked to the work order.
        /// </summary>
        private void CreateRequisition()
        {
            OrderLineParameters plannedWorkOrderParam = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId,
                OrderType = PurchaseOrderType.REQUISITION,
                OrderNumber = null,
                IsEditMode = false,
                NavigateToOrderLine = false,
                IsFromDefectManager = false,
                OnAfterSave = MapRequisition
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(plannedWorkOrderParam);
            ToggleIsViewMoreOpen(false);
        }

        /// <summary>
        /// Adapts the after-save callback, which returns nothing, to the async mapping. The task is
        /// not awaited.
        /// </summary>
        private void MapRequisition(CreateRequisitionRequest detail)
        {
            _ = MapRequisitionAsync(detail);
        }

        /// <summary>
        /// Saves one WO_SR association from the selected work order to the requisition just
        /// created, using its order ID, accounting company and order number. A null detail or a
        /// blank work order ID does nothing. The work order is read when the callback runs, so the
        /// job selected at that moment is the one linked.
        /// </summary>
        private async Task MapRequisitionAsync(CreateRequisitionRequest detail)
        {
            if (detail != null)
            {
                string workOrdeId = _selectedWorkOrder != null && _selectedWorkOrder.WorkBasketJobDetail != null
                    && !string.IsNullOrWhiteSpace(_selectedWorkOrder.WorkBasketJobDetail.WorkOrderId) ? _selectedWorkOrder.WorkBasketJobDetail.WorkOrderId : null;

                if (!string.IsNullOrWhiteSpace(workOrdeId))
                {
                    VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
                    request.SourcePkId = workOrdeId;
                    request.ModuleAssociations = new List<VesModuleAssociationDetail>
                    {
                        new VesModuleAssociationDetail
                        {
                            AssociationTypeId = VesselModuleAssociationType.WO_SR.ToKeyValue(),
                            RelatedTo = VesselModuleAssociationTable.SERVICE_REQUISITION.ToKeyValue(),
                            RelatedId = detail.OrderId,
                            SourceName = VesselModuleAssociationTable.WORK_ORDER.ToKeyValue(),
                            VesId = _vesselId,
                            SourceId = workOrdeId,
                            CoyId = detail.AccountingCompanyId,
                            OrderNo = detail.OrderNumber
                        }
                    };

                    // The list holds the one entry built just above, so this branch runs whenever
                    // a work order ID was found.
                    if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
                    {
                        UpdateResponse<bool> response = null;
                        AddIsBusy();
                        try
                        {
                            response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {

                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // Any non-null response shows the success alert. Cancellation leaves the
                        // response null, so no message appears.
                        if (response != null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Service Requisition linked successfully.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the progress indicator only when none exists and subscribes the completion
        /// handler at that point, so repeated calls reuse one indicator without subscribing twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Calls CleanupProgess when the indicator reports completion. The print methods also call
        /// it in their finally blocks, so it can run from either place.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #endregion

        #region Print Work Basket Spares Forecast
        /// <summary>
        /// The spare forecast report reads the vessel identifier and the filter's start and end
        /// dates, so all of these must be present.
        /// </summary>
        private bool CanPrintSpareForecastReport()
        {
            return WorkBasketFilterView != null
                && WorkBasketFilterView.Filter != null
                && SelectedVessel != null
                && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void PrintSpareForecastReport()
        {
            _ = PrintSpareForecastReportAsync();
        }

        /// <summary>
        /// Releases the current cancellation token and creates a new one before the request; the
        /// new token is passed to both the definition lookup and the export.
        /// </summary>
        private async Task PrintSpareForecastReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by its file-name key. A null result shows a
                // warning instead of exporting.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.WKB_SPARE_FORECAST_DETAILS.ToKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameters are matched with Contains, so any name that includes the marker
                    // matches it. Each value is wrapped in a one-element list, and parameters that
                    // match nothing keep the values from the definition.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                        {
                            // The filter dates are passed as they are held by the filter.
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.StartDate };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.EndDate };
                        }

                        // The critical-component parameter is always false for this report.
                        if (reportParameter.ParameterName.Contains("@Cmp_critical"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                    }

                    // The indicator must exist before the export, which receives Progress.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs even on cancellation or failure. CleanupProgess may already have run from
                // the ProgressComplete handler.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Print Work Basket Details
        /// <summary>
        /// The details report needs a non-blank work order ID and rejects jobs whose indication
        /// type is RO.
        /// </summary>
        private bool CanPrintWorkBasketDetailsReport()
        {
            return (SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId)
                && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != WorkOrderIndicationType.RO.ToKeyValue());
        }

        /// <summary>
        /// Jobs of any indication type other than UR get the work-basket details report. UR jobs,
        /// or a missing job detail, get the round job report instead. Example: with the type RO
        /// already refused by the Can method, a UR job prints the round job report.
        /// </summary>
        private void PrintWorkBasketDetailsReport()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != WorkOrderIndicationType.UR.ToKeyValue())
            {
                _ = PrintWorkBasketDetailsReportAsync();
            }
            else
            {
                _ = PrintRoundJobReportAsync();
            }
        }

        /// <summary>
        /// Exports the work-basket details report for one work order.
        /// </summary>
        private async Task PrintWorkBasketDetailsReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.WKB_RPT.ToKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // The vessel comes from _vesselId here, while the spare forecast and
                            // listing reports use SelectedVessel.Identifier.
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            // The work order ID was checked non-blank by
                            // CanPrintWorkBasketDetailsReport.
                            reportParameter.ValueToSet = new List<object> { SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId };
                        }
                    }

                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Print Ships Work Order

        /// <summary>
        /// Uses the same gate as the details report: a non-blank work order ID and a type other
        /// than RO.
        /// </summary>
        private bool CanPrintShipsWorkOrderReport()
        {
            return (SelectedWorkOrder != null
                && SelectedWorkOrder.WorkBasketJobDetail != null
                && !string.IsNullOrWhiteSpace(SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId)
                && SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId != WorkOrderIndicationType.RO.ToKeyValue());
        }

        private void PrintShipsWorkOrderReport()
        {
            _ = PrintShipsWorkOrderReportAsync();
        }

        /// <summary>
        /// Follows the same export sequence as the details report, but fills only the work order ID
        /// parameter.
        /// </summary>
        private async Task PrintShipsWorkOrderReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SHIP_WORKORDER_REPORT.ToKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId };
                        }
                    }

                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Print Work Basket Listing Report

        /// <summary>
        /// The listing report needs a selected category or component node, which decides its scope
        /// parameters.
        /// </summary>
        private bool CanPrintWorkBasketListingReport()
        {
            return _selectedCategoryComponent != null;
        }

        private void PrintWorkBasketListingReport()
        {
            _ = PrintWorkBasketListingReportAsync();
        }

        /// <summary>
        /// Builds the filter strings before the busy state starts. Responsibility IDs are joined
        /// only when a subset is chosen: for example, 3 of 5 selected gives "a,b,c", while all 5
        /// selected, or a missing list, gives an empty string. Status, type and reschedule lists
        /// are comma-joined, or empty when null.
        /// </summary>
        private async Task PrintWorkBasketListingReportAsync()
        {
            var responsibilityIds = WorkBasketFilterView != null && WorkBasketFilterView.ResponsibilityIdList != null && WorkBasketFilterView.ResponsibilityIdList.Count != WorkBasketFilterView.TotalResponsibilities ? string.Join(",", WorkBasketFilterView.ResponsibilityIdList) : "";
            var statusIds = _statusFilterList != null ? string.Join(",", _statusFilterList) : "";
            var jobTypeIds = _typeFilterList != null ? string.Join(",", _typeFilterList) : "";
            string ParentComponentId = null;
            string ComponentId = null;
            string CategoryId = null;
            string TopSystemAreaId = null;
            string rescheduleTypeIds = _rescheduleFilterList != null ? string.Join(",", _rescheduleFilterList) : "";
            // Only one scope is set, by precedence. A system area ID sets TopSystemAreaId only.
            // Failing that, a component ID sets ComponentId. Failing both, CategoryId and
            // ParentComponentId are set. Every scope not chosen stays null.
            if (_selectedCategoryComponent != null)
            {
                if (string.IsNullOrWhiteSpace(_selectedCategoryComponent.SyaId))
                {
                    if (!string.IsNullOrWhiteSpace(_selectedCategoryComponent.ComponentId))
                    {
                        ComponentId = _selectedCategoryComponent.ComponentId;
                    }
                    else
                    {
                        CategoryId = _selectedCategoryComponent.CategoryId;
                        ParentComponentId = _selectedCategoryComponent.ParentComponentId;
                    }
                }
                else
                {
                    TopSystemAreaId = _selectedCategoryComponent.SyaId;
                }
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.WORK_BASKET_LIST.ToKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Each parameter is compared against every marker, so a name that contains
                    // several markers receives the value of the last match in this list.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                        {
                            // The nullable filter dates are passed as they are, the same as in
                            // the forecast report.
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.StartDate };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.EndDate };
                        }

                        // Exact comparison here, unlike Contains: a Contains test for "SystemArea"
                        // further down would also hit "@TopSystemArea", which is why both use
                        // Equals.
                        if(reportParameter.ParameterName.Equals("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object> { TopSystemAreaId };
                        }

                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { CategoryId};
                        }

                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { ComponentId };
                        }

                        if (reportParameter.ParameterName.Contains("@sPTR_ParentID"))
                        {
                            reportParameter.ValueToSet = new List<object> { ParentComponentId };
                        }

                        // The department filter is always sent empty.
                        if (reportParameter.ParameterName.Contains("@DepartmentIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { "" };
                        }

                        if (reportParameter.ParameterName.Contains("@ResponsibilityIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { responsibilityIds };
                        }

                        if (reportParameter.ParameterName.Contains("@WorkOrderStatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { statusIds };
                        }

                        if (reportParameter.ParameterName.Contains("@JobTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { jobTypeIds };
                        }

                        if (reportParameter.ParameterName.Contains("@sCritical"))
                        {
                            reportParameter.ValueToSet = new List<object> { _critical };
                        }

                        // Office approval is always sent as -1.
                        if (reportParameter.ParameterName.Contains("@sOfficeApproval"))
                        {
                            reportParameter.ValueToSet = new List<object> { -1 };
                        }

                        if (reportParameter.ParameterName.Contains("@ShowDue"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowDue };
                        }

                        if (reportParameter.ParameterName.Contains("@ShowCurrentMonthOverdue"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowCurrentMonthOverdue };
                        }

                        if (reportParameter.ParameterName.Contains("@ShowPreviousMonthsOverdue"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowPreviousMonthsOverdue };
                        }

                        if (reportParameter.ParameterName.Contains("@ShowAllScheduleTask"))
                        {
                            reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowAllScheduleTask };
                        }

                        // These helpers are evaluated when a matching parameter is found, so they
                        // reflect the view model's state at export time.
                        if (reportParameter.ParameterName.Contains("@bInRangeWO"))
                        {
                            reportParameter.ValueToSet = new List<object> { ShowInRangeWorkOrders() };
                        }

                        if (reportParameter.ParameterName.Contains("@bAllocatedSpares"))
                        {
                            reportParameter.ValueToSet = new List<object> { ShowAllocatedSpareWorkOrders() };
                        }

                        // Requests the first page with a page size of 10000 rows.
                        if (reportParameter.ParameterName.Contains("@PageNumber"))
                        {
                            reportParameter.ValueToSet = new List<object> { 1 };
                        }

                        if (reportParameter.ParameterName.Contains("@PageSize"))
                        {
                            reportParameter.ValueToSet = new List<object> { 10000 };
                        }

                        if (reportParameter.ParameterName.Equals("SystemArea"))
                        {
                            // SystemAreaPath is sent with its current value.
                            reportParameter.ValueToSet = new List<object> { SystemAreaPath };
                        }

                        if (reportParameter.ParameterName.Equals("@sRescheduleTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { rescheduleTypeIds };
                        }

                        // The JSA and rounds parameters are set only when their flags are true.
                        // When false, they keep whatever value the report definition carries.
                        if (reportParameter.ParameterName.Contains("@bJSARequired"))
                        {
                            if (WorkBasketFilterView.Filter.ShowJsa)
                            {
                                reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowJsa };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@bRoundsWO"))
                        {
                            if (WorkBasketFilterView.Filter.ShowRoundWorkOrder)
                            {
                                reportParameter.ValueToSet = new List<object> { WorkBasketFilterView.Filter.ShowRoundWorkOrder };
                            }
                        }
                    }

                    // As in the other print methods, the indicator is created just before the
                    // export that uses it.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Releases busy and cleans up progress whether the export finished, was cancelled
                // or failed.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Print Work Basket Listing Detail Report

        /// <summary>
        /// Uses the same gate as the listing report: a selected category or component node.
        /// </summary>
        private bool CanPrintWorkBasketListDetailReport()
        {
            return _selectedCategoryComponent != null;
        }

        /// <summary>
        /// Starts the listing detail export without awaiting it.
        /// </summary>
        private void PrintWorkBasketListDetailReport()
        {
            _ = PrintWorkBasketListDetailReportAsync();
        }
        
        #endregion
    }
}
