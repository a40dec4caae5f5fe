/*
 * Covers four jobs of the defect work basket view model: exporting a report, detaching the
 * progress indicator, tearing the view model down, and reloading the work order list after the
 * category or component selection changes. PrintDetails picks a report definition by export format
 * and fills its work order and vessel parameters. It then passes the report to
 * VesselReportServices together with the Progress object that CleanupProgess later detaches.
 * Cleanup unhooks Messenger and child-view-model handlers before cleaning up and nulling those
 * children. ReloadDefect refreshes the vessel's system area tree, then pushes the selected ids
 * into DefectWorkOrders and refreshes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.Helper.UIHelper;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Resource.Controls.Schedule.Controls;
using EvraTo.Framework.Resource.Controls.Skins.DefaultAppTheme.Events;
using EvraTo.Framework.Resource.Controls.Skins.VComponent.Common;
using EvraTo.Framework.Resource.Controls.Skins.VComponentAPVF.Common;
using EvraTo.Framework.Resource.Report;
using EvraTo.Framework.Resource.Report.ReportViewer;
using EvraTo.Framework.Resource.Report.ReportViewer.Toolbar;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using MessageBox = EvraTo.Framework.Resource.Controls.MessageBox;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Formatting.Gradient;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Attached property registered under the name "DataGrid" on this view model type; value
        /// changes are routed to OnDataGridChanged.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(DefectWorkBasketViewModel),
                       new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Being static, this single grid reference is shared by every instance of the view model.
        /// </summary>
        private static VGridView dataGrid = null;

        /// <summary>
        /// Exports the currently selected defect work order as a PDF or another format;
        /// cancellation ends the export quietly, while other exceptions still pass through the
        /// finally block.
        /// </summary>
        private async Task PrintDetails(ReportExportTypes reportFormat)
        {
            // Marks the view model busy and swaps in a fresh cancellation token, which is passed
            // to both the report lookup and the export.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest;
                // Only PDF uses the main report definition; every other format is served by the
                // Excel report definition.
                if (reportFormat == ReportExportTypes.PDF)
                {
                    reportRequest =
                        await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                            ReportMaster.DEFECT_MANAGER_REPORT.GetKeyValue(), token);
                }
                else
                {
                    reportRequest =
                        await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                            ReportMaster.DEFECT_MANAGER_REPORT_EXCEL.GetKeyValue(), token);
                }

                // A missing definition ends in an error alert instead of an export, and the
                // finally block still clears the busy state.
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = reportFormat;

                    // Parameters are matched by substring, so any name that contains "@DWO_ID" or
                    // "@sVES_ID" is filled; parameters matching neither keep whatever value the
                    // definition carries.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@DWO_ID"))
                        {
                            // Requires DefectWorkOrders.SelectedItem to be set whenever the report
                            // has a work order parameter, since its DwoId is read here without a
                            // null check.
                            reportParameter.ValueToSet = new List<object> { DefectWorkOrders.SelectedItem.DwoId };
                        }
                        else if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                    }

                    // Progress has to exist before the export call because it is passed in as the
                    // progress sink.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs after success, cancellation or failure, so the busy count is always
                // released and the progress handler always detached.
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        /// <summary>
        /// Does nothing when Progress is null, so it can run from the finally block even when
        /// CreateProgess was never reached.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing first means the discarded progress object no longer calls back
                // into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Tears the view model down: Messenger registrations go first, then each child has its
        /// event handlers detached, is cleaned up and is nulled, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister call repeats the message type, token and handler used at
            // registration, so only those exact subscriptions are removed.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, "NewDefectAdded", RefreshDefectListing);
            Messenger.Default.Unregister<bool>(this, "DefectReportWorkDoneToken", RefreshDefectListing);
            Messenger.Default.Unregister<bool>(this, "GuaranteeClaimApproval", RefreshDefectListing);
            Messenger.Default.Unregister<bool>(this, "RejectDefectWorkOrder", RefreshDefectListing);
            Messenger.Default.Unregister<bool>(this, "SelectedItemChanged", OnChaningSelectedItem);

            if (DefectTaskLists != null)
            {
                DefectTaskLists.Cleanup();
                DefectTaskLists = null;

            }
            if (_defectWorkBasketRequest != null)
            {
                _defectWorkBasketRequest = null;
            }

            // The filter view's ApplyFilterAction handler is detached before its Cleanup, so the
            // filter can no longer trigger GetVesselDefects on this instance.
            if (DefectsFilterView != null)
            {
                DefectsFilterView.ApplyFilterAction -= GetVesselDefects;
                DefectsFilterView.Cleanup();
                DefectsFilterView = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }

            // All three event handlers are removed from the work order list before its Cleanup, so
            // the list cannot call back into this view model while it is torn down.
            if (DefectWorkOrders != null)
            {
                DefectWorkOrders.RaiseSelectedItemsChanged -= OnSelectedItemChanged;
                DefectWorkOrders.LocateDefectAction -= LocateDefect;
                DefectWorkOrders.ResetFilterAction -= ResetFilter;
                DefectWorkOrders.Cleanup();
                DefectWorkOrders = null;
            }

            if (DefectWorkOrderDetail != null)
            {
                DefectWorkOrderDetail.Cleanup();
                DefectWorkOrderDetail = null;
            }

            // Lookup lists are emptied as well as dropped, so any other holder of the same list
            // instance also sees it empty.
            if (_priorities != null)
            {
                _priorities.Clear();
                _priorities = null;
            }

            if (_statuses != null)
            {
                _statuses.Clear();
                _statuses = null;
            }

            if (_types != null)
            {
                _types.Clear();
                _types = null;
            }

            if (_categories != null)
            {
                _categories.Clear();
                _categories = null;
            }

            if (_defectSystemAreas != null)
            {
                _defectSystemAreas.Clear();
                _defectSystemAreas = null;
            }

            if (_manageCreateDefect != null)
            {
                _manageCreateDefect.Cleanup();
                _manageCreateDefect = null;
            }

            if (_navigateCreateDefect != null)
            {
                _navigateCreateDefect = null;
            }

            if (_navigateGuaranteeClaim != null)
            {
                _navigateGuaranteeClaim = null;
            }

            if (_selectedTreeComponent != null)
            {
                _selectedTreeComponent.Cleanup();
                _selectedTreeComponent = null;
            }

            if (DefectStatisticList != null)
            {
                DefectStatisticList.Cleanup();
                DefectStatisticList = null;
            }

            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }

            if (_areaPathList != null)
            {
                // Each area path entry gets its own Cleanup before the list is cleared, because
                // clearing alone would not clean them up.
                _areaPathList.ForEach(areaPath => areaPath.Cleanup());
                _areaPathList.Clear();
                _areaPathList = null;
            }

            if (_voiRatings != null)
            {
                _voiRatings.Clear();
                _voiRatings = null;
            }

            // Command fields are only nulled here, without any further cleanup call on them.
            _refreshDefectsCommand = null;
            _defectManagerListingReportCommand = null;
            _defectDamageDetailReportCommand = null;
            _defectDamageListReportCommand = null;
            _exportDefectWorkOrdersCommand = null;
            _viewVOIDetailsCommand = null;

            cultureToRestore = null;
            borderWhite = null;
            borderBlack = null;

            _navigateToGuidanceDocumentCommand = null;

            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            if (_defectManagerRescheduleRequestCommand != null)
            {
                _defectManagerRescheduleRequestCommand = null;
            }

            // The base cleanup runs after all of this class's own state has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Reloads the work order list for the current category or component selection; with no
        /// selection it only re-raises command state.
        /// </summary>
        private async Task ReloadDefect()
        {
            // Command availability is re-evaluated before any async work, so the UI reflects the
            // new selection immediately.
            RaiseCommandChanges();
            if (SelectedCategoryComponent != null)
            {
                ReleaseCurrentCancelationToken();
                // The previous token is released before the current one is read for the tree
                // refresh.
                var token = GetCurrentCancellationToken();

                // Without a selected vessel the tree refresh is skipped, but the work order list
                // below is still updated.
                if (SelectedVessel != null)
                {
                    var systemAreaTreeSearchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        ModuleId = VesselModules.DEFECT_MANAGER.GetKeyValue(),
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };

                    await SelectedCategoryComponent.RefreshDefectComponentSystemAreaTree(systemAreaTreeSearchRequest, token);
                }
                if (DefectWorkOrders != null)
                {
                    DefectWorkOrders.SelectedCategoryComponent = SelectedCategoryComponent;
                    // SystemAreaId takes CategoryId only when SyaId is blank, while
                    // TopSystemAreaId always takes SyaId; for example, SyaId "" and CategoryId
                    // "C1" give SystemAreaId "C1", whereas SyaId "S1" gives SystemAreaId null and
                    // TopSystemAreaId "S1".
                    DefectWorkOrders.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)
                        ? SelectedCategoryComponent.CategoryId
                        : null;
                    DefectWorkOrders.ComponentId = SelectedCategoryComponent.ComponentId;
                    DefectWorkOrders.TopSystemAreaId = SelectedCategoryComponent.SyaId;

                    DefectWorkOrders.Refresh();
                    // Wires the list's completion callback to re-raise command state and routes
                    // its selection changes to OnSelectionChanged.
                    DefectWorkOrders.OnRefreshComplete = RaiseCommandChanges;
                    DefectWorkOrders.OnSelectionChanged = OnSelectionChanged;
                }
                // Rebuilds the component and area path even when DefectWorkOrders is null.
                GetComponentAreaHierarcyPath();
            }
        }
    }
}
