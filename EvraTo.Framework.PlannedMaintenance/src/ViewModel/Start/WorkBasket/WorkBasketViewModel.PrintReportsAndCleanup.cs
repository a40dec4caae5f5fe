/*
 * Exports work basket reports to Excel and tears down the work basket view model. Each print
 * method loads a report definition by file name from the report maintainer service and switches
 * its format to Excel. It then walks the definition's parameters, fills the ones it recognises
 * from the current vessel, filter and selection state, and hands the request with a fresh progress
 * object to VesselReportServices. All three print paths share the busy state, the current
 * cancellation token and the Progress property, and release them in finally blocks through
 * RemoveIsBusy and CleanupProgess. Cleanup unhooks event handlers, cleans and nulls child view
 * models, lists and commands, and only then calls the base Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using GalaSoft.MvvmLight.Messaging;
using System.Reflection;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Vessel;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using Enums = EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.Data.DataFilter.Settings;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    /// <summary>
    /// Respresents the start page for the PMS module.
    /// </summary>
    public partial class WorkBasketViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Static, so a single grid reference is shared by every instance of this view model rather
        /// than held per instance.
        /// </summary>
        static EvraTo.Framework.Resource.Controls.VGridView dataGrid = null;
        /// <summary>
        /// Attached property registered under the name DataGrid with WorkBasketViewModel as owner;
        /// whenever its value changes on an element, OnDataGridChanged is invoked through the
        /// metadata callback.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
       DependencyProperty.RegisterAttached("DataGrid", typeof(EvraTo.Framework.Resource.Controls.VGridView), typeof(WorkBasketViewModel),
        new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));

        /// <summary>
        /// Builds the work basket detail report from the current filter and tree selection and
        /// exports it as Excel. The filter strings are computed before the busy state is entered,
        /// so they reflect the filter at the moment the export started.
        /// </summary>
        private async Task PrintWorkBasketListDetailReportAsync()
        {
            // Sends an empty string when the filter view or its list is missing, or when the
            // number of selected responsibilities equals TotalResponsibilities; otherwise the IDs
            // are comma-joined, so a list holding 4 and 7 becomes "4,7".
            string responsibilityIds = WorkBasketFilterView != null && WorkBasketFilterView.ResponsibilityIdList != null && WorkBasketFilterView.ResponsibilityIdList.Count != WorkBasketFilterView.TotalResponsibilities ? string.Join(",", WorkBasketFilterView.ResponsibilityIdList) : "";
            // Status, job type and reschedule lists are joined the same way; a null list gives an
            // empty string, and an empty list also joins to an empty string.
            string statusIds = _statusFilterList != null ? string.Join(",", _statusFilterList) : "";
            string jobTypeIds = _typeFilterList != null ? string.Join(",", _typeFilterList) : "";
            // These four stay null unless the tree selection below sets one of them, and a null is
            // passed on unchanged as the parameter value.
            string ParentComponentId = null;
            string ComponentId = null;
            string CategoryId = null;
            string TopSystemAreaId = null;
            string rescheduleTypeIds = _rescheduleFilterList != null ? string.Join(",", _rescheduleFilterList) : "";

            // At most one kind of location filter is set: a system area ID takes precedence, then
            // a component ID, and only when neither is present the category together with its
            // parent component. For example, a node with an empty SyaId and a non-empty
            // ComponentId sets only ComponentId, leaving the other three null.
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

            // Enter the busy state, release any earlier token and create a new one for this run;
            // the finally block below leaves the busy state again whatever happens in between.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Loads the definition of the work basket details workbook; a null result skips
                // the export and shows the error alert instead.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.VesselWrkBsktDtls_xlsx.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The format is set to Excel here whatever format the stored definition holds.
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;

                    // Each parameter is checked against every condition below; the checks are
                    // separate ifs, not else-ifs, so a name matching several would keep the last
                    // value assigned. Most use Contains and therefore also match longer names that
                    // include the text, while @TopSystemArea, SystemArea and @sRescheduleTypeIds
                    // need an exact match. A parameter matching nothing keeps the ValueToSet that
                    // came with the definition.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // Reads SelectedVessel without a null check, so a vessel must be
                            // selected before this export runs.
                            reportParameter.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }
                        // The filter's start and end dates bound the report period.
                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                        {
                            // The nullable filter dates are passed as they are, the same as in
                            // the forecast report.
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.StartDate };
                        }
                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.EndDate };
                        }
                        // Receives the tree's system area ID, or null when the selection was a
                        // component or category.
                        if (reportParameter.ParameterName.Equals("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>() { TopSystemAreaId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { CategoryId };
                        }
                        // Under Contains, @sPTR_ID does not match @sPTR_ParentID because the text
                        // after @sPTR_ differs, so the component and parent component values stay
                        // apart.
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ComponentId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ParentID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ParentComponentId };
                        }
                        // The department filter is always sent as an empty string.
                        if (reportParameter.ParameterName.Contains("@DepartmentIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { "" };
                        }
                        if (reportParameter.ParameterName.Contains("@ResponsibilityIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { responsibilityIds };
                        }
                        if (reportParameter.ParameterName.Contains("@WorkOrderStatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { statusIds };
                        }
                        if (reportParameter.ParameterName.Contains("@JobTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { jobTypeIds };
                        }
                        // The _critical field is passed as stored, with no conversion.
                        if (reportParameter.ParameterName.Contains("@sCritical"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _critical };
                        }
                        // Office approval is fixed at -1 for this export.
                        if (reportParameter.ParameterName.Contains("@sOfficeApproval"))
                        {
                            reportParameter.ValueToSet = new List<object>() { -1 };
                        }
                        // The show flags are copied straight from the filter.
                        if (reportParameter.ParameterName.Contains("@ShowDue"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowDue };
                        }
                        if (reportParameter.ParameterName.Contains("@ShowCurrentMonthOverdue"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowCurrentMonthOverdue };
                        }
                        if (reportParameter.ParameterName.Contains("@ShowPreviousMonthsOverdue"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowPreviousMonthsOverdue };
                        }
                        if (reportParameter.ParameterName.Contains("@ShowAllScheduleTask"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowAllScheduleTask };
                        }
                        // The in-range and allocated-spares flags come from helper methods, called
                        // once for each parameter that matches.
                        if (reportParameter.ParameterName.Contains("@bInRangeWO"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ShowInRangeWorkOrders() };
                        }
                        if (reportParameter.ParameterName.Contains("@bAllocatedSpares"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ShowAllocatedSpareWorkOrders() };
                        }
                        // Paging is fixed: page 1 with 10000 rows per page.
                        if (reportParameter.ParameterName.Contains("@PageNumber"))
                        {
                            reportParameter.ValueToSet = new List<object>() { 1 };
                        }
                        if (reportParameter.ParameterName.Contains("@PageSize"))
                        {
                            reportParameter.ValueToSet = new List<object>() { 10000 };
                        }
                        // Exact name without the @ prefix; receives SystemAreaPath rather than an
                        // ID.
                        if (reportParameter.ParameterName.Equals("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SystemAreaPath };
                        }
                        if (reportParameter.ParameterName.Equals("@sRescheduleTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { rescheduleTypeIds };
                        }
                        // Set only when ShowJsa is true; when it is false the parameter keeps the
                        // definition's own value instead of receiving false.
                        if (reportParameter.ParameterName.Contains("@bJSARequired"))
                        {
                            if (WorkBasketFilterView.Filter.ShowJsa)
                            {
                                reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowJsa };
                            }
                        }
                        // Same rule as the JSA flag: only a true ShowRoundWorkOrder overrides the
                        // definition's value.
                        if (reportParameter.ParameterName.Contains("@bRoundsWO"))
                        {
                            if (WorkBasketFilterView.Filter.ShowRoundWorkOrder)
                            {
                                reportParameter.ValueToSet = new List<object>() { WorkBasketFilterView.Filter.ShowRoundWorkOrder };
                            }
                        }
                    }

                    // Progress is created only after the parameters are filled and only when a
                    // definition exists; CleanupProgess in the finally block tolerates the case
                    // where it was never created.
                    CreateProgess();

                    var reportservice = new VesselReportServices();

                    // The export shares this run's token; an OperationCanceledException from the
                    // lookup or the export is caught below and ends the method without a message.
                    await reportservice.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Shown when the definition lookup returns null.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                // Runs after success, cancellation or any other exception, so the busy state and
                // the progress subscription are released; exceptions other than cancellation still
                // propagate after this block.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #region Print Round Report

        /// <summary>
        /// True only when a work order with job detail is selected and its indication type is
        /// Round; false when nothing or no job detail is selected.
        /// </summary>
        private bool CanPrintRoundJob()
        {
            if (SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                return SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == WorkOrderIndicationType.Round.GetKeyValue();
            }
            return false;
        }

        /// <summary>
        /// Starts the async export and returns at once; the task is kept in a local and not
        /// awaited, so the command completes before the export does.
        /// </summary>
        private void PrintRoundJob()
        {
            var t = PrintRoundJobReportAsync();
        }


        /// <summary>
        /// Follows the same busy, token, progress and cleanup sequence as the detail report, but
        /// with the defect job report definition and only two parameters.
        /// </summary>
        private async Task PrintRoundJobReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.ShipSureDefectJob.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // Uses the _vesselId field here, whereas the detail and defect reports
                            // use SelectedVessel.Identifier.
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            // Reads SelectedWorkOrder and its job detail without null checks, so a
                            // work order with job detail must be selected, which is the condition
                            // CanPrintRoundJob tests.
                            reportParameter.ValueToSet = new List<object>() { SelectedWorkOrder.WorkBasketJobDetail.WorkOrderId };
                        }
                    }

                    CreateProgess();

                    var reportservice = new VesselReportServices();

                    await reportservice.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Print Defect Report
        /// <summary>
        /// Also requires a selected vessel, because the export reads SelectedVessel.Identifier; the
        /// selected work order must be of Defect indication type.
        /// </summary>
        private bool CanPrintDefectManagerDetailsReport()
        {
            if (SelectedVessel != null && SelectedWorkOrder != null && SelectedWorkOrder.WorkBasketJobDetail != null)
            {
                return SelectedWorkOrder.WorkBasketJobDetail.WorkOrderIndicationTypeId == EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderIndicationType.Defect.GetKeyValue();
            }
            return false;
        }

        /// <summary>
        /// Starts the defect export without awaiting it, like PrintRoundJob.
        /// </summary>
        private void PrintDefectManagerDetailsReport()
        {
            var t = PrintDefectManagerDetailsReportAsync();
        }

        /// <summary>
        /// Exports the defect manager details for the selected work order, keyed by vessel and
        /// defect work order ID.
        /// </summary>
        private async Task PrintDefectManagerDetailsReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.DefectManagerDetails.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedVessel.Identifier };
                        }
                        if (reportParameter.ParameterName.Contains("@Dwo_Id"))
                        {
                            // Passes DwoId from the job detail, not WorkOrderId as the round
                            // report does.
                            reportParameter.ValueToSet = new List<object>() { SelectedWorkOrder.WorkBasketJobDetail.DwoId };
                        }
                    }

                    CreateProgess();

                    var reportservice = new VesselReportServices();

                    await reportservice.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        /// <summary>
        /// Detaches ProgressIndicatorOnProgressComplete before dropping Progress, so the progress
        /// object no longer holds a reference back to this view model; when Progress is already
        /// null the method does nothing, so repeated calls have no effect.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Dispose the underlying objects.
        /// </summary>
        public override void Cleanup()
        {
            // Messenger registrations are removed first so no message reaches the view model while
            // its members are being torn down.
            UnregisterMessengers();

            // Owned children follow one pattern: call their Cleanup, then null the reference; the
            // null checks let Cleanup run when a member was never created.
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_componentSystemAreaTree != null)
            {
                _componentSystemAreaTree.Cleanup();
                _componentSystemAreaTree = null;
            }

            // The two behaviors are only dropped, with no Cleanup call.
            if (TimeRulerCustomBehavior != null)
            {
                TimeRulerCustomBehavior = null;
            }

            if (TimeLineRecurrenceBehavior != null)
            {
                TimeLineRecurrenceBehavior = null;
            }

            if (Positions != null)
            {
                Positions.Cleanup();
                Positions = null;
            }

            if (ContextMenu != null)
            {
                ContextMenu.Cleanup();
                ContextMenu = null;
            }

            // Filter lists are cleared before being released, so any other holder of the same list
            // instance sees it empty; after this the print method would join them to empty
            // strings.
            if (this._statusFilterList != null)
            {
                this._statusFilterList.Clear();
                this._statusFilterList = null;
            }

            if (this._rescheduleFilterList != null)
            {
                this._rescheduleFilterList.Clear();
                this._rescheduleFilterList = null;
            }

            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }
            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }

            if (this._param != null)
            {
                this._param.Cleanup();
                this._param = null;
            }

            if (this._typeFilterList != null)
            {
                this._typeFilterList.Clear();
                this._typeFilterList = null;
            }

            // ApplyFilterAction is unhooked before the filter view is cleaned, so the filter view
            // can no longer call GetVesselData on this instance.
            if (WorkBasketFilterView != null)
            {
                WorkBasketFilterView.ApplyFilterAction -= GetVesselData;
                WorkBasketFilterView.Cleanup();
                WorkBasketFilterView = null;
            }

            if (WorkOrderJobDetailView != null)
            {
                WorkOrderJobDetailView.Cleanup();
                WorkOrderJobDetailView = null;
            }

            // Selection notifications are unhooked first, then the items are cleaned, then the
            // collection itself.
            if (this.WorkOrders != null)
            {
                this.WorkOrders.OnSelectedItemsChanged -= this.RaiseCommandChanges;
                this.WorkOrders.CleanupItems();
                this.WorkOrders.Cleanup();
                this.WorkOrders = null;
            }

            if (this.SelectedWorkOrder != null)
            {
                this.SelectedWorkOrder.Cleanup();
                this.SelectedWorkOrder = null;
            }

            if (this.VisibleRange != null)
            {
                this.VisibleRange.Cleanup();
                this.VisibleRange = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_workBasketList != null)
            {
                _workBasketList.Clear();
                _workBasketList = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // _request, _refreshWorkBasket, _vesselConfiguration and _areaPathList are only
            // released, with no Cleanup call.
            if (_request != null)
            {
                _request = null;
            }

            if (_refreshWorkBasket != null)
            {
                _refreshWorkBasket = null;
            }

            if (_actionFilter != null)
            {
                _actionFilter.Cleanup();
                _actionFilter = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            if (_menuItemPendingRequest != null)
            {
                _menuItemPendingRequest.Cleanup();
                _menuItemPendingRequest = null;
            }

            if (_menuItemAwaitingApproval != null)
            {
                _menuItemAwaitingApproval.Cleanup();
                _menuItemAwaitingApproval = null;
            }

            if (_menuItemPurchaseBasket != null)
            {
                _menuItemPurchaseBasket.Cleanup();
                _menuItemPurchaseBasket = null;
            }

            if (_vesselConfiguration != null)
            {
                _vesselConfiguration = null;
            }

            if (AdditionalColumnsWrapper != null)
            {
                AdditionalColumnsWrapper.Cleanup();
                AdditionalColumnsWrapper = null;
            }

            if (_areaPathList != null)
            {
                _areaPathList = null;
            }


            // Plain references are released without any cleanup of their own.
            borderBlack = null;
            borderWhite = null;
            cultureToRestore = null;

            // Command backing fields are released; none of them is cleaned first.
            _printWorkBasketDetailsReportCommand = null;
            _selectedCategoryComponent = null;
			_surveyScheduleCommand = null;
			_approveRescheduleWorkOrderCommand = null;
			_toggleGanttChartCommand = null;
			_reOpenWorkOrderCommand = null;
			_rescheduleWorkOrderCommand = null;
			_completeWorkDoneCommand = null;
			_viewWorkOrderCommand = null;
			_changeResponsibilityCommand = null;
			_reactivationWOCommand = null;
			_printWorkBasketListingReportCommand = null;
			_exportWorkBasketCommand = null;
			_surveyScheduleCommand = null;
			_editDefectWorkOrderCommand = null;
			_printShipsWorkOrderReportCommand = null;
			_mapJsaCommand = null;
			_unmapJsaCommand = null;
			_editJobCommand = null;
			_planWorkOrderCommand = null;
			_printRoundJobCommand = null;
			_postponeWorkOrderCommand = null;
			_viewPurchaseBasketCommand = null;
			_deleteWorkOrderCommand = null;
			_allocateSpareCommand = null;
			_rejectRWDCommand = null;
			_reportPerformanceRangeWOCommand = null;
			_processReportedPerformanceRangeWOCommand = null;
			_navigateToGuidanceDocumentCommand = null;
			_rescheduleViaMocCommand = null;
			_additionalColumnCheckUncheckedCommand = null;
			_viewHseAssessmentCommand = null;
			_navigateToHseAssessmentCommand = null;
			_bulkPostponementCommand = null;
			_editReportEformCommand = null;

            // The remaining command fields are released behind null checks; the second
            // GuidanceDocumentDetail check finds null when the earlier block already released it.
            if (_defectManagerDetailsReportCommand != null)
            {
                _defectManagerDetailsReportCommand = null;
            }
            if (_printWorkBasketRescheduleRequestCommand != null)
            {
                _printWorkBasketRescheduleRequestCommand = null;
            }
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }
            if (_linkRequisitionCommand != null)
            {
                _linkRequisitionCommand = null;
            }
            if (_unLinkRequisitionCommand != null)
            {
                _unLinkRequisitionCommand = null;
            }
            if (_createRequisitionCommand != null)
            {
                _createRequisitionCommand = null;
            }

            // Base cleanup runs last, after all of this class's own members have been released.
            base.Cleanup();
        }
    }
}
