/*
 * Builds the inspection search request from the list's filter state, and drives the Planning,
 * Refresh and report menu actions of the start list. GetInspectionRequest copies fields such as
 * _startParameters, the date range, the type and detention lists and the checkbox flags into the
 * reused _searchParameters object. The menu builders bind entries to commands whose CanExecute
 * checks read SelectedItem, DashboardSideView and _startParameters. RaiseCommandChange re-queries
 * those checks. Each report export sets the busy state, swaps in a new cancellation token, fills
 * report parameters by name and exports through a lazily created shared ProgressIndicator, which
 * is cleaned up in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>View model for the <see cref="Start.StartItemsView"/> list.</summary>
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        #region method

        /// <summary>
        /// Fills _searchParameters from the current filter state, creating it on first use and then
        /// reusing it, so any field not reassigned here keeps its value from the previous call.
        /// </summary>
        private void GetInspectionRequest(InspectionsStartParameters parameter)
        {
            // Only the first non-null parameter is kept; later calls with a different parameter
            // leave the stored start parameters unchanged.
            if (_startParameters == null)
            {
                _startParameters = parameter;
            }

            if (_searchParameters == null)
                _searchParameters = new InspectionsOverviewForVesselsRequest();

            _searchParameters.OfficeId = String.Empty;
            _searchParameters.FleetId = String.Empty;
            var vesselList = new List<string>();
            _searchParameters.MenuType = GetVesselMenuType();
            _searchParameters.FleetId = GetFleetId();
            _searchParameters.VesselId = GetVesselId();

            // A type filter that covers at least as many ids as the available filter list is sent
            // as null rather than as a full list, so selecting 5 of 5 types sends null while 3 of
            // 5 sends those 3 ids.
            _searchParameters.InspectionTypeIds = InspectionTypeIdList == null || _inspectionTypeFilterList == null ||
                                                  InspectionTypeIdList.Count() >= _inspectionTypeFilterList.Count()
                ? null
                : InspectionTypeIdList;
            // An empty detention status list is normalised to null, the same as no list.
            _searchParameters.DetentionStatusIds = _detentionStatusList != null && _detentionStatusList.Any()
                ? _detentionStatusList
                : null;
            _searchParameters.InspectionsFilter = _startParameters.InspectionFilter ?? null;
            _searchParameters.VesselIds = vesselList;
            _searchParameters.InspectionFindingTypes = new List<string>();

            // Truncates the stored date to midnight and writes it back to the field, so 14:30 on a
            // day becomes 00:00 that day both here and in every later request.
            if(_fromDate!=null)
            {
                _fromDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, _fromDate.Value.Day);
            }

            if (_toDate != null)
            {
                _toDate = new DateTime(_toDate.Value.Year, _toDate.Value.Month, _toDate.Value.Day);
            }

            // With an explicit filter list, each status flag is true when its enum value is
            // present; a list of Outstanding and Closed sets only IsFindingOutstanding and
            // IsClosed.
            if (_startParameters.InspectionFilterList != null&& _startParameters.InspectionFilterList.Any())
            {
                _searchParameters.IsFindingOutstanding = _startParameters.InspectionFilterList.Any(x => x.Equals(InspectionsFilter.Outstanding));
                _searchParameters.IsFindingOverdue= _startParameters.InspectionFilterList.Any(x => x.Equals(InspectionsFilter.Overdue));
                _searchParameters.IsPendingClosure = _startParameters.InspectionFilterList.Any(x => x.Equals(InspectionsFilter.PendingClosure));
                _searchParameters.IsClosed = _startParameters.InspectionFilterList.Any(x => x.Equals(InspectionsFilter.Closed));
                _searchParameters.IsAllSelected = _startParameters.InspectionFilterList.Any(x => x.Equals(InspectionsFilter.All));

                _searchParameters.StartDate = _fromDate;
                _searchParameters.EndDate = _toDate;
            }
            else
            {
                // With neither a filter list nor a single filter, every status flag is cleared.
                if (_startParameters.InspectionFilter == null)
                {
                    _searchParameters.IsFindingOutstanding = _searchParameters.IsFindingOverdue = _searchParameters.IsPendingClosure = _searchParameters.IsClosed = _searchParameters.IsAllSelected = false;
                    _searchParameters.StartDate = _fromDate;
                    _searchParameters.EndDate = _toDate;
                }
                else
                {
                    // With a single filter, the flags come from the selected status strings
                    // compared with each filter's description; a null _selectedStatusList leaves
                    // every flag false through the null-conditional and the comparison with true.
                    _searchParameters.IsFindingOutstanding = _selectedStatusList?.Any(x=>x.Equals(InspectionsFilter.Outstanding.GetDescription())==true)==true;
                    _searchParameters.IsFindingOverdue = _selectedStatusList?.Any(x => x.Equals(InspectionsFilter.Overdue.GetDescription())==true) == true;
                    _searchParameters.IsPendingClosure = _selectedStatusList?.Any(x => x.Equals(InspectionsFilter.PendingClosure.GetDescription())==true) == true;
                    _searchParameters.IsClosed = _selectedStatusList?.Any(x => x.Equals(InspectionsFilter.Closed.GetDescription())==true) == true;
                    _searchParameters.IsAllSelected = _selectedStatusList?.Any(x => x.Equals(InspectionsFilter.All.GetDescription())==true) == true;
                    _searchParameters.StartDate = _fromDate;
                    _searchParameters.EndDate = _toDate;
                }
            }

            // An OMA id takes precedence over an action code; if neither is set, FilterString
            // keeps whatever the reused request held before.
            if (parameter != null && parameter.OMAId != null)
            {
                _searchParameters.FilterString = "OilMajor";
            }
            else if (parameter != null && parameter.ActionCode != null)
            {
                _searchParameters.FilterString = "PSCDetention";
            }

            // The detained-vessels checkbox drives both detention fields.
            _searchParameters.IsDetention = _showDetainedVessels;
            _searchParameters.IsShowDetained = _showDetainedVessels;
            _searchParameters.IsAtPort = _showAtPort;
            _searchParameters.IsAtSea = _showAtSea;
            // The due-window fields are reset on every request, so this list never filters by due
            // days.
            _searchParameters.InDays = 0;
            _searchParameters.IsDue = false;
            _searchParameters.IsOverdue = false;
            _searchParameters.IsDeletedInspection = _deletedCbItem != null && _deletedCbItem.IsChecked;
            _searchParameters.IsOpenCoc = _startParameters != null && _startParameters.IsOpenCOC;
            _searchParameters.IsExpiredCoc = _startParameters != null && _startParameters.IsExpiredCOC;
            _searchParameters.IsClosedCoc = _startParameters != null && _startParameters.IsClosedCOC;
            // A non-blank _inspectionId is copied back into the start parameters so a later
            // refresh can target that inspection.
            if (!string.IsNullOrWhiteSpace(_inspectionId))
            {
                _startParameters.InspectionId = _inspectionId;
            }
        }
        

       
        /// <summary>
        /// Groups the Planning and Refresh entries under one parent item, each set to
        /// DisplaySize.NotSmall.
        /// </summary>
        private MenuItem GetOtherActions()
        {
            var menuItem = new MenuItem();
            var viewPlanning = new MenuItem("Planning", "Planning",
                "ViewGeometry", ViewPlanningCommand) { DisplaySize = DisplaySize.NotSmall };
            menuItem.Items.Add(viewPlanning);
            var refreshInspections = new MenuItem("Refresh",
                "Refresh",
                "RefreshGeometry", RefreshVesselInspectionListCommand) { DisplaySize = DisplaySize.NotSmall };
            menuItem.Items.Add(refreshInspections);

            return menuItem;
        }

        /// <summary>
        /// Opens the never-done planning view with the list's current scope: vessel, fleet, menu
        /// type, selected inspection types, date range and the selected due count passed as InDays.
        /// </summary>
        private void ViewPlanning()
        {
            VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters
            {
                VesselId = GetVesselId(),
                FleetId = GetFleetId(),
                MenuType = GetVesselMenuType(),
                InspectionTypeList = InspectionTypeIdList,
                FromDate = FromDate,
                ToDate = ToDate,
                InDays = _selectedDueCount
            });
        }

        /// <summary>
        /// Planning is available when the side view has a vessel filter selected, or in vessel view
        /// when the start parameters carry a non-blank vessel id.
        /// </summary>
        private bool CanViewPlanning()
        {
            return (DashboardSideView?.SelectedVesselFilter != null || (IsVesselView && _startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.VesselId)));
        }


        /// <summary>
        /// Creates the detail item menu list.
        /// </summary>
        /// <returns>Menu items.</returns>
        private MenuItem GetReports()
        {
            // The three entries bind to the print commands, so each entry's enabled state follows
            // that command's CanExecute check.
            var menuItem = new MenuItem();
            // reports
            var reports = new MenuItemDropDownButton("Inspection", "PrintGeometry", new[] {
                new MenuItem("Inspection Summary", "Inspection Summary", null, PrintSIREReportCommand),
                new MenuItem("Inspection Findings", "Inspection Findings", null, PrintSIRECausesReportCommand),
                new MenuItem("Inspection Outstanding Findings", "Inspection Outstanding Findings", null, PrintOutstandingDeficienciesReportCommand)
            }) { DisplaySize = DisplaySize.NotSmall, EllipseSize = 18 };
            menuItem.Items.Add(reports);

            return menuItem;
        }

        /// <summary>
        /// Makes bound buttons re-query their CanExecute checks; a command whose backing field is
        /// still null is skipped.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_printSIREReportCommand != null)
            {
                _printSIREReportCommand.RaiseCanExecuteChanged();
            }
            if (_viewPlanningCommand != null)
            {
                _viewPlanningCommand.RaiseCanExecuteChanged();
            }
            if (_printSIRECausesReportCommand != null)
            {
                _printSIRECausesReportCommand.RaiseCanExecuteChanged();
            }
            if (_printOutstandingDeficienciesReportCommand != null)
            {
                _printOutstandingDeficienciesReportCommand.RaiseCanExecuteChanged();
            }
            if (_addInspectionCommand != null)
            {
                _addInspectionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Creates the progess.
        /// </summary>
        private void CreateProgess()
        {
            // The indicator is created and subscribed only once, so ProgressComplete never gets a
            // second handler attached to the same instance.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Runs the same cleanup as the export methods' finally blocks when the indicator reports
        /// completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Enables the summary report as soon as any list item is selected.
        /// </summary>
        private bool CanPrintSIREReport()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Prints the SIRE report.
        /// </summary>
        private void PrintSIREReport()
        {
            // Opens the export dialog offering PDF, XLS and DOCX; the chosen format is passed back
            // to ExportToPdfAndExcelFormat.
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext,
                "Inspection Summary",
                new List<ReportExportTypes> { ReportExportTypes.PDF, ReportExportTypes.XLS, ReportExportTypes.DOCX },
                ExportToPdfAndExcelFormat);
        }

        private void ExportToPdfAndExcelFormat(ReportExportTypes isPdfFormate)
        {
            // The returned task is not awaited; busy state and cleanup are handled inside
            // PrintSIREReportAsync itself.
            PrintSIREReportAsync(isPdfFormate);
        }

        /// <summary>
        /// Marks the view busy, releases the previous token before creating a new one, then loads
        /// the report definition and exports it. Cancellation is swallowed, other exceptions
        /// propagate after the finally block, and the busy state is removed either way.
        /// </summary>
        private async Task PrintSIREReportAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // get the cancelation token, connect it to the progress indicator
            var token = CreateCurrentCancelationToken();

            try
            {
                // XLS selects the risk-rank summary report definition, while PDF and DOCX share
                // the inspection details definition.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    reportFormat == ReportExportTypes.XLS ? 
                    Common.Module.ViewModel.Data.Enumerations.ReportMaster.SIREReportRiskRankIndicatorWiseSummaryInspectionDetails.GetKeyValue() : 
                    Common.Module.ViewModel.Data.Enumerations.ReportMaster.ReportListInspectionRankInspectionDetails.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.FriendlyFileName = "Inspection Summary";
                    reportRequest.ReportFormat = reportFormat;
                    // Parameters are matched by exact name; any parameter not listed keeps the
                    // value it came with. The selected inspection and vessel ids are set, causes
                    // are switched off and reference numbers are left empty.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Equals("@sVST_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.Entity.InspectionId };
                        }
                        if (reportParameter.ParameterName.Equals("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.Entity.VesselId };
                        }
                        if (reportParameter.ParameterName.Equals("@Causes"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Equals("@Refnos"))
                        {
                            reportParameter.ValueToSet = new List<object> { string.Empty };
                        }
                    }
                    // The progress indicator is created before the export so the export can report
                    // to it; the finally block cleans it up afterwards.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A null request means no report definition was found for that key, so the
                    // user gets a warning instead of an export.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

      

        /// <summary>
        /// Determines whether the SIRE causes report can be printed.
        /// </summary>
        private bool CanPrintSIRECausesReport()
        {
            // Also requires Entity, because the navigation reads the inspection and vessel ids
            // from it.
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        private void PrintSIRECausesReport()
        {
            // Passes the selected inspection and vessel ids to a separate causes report view
            // instead of exporting directly.
            VMService.ModuleNavigationService.Inspection.NavigateInspectionSIRECausesReportNavigationView(NavigationContext, SelectedItem.Entity.InspectionId, SelectedItem.Entity.VesselId);
        }

       

        /// <summary>
        /// Enabled for a selected filter of type Fleet with a non-blank identifier, or in vessel
        /// view with a vessel id; a Fleet filter with a blank identifier outside vessel view gives
        /// false.
        /// </summary>
        private bool CanPrintOutstandingDeficienciesReport()
        {
            return (DashboardSideView?.SelectedVesselFilter != null
                    && !string.IsNullOrWhiteSpace(DashboardSideView.SelectedVesselFilter.Identifier)
                    && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Fleet)
                   || (IsVesselView && _startParameters != null && !string.IsNullOrWhiteSpace(_startParameters.VesselId));
        }

        private void PrintOutstandingDeficienciesReport()
        {
            // Not awaited; the async method manages its own busy state and cleanup.
            PrintOutstandingDeficienciesReportAsync();
        }

        private async Task PrintOutstandingDetailsReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // get the cancelation token, connect it to the progress indicator
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    Common.Module.ViewModel.Data.Enumerations.ReportMaster.VesselInspectionOutstandingFindings.GetKeyValue(), token);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same busy, token and cleanup sequence as the summary export, but always
        /// exports PDF and fills only the vessel parameter, from _vesselId.
        /// </summary>
        private async Task PrintOutstandingDeficienciesReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // get the cancelation token, connect it to the progress indicator
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    Common.Module.ViewModel.Data.Enumerations.ReportMaster.VesselInspectionOutstandingFindings.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.FriendlyFileName = "Inspection Outstanding Findings";
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Only @sVES_ID is set; every other parameter of this report keeps the
                        // value it came with.
                        if (reportParameter.ParameterName.Equals("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion        
        /// <summary>
        /// On a side-view filter change, clears the vessel, inspection, type and IsInspection scope
        /// from the stored start parameters, takes the new filter and refreshes; it does nothing
        /// before start parameters exist.
        /// </summary>
        public void FilterChanged()
        {
            if(_startParameters!=null)
            {
                _startParameters.VesselId = null;
                _startParameters.InspectionId = null;
                _startParameters.Filter = DashboardSideView.SelectedVesselFilter;
                _startParameters.InspectionTypeList = null;
                _startParameters.IsInspection = null;
                Refresh(_startParameters);
            }
        }
    }
}
