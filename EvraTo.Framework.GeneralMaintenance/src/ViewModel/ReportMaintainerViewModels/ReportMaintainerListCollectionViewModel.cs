/*
 * Backs a screen that lists reports. It loads ReportDetails from the report maintainer service
 * using a search request that SetReportRequest fills in. Its commands navigate to the edit, view,
 * mapping and log dialogs, or activate and deactivate the selected report after the user confirms.
 * Each command is created on first read and guarded by its own Can* check, and RaiseCommandChanges
 * makes bound controls re-read those checks. Exporting turns the grid's bound columns and items
 * into an xlsx workbook with Telerik's spreadsheet model, passes the stream to the document
 * service and opens the saved file.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Resource.Helpers;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using System.Windows.Media;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    /// <summary>
    /// Collection view model of ReportDetails. SelectedItem and the add and edit plumbing come from
    /// BaseEntityCollection, and this class adds report-specific commands, filtering and export on
    /// top.
    /// </summary>
    public class ReportMaintainerListCollectionViewModel : BaseEntityCollection<ReportDetails>
    {
        ///<summary>
        /// Report Request
        /// </summary>
        private ReportSearchRequest _reportRequest;
        /// <summary>
        /// ViewReport command
        /// </summary>
        private RelayCommand _viewReportCommand;
        /// <summary>
        /// Map Role command
        /// </summary>
        private RelayCommand _mapRoleCommand;
        /// <summary>
        /// Map Module command
        /// </summary>
        private RelayCommand _mapModuleCommand;
        /// <summary>
        /// Export Report List command
        /// </summary>
        private RelayCommand<VGridView> _exportReportListCommand;
        /// <summary>
        /// Active Report command
        /// </summary>
        private RelayCommand _activateReportCommand;
        /// <summary>
        /// Deactive Report command
        /// </summary>
        private RelayCommand _deactivateReportCommand;
        /// <summary>
        /// GridView Data Grid
        /// </summary>
        private VGridView _dataGrid = null;
        /// <summary>
        /// View Logs command
        /// </summary>
        private RelayCommand _viewLogsCommand;
        /// <summary>
        /// Map Export Type command
        /// </summary>
        private RelayCommand _mapExportTypeCommand;


        /// <summary>
        /// Get View Report Command
        /// </summary>
        public RelayCommand ViewReportCommand
        {
            get
            {
                // The command is built on the first read of the property and reused afterwards.
                // Cleanup sets the field back to null, so a later read builds a new command.
                if (_viewReportCommand == null)
                    _viewReportCommand = new RelayCommand(ViewReport, CanViewReport);
                return _viewReportCommand;
            }
        }
        /// <summary>
        /// Get Map Role Command
        /// </summary>
        public RelayCommand MapRoleCommand
        {
            get
            {
                if (_mapRoleCommand == null)
                    _mapRoleCommand = new RelayCommand(MapRole, CanMapRole);
                return _mapRoleCommand;
            }
        }
        /// <summary>
        /// Get Map Module Command
        /// </summary>
        public RelayCommand MapModuleCommand
        {
            get
            {
                if (_mapModuleCommand == null)
                    _mapModuleCommand = new RelayCommand(MapModule, CanMapModule);
                return _mapModuleCommand;
            }
        }
        /// <summary>
        /// Get Export Report List Command
        /// </summary>
        public RelayCommand<VGridView> ExportReportListCommand
        {
            get
            {
                if (_exportReportListCommand == null)
                    _exportReportListCommand = new RelayCommand<VGridView>(ExportReportList, CanExportReportList);
                return _exportReportListCommand;
            }
        }
        /// <summary>
        /// Get Active Report Command
        /// </summary>
        public RelayCommand ActivateReportCommand
        {
            get
            {
                if (_activateReportCommand == null)
                    _activateReportCommand = new RelayCommand(ActivateReport, CanActivateReport);
                return _activateReportCommand;
            }
        }
        /// <summary>
        /// Get Deactive Report Command
        /// </summary>
        public RelayCommand DeactivateReportCommand
        {
            get
            {
                if (_deactivateReportCommand == null)
                    _deactivateReportCommand = new RelayCommand(DeactivateReport, CanDeactivateReport);
                return _deactivateReportCommand;
            }
        }
        /// <summary>
        /// Get View Logs Command
        /// </summary>
        public RelayCommand ViewLogsCommand
        {
            get
            {
                if (_viewLogsCommand == null)
                    _viewLogsCommand = new RelayCommand(ViewLogs, CanViewLogs);
                return _viewLogsCommand;
            }
        }
        /// <summary>
        /// Get MapExportType Command
        /// </summary>
        public RelayCommand MapExportTypeCommand
        {
            get
            {
                if (_mapExportTypeCommand == null)
                    _mapExportTypeCommand = new RelayCommand(MapExportType, CanMapExportType);
                return _mapExportTypeCommand;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ReportMaintainerListCollectionViewModel
        /// </summary>
        /// 
        public ReportMaintainerListCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            // Any bool message sent with the "AddEdiReport" token reloads the list, whatever its
            // value. Cleanup unregisters with the same token and handler, so the two calls must
            // stay in step or the registration will outlive this instance.
            Messenger.Default.Register<bool>(this, "AddEdiReport", RefreshReportDetails);
            //filter        
            _reportRequest = new ReportSearchRequest();
        }
        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task Refresh(CancellationToken token)
        {
            List<ReportDetails> result = null;
            try
            {
                // The same _reportRequest object is sent on every refresh. Until SetReportRequest
                // is called, it carries the empty filter created in the constructor.
                result = await VMService.DataService.ReportMaintainerService.GetReportList(_reportRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            // A cancelled load leaves result null, and an empty list is treated the same way, so
            // in both cases nothing is appended.
            if (result != null && result.Any())
            {
                AddRange(result);
            }
        }
        /// <summary>
        /// Edit selected item
        /// </summary>
        protected override void ExecuteEdit(ReportDetails item)
        {
            // Edit and view open the same add/edit screen with the item's identifier. The two
            // calls differ only in the final argument, which is false here and true in ViewReport.
            VMService.ModuleNavigationService.GeneralMaintenance.AddEditReportNavigate(NavigationContext, item.Identifier, false);
        }
        /// <summary>
        /// Add New item
        /// </summary>
        protected override void ExecuteAdd()
        {
            // Add reuses the add/edit navigation with an empty identifier in place of an existing
            // report's.
            VMService.ModuleNavigationService.GeneralMaintenance.AddEditReportNavigate(NavigationContext, string.Empty, false);
        }
        /// <summary>
        /// Edit items when not adding
        /// </summary>
        /// <returns></returns>
        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Raise Command Changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Reading each property creates its command if it does not exist yet. Calling
            // RaiseCanExecuteChanged makes buttons and menu entries bound to it query the matching
            // Can* method again, for example after the selection changes.
            if (MapRoleCommand != null)
            {
                MapRoleCommand.RaiseCanExecuteChanged();
            }
            if (MapModuleCommand != null)
            {
                MapModuleCommand.RaiseCanExecuteChanged();
            }
            if (ExportReportListCommand != null)
            {
                ExportReportListCommand.RaiseCanExecuteChanged();
            }
            if (ViewReportCommand != null)
            {
                ViewReportCommand.RaiseCanExecuteChanged();
            }
            if (ActivateReportCommand != null)
            {
                ActivateReportCommand.RaiseCanExecuteChanged();
            }
            if (DeactivateReportCommand != null)
            {
                DeactivateReportCommand.RaiseCanExecuteChanged();
            }
            if (ViewLogsCommand != null)
            {
                ViewLogsCommand.RaiseCanExecuteChanged();
            }
            if (MapExportTypeCommand != null)
            {
                MapExportTypeCommand.RaiseCanExecuteChanged();
            }
            // Base commands such as Edit and Add are raised last, after the report-specific ones.
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // After the base reset, the command states are re-queried so enabled buttons match the
            // reset selection.
            RaiseCommandChanges();
        }
        /// <summary>
        /// To check the user needs to map the parameters
        /// </summary>
        /// <returns></returns>
        private bool CanMapParameters()
        {
            return SelectedItem != null;
        }
        //To map the parameters
        private void MapParameters()
        {
            // This opens the parameter mapping dialog for the selected report, passing its
            // identifier and name. Like the other selection-based actions, it relies on
            // CanMapParameters having confirmed that SelectedItem is not null.
            VMService.ModuleNavigationService.GeneralMaintenance.OpenMapParameters(NavigationContext, SelectedItem.Identifier, SelectedItem.ReportName);
        }
        /// <summary>
        /// Initialise Context Menu
        /// </summary>
        /// <returns></returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Each entry is added only when the module's security key grants permission. The menu
            // keeps the order of these checks, and a user without any of the keys gets an empty
            // list.
            List<MenuItem> contextMenuItems = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "BEF3F5DA-A659-4DF0-A791-E11F58C3A4BE").Permission)
            {
                // The menu items reuse the same command instances as the toolbar, so their enabled
                // state follows the same Can* checks.
                contextMenuItems.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });
            }

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "180DD243-8E4E-418A-A40C-4FA5D23D31B4").Permission)
            {
                contextMenuItems.Add(new MenuItem { Label = "View", Command = ViewReportCommand, Icon = new ResourceIcon("ViewGeometry") });
            }

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "488C550B-42D9-40E7-BE20-0D163ACBABEB").Permission)
            {
                contextMenuItems.Add(new MenuItem { Label = "Map Role", Command = MapRoleCommand, Icon = new ResourceIcon("MapGeometry") });
            }

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "23775351-7E64-4FA0-A1C8-2D17C8B23494").Permission)
            {
                contextMenuItems.Add(new MenuItem { Label = "Map Module", Command = MapModuleCommand, Icon = new ResourceIcon("MapGeometry") });
            }

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "E6BD255A-690B-47A9-A216-2DC71388F111").Permission)
            {
                // Activate and Deactivate are both added when permitted. Their Can* checks depend
                // on IsDeleted in opposite ways, so for a selected report only one of the two is
                // enabled.
                contextMenuItems.Add(new MenuItem { Label = "Activate", Command = ActivateReportCommand, Icon = new ResourceIcon("ActivateReportGeometry") });
            }

            if (VMService.ModuleService.GetSecurityKey("GeneralMaintenance", "D7634283-86C9-4DC8-8146-2160185628D3").Permission)
            {
                contextMenuItems.Add(new MenuItem { Label = "Deactivate", Command = DeactivateReportCommand, Icon = new ResourceIcon("DeactivateReportGeometry") });
            }

            return contextMenuItems;
        }
        /// <summary>
        /// View Report
        /// </summary>
        private void ViewReport()
        {
            // The final true is the only difference from the edit navigation in ExecuteEdit.
            VMService.ModuleNavigationService.GeneralMaintenance.AddEditReportNavigate(NavigationContext, SelectedItem.Identifier, true);
        }
        /// <summary>
        /// To see if the Key User can View Report 
        /// </summary>
        /// <returns></returns>
        private bool CanViewReport()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Export Report List
        /// </summary>
        /// <param name="grid"></param>
        private async void ExportReportList(VGridView grid)
        {
            // The grid is kept in a field because ExportReportListToFile reads it through
            // CreateWorkbook instead of taking it as a parameter. A null grid skips the export
            // entirely.
            _dataGrid = grid;
            if (_dataGrid != null)
            {
                try
                {
                    // The busy indicator is removed in finally, so it clears even when the export
                    // throws. Any exception is caught here and the method ends without further
                    // action.
                    AddIsBusy();
                    await ExportReportListToFile();
                }
                catch (Exception)
                {
                }
                finally { RemoveIsBusy(); }
            }
        }
        /// <summary>
        /// To validate if the user can export the Report list
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private bool CanExportReportList(VGridView grid)
        {
            // The check depends only on the collection holding at least one report. The grid
            // argument is not inspected.
            return this != null && this.Any();
        }
        /// <summary>
        /// Active the Report
        /// </summary>
        private void ActivateReport()
        {
            // The report is activated only when the callback receives true. Any other answer does
            // nothing.
            VMService.DialogService.Confirm("Do you want to activate report?", isConfirm =>
            {
                if (isConfirm == true)
                {
                    ActivateReportAsync();
                }
            });
        }
        /// <summary>
        /// To check if the user can active the report
        /// </summary>
        /// <returns></returns>
        private bool CanActivateReport()
        {
            // A report can be activated only while IsDeleted is true, that is, while it is
            // currently deactivated.
            return SelectedItem != null && SelectedItem.IsDeleted;
        }
        /// <summary>
        /// Deactive Report
        /// </summary>
        private void DeactivateReport()
        {
            VMService.DialogService.Confirm("Do you want to deactivate report?", isConfirm =>
            {
                if (isConfirm == true)
                {
                    DeactivateReportAsync();
                }
            });
        }
        /// <summary>
        /// To check if the user can deactive the Report
        /// </summary>
        /// <returns></returns>
        private bool CanDeactivateReport()
        {
            // This is the mirror of CanActivateReport. Deactivation requires a selected report
            // whose IsDeleted is false.
            return SelectedItem != null && !SelectedItem.IsDeleted;
        }
        /// <summary>
        /// To map the role of the report
        /// </summary>
        private void MapRole()
        {
            // The selected report's identifier and name are passed to the role mapping dialog. The
            // Can check guarantees that SelectedItem is set when the command runs.
            VMService.ModuleNavigationService.GeneralMaintenance.NavigateToMapRoleDialoView(NavigationContext, SelectedItem.Identifier, SelectedItem.ReportName);
        }
        /// <summary>
        /// To check if the user can Map the Role of the report
        /// </summary>
        /// <returns></returns>
        private bool CanMapRole()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Map Module
        /// </summary>
        private void MapModule()
        {
            // This works the same way as MapRole, but opens the module mapping dialog.
            VMService.ModuleNavigationService.GeneralMaintenance.NavigateToMapModuleDialoView(NavigationContext, SelectedItem.Identifier, SelectedItem.ReportName);
        }
        /// <summary>
        /// To check if the user can map the module of the report
        /// </summary>
        /// <returns></returns>
        private bool CanMapModule()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// To set the Report Request from User
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="isReportFileExists"></param>
        /// <param name="isParameterMapped"></param>
        /// <param name="isDeleted"></param>
        /// <param name="selectedGroup"></param>
        public void SetReportRequest(string keyword, bool? isReportFileExists, bool? isParameterMapped, bool? isDeleted, string reportType, List<string> selectedGroup)
        {
            // This only updates the shared request object and does not reload anything itself. The
            // caller must trigger a refresh for the new filter to take effect. Nullable flags are
            // stored as they are given.
            _reportRequest.Keyword = keyword;
            _reportRequest.IsReportFileExists = isReportFileExists;
            _reportRequest.IsActive = isDeleted;
            _reportRequest.IsParameterMapped = isParameterMapped;
            _reportRequest.ReportType = reportType;
            _reportRequest.Groups = selectedGroup;
        }
        /// <summary>
        /// Refresh Edi Report list before save
        /// </summary>
        private void RefreshReportListAfterSave()
        {
            // This delegates to the base Refresh, which in turn runs the overridden
            // Refresh(CancellationToken) with the current request.
            Refresh();
        }
        /// <summary>
        /// Async method to activate the report
        /// </summary>
        /// <returns></returns>
        private async Task ActivateReportAsync()
        {
            // The token is read before the await and passed to the service call.
            var token = GetCurrentCancellationToken();

            if (SelectedItem != null)
            {
                // Setting IsDeleted to false in the request is what marks this call as an
                // activation. The deactivation path sends true instead.
                await VMService.DataService.ReportMaintainerService.ActivateDeactivateReport(new ActivateDeactivateReportRequest { ReportId = SelectedItem.Identifier, IsDeleted = false }, token);
            }
            // With no selection, the service call is skipped. The list is still refreshed and the
            // alert is still shown.
            Refresh();
            VMService.DialogService.AlertOnUI(MessageType.Information, "Report Activated successfully");
        }

        /// <summary>
        /// Async method to deactivate the report
        /// </summary>
        /// <returns></returns>
        private async Task DeactivateReportAsync()
        {
            var token = GetCurrentCancellationToken();

            if (SelectedItem != null)
            {
                // The same service method as activation is called, this time with IsDeleted true.
                await VMService.DataService.ReportMaintainerService.ActivateDeactivateReport(new ActivateDeactivateReportRequest { ReportId = SelectedItem.Identifier, IsDeleted = true }, token);
            }
            // As with activation, the refresh and the message run after the await whether or not a
            // call was made.
            Refresh();
            VMService.DialogService.AlertOnUI(MessageType.Information, "Report Deactivated successfully");
        }
        /// <summary>
        /// Export the report list to a spreadsheet file
        /// </summary>
        private async Task ExportReportListToFile()
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Slashes and backslashes in the short date are replaced with hyphens because they are
            // path separators and cannot appear in a file name. The hour and minute are then
            // appended.
            string fileName = string.Format("ReportList_{0} {1}-{2}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);
            // The workbook is written into an in-memory stream. The stream is then rewound to
            // position 0 so the document service reads it from the start rather than from the end
            // of what was written.
            formatProvider.Export(workbook, stream); //Export the Document to the Stream.
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the xlsx provider's first supported extension, so the name
            // always matches the format that was written.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            var path = await VMService.DataService.DocumentService
                .ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false
                });
            // An empty path from the document service means no file to open, so both the message
            // and the launch are skipped.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "List Exported Successfully");
                // Process.Start on a file path opens it with the application the system associates
                // with that extension.
                Process.Start(path);
            }
        }
        /// <summary>
        /// Create Work Book
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Workbook CreateWorkbook(VGridView grid)
        {
            // A new workbook is built on every export, so the named styles added later never
            // collide with styles from a previous run.
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            // Turning history off stops the workbook from recording each cell edit for undo. The
            // export never needs undo.
            workbook.History.IsEnabled = false;

            // Columns are chosen by type only, so any column not derived from
            // GridViewBoundColumnBase is left out. The rest are ordered by DisplayIndex so the
            // sheet matches the on-screen order and not the declaration order.
            var visibleColumns =
                      grid.Columns.OfType<GridViewBoundColumnBase>()//filter bound columns
                                  .OrderBy(c => c.DisplayIndex).ToList();//ensure the order matches the display order


            // The helper returns the worksheet, which is reassigned here and then used for all
            // later formatting.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, visibleColumns);
            // Column formatting is applied before any cells are written, using the same ordered
            // column list, so worksheet column i corresponds to visibleColumns[i].
            SetFormatForColumn(worksheet, visibleColumns);


            var startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                // The header is written at row 2. When headers are shown, startRowIndex becomes 1,
                // and AddDataRows adds 2 more, so the first item lands on row 3, just below the
                // header.
                AddHeaderRow(workbook, worksheet, visibleColumns, grid.GroupDescriptors.Count, 2);
                startRowIndex = 1;//increment index because we already added a row
            }

            // Data starts in column 0, which matches the header's grouping offset of 0.
            AddDataRows(workbook, worksheet, grid.Items, visibleColumns, startRowIndex, 0);

            return workbook;
        }
        /// <summary>
        /// Every column gets the same Arial font, wrapping and size (8 points passed through the
        /// helper's converter). Horizontal alignment copies the grid column's TextAlignment.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(SpreadsheetHelper.PointToPixelConverter(8));
                TextAlignment alignment = columns[i].TextAlignment;
                // Left and Right are copied directly. Any other value, such as Center or Justify,
                // becomes centred in the sheet.
                if (alignment == TextAlignment.Left)
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
                else if (alignment == TextAlignment.Right)
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                else
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
            }
        }
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, IList<GridViewBoundColumnBase> columns, int numberOfGroupDescriptors, int rowNumber)
        {
            // The count passed in is overwritten, so groupingOffset is always 0 and header cells
            // start at column 0.
            numberOfGroupDescriptors = 0;
            var groupingOffset = numberOfGroupDescriptors;
            // AddDataRows runs after this and sets heights on rows 0 to items.Count + 2. Any of
            // those rows, row 3 included whenever items exist, ends up with the height set there.
            worksheet.Rows[3].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(60), true));
            // The style is registered on the workbook under this name. Cells refer to it by the
            // same string in SetStyleName, so both spellings must match.
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Default, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (int c = 0; c < columns.Count; c++)
            {
                // A TextBlock header contributes its Text. Any other non-null header uses
                // ToString(). A null header leaves the cell empty, but the cell still gets the
                // header style.
                if (columns[c].Header is TextBlock)
                {
                    worksheet.Cells[rowNumber, groupingOffset + c].SetValue(((TextBlock)columns[c].Header).Text);
                }
                else
                {
                    if (columns[c].Header != null)
                        worksheet.Cells[rowNumber, groupingOffset + c].SetValue(columns[c].Header.ToString());
                }
                worksheet.Cells[rowNumber, groupingOffset + c].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, IList items, IList<GridViewBoundColumnBase> columns, int startRowIndex, int startColumnIndex)
        {
            // The data style is registered by name in the same way as the header style, and each
            // data cell refers to it through SetStyleName.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Default, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            // The title helper receives 1 and the index of the last column. It returns the
            // worksheet, which is reassigned here.
            worksheet = SharedFunctions.SetReportTitle(worksheet, "Report List", 1, columns.Count - 1);
            //@ to convert special characters to text     
            for (int r = 0; r < items.Count + 3; r++)
            {
                // The loop runs for items.Count + 3 rows so that row heights also cover the rows
                // after the items. Row 2, where the header sits, gets 30 points and every other
                // row gets 20. Rows at or past items.Count only receive a height.
                if (r == 2)
                {
                    worksheet.Rows[r].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[r].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));
                }
                if (r >= items.Count)
                    continue;
                for (int c = 0; c < columns.Count; c++)
                {
                    var value = columns[c].GetValueForItem(items[r]);
                    // The offset of 2 places item r below the title and header area. For example,
                    // with headers shown (startRowIndex 1), item 0 goes to row 3 and item 4 to row
                    // 7. Without headers, item 0 goes to row 2.
                    int rowIndex = startRowIndex + r + 2;
                    int columnIndex = startColumnIndex + c;

                    // format decimal values
                    if (value != null && value is decimal)
                    {
                        double convertedValue = 0;
                        // Decimals are converted through their string form and rounded to two
                        // places. For example, 1234.567 becomes 1234.57 and displays as 1,234.57
                        // with the "#,##0.00" format.
                        convertedValue = Math.Round(Convert.ToDouble(value.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(convertedValue);
                    }
                    // adding exception to handle date, time
                    else if (value != null && value is DateTime)
                    {
                        // Only the date part is kept, formatted with the current culture's short
                        // date pattern. The "@" format makes the spreadsheet store it as text, so
                        // it is not reinterpreted as a date serial.
                        string dateString = ((DateTime)value).Date.ToString("d");
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(dateString);
                    }
                    else
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? value.ToString() : null);
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        /// <summary>
        /// To refresh the report details after adding a report
        /// </summary>
        /// <param name="refresh"></param>
        private void RefreshReportDetails(bool refresh)
        {
            // The message value is ignored, and every "AddEdiReport" message triggers a full
            // refresh with the current request.
            Refresh();
        }
        /// <summary>
        /// To view the Logs
        /// </summary>
        private void ViewLogs()
        {
            // This opens the report log dialog for the selected report's identifier and name,
            // which CanViewLogs guarantees are available.
            VMService.ModuleNavigationService.GeneralMaintenance.NavigateToReportLogDialogView(NavigationContext, SelectedItem.Identifier, SelectedItem.ReportName);
        }
        /// <summary>
        /// To validate if user can view the logs
        /// </summary>
        /// <returns></returns>
        private bool CanViewLogs()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// To map the export type
        /// </summary>
        private void MapExportType()
        {
            // This passes the selected report to the report files dialog. The command is offered
            // only for report types allowed by CanMapExportType.
            VMService.ModuleNavigationService.GeneralMaintenance.NavigateToMapReportFilesDialogView(NavigationContext, SelectedItem.Identifier, SelectedItem.ReportName);
        }
        /// <summary>
        /// To validate if the user can map the export type
        /// </summary>
        /// <returns></returns>
        private bool CanMapExportType()
        {
            // The command is disabled when no report is selected, or when the report's type
            // identifier equals this constant, compared case-insensitively.
            return SelectedItem != null && !string.Equals(SelectedItem.ReportTypeIdentifier, "VSHP00000003", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// To dispose the objects
        /// </summary>
        public override void Cleanup()
        {
            // The unregister uses the same token and handler as the constructor's registration, so
            // this instance stops receiving refresh messages.
            Messenger.Default.Unregister<bool>(this, "AddEdiReport", RefreshReportDetails);
            _viewReportCommand = null;
            _mapRoleCommand = null;
            _mapModuleCommand = null;
            _exportReportListCommand = null;
            _reportRequest = null;
            _activateReportCommand = null;
            _deactivateReportCommand = null;

            _dataGrid = null;
            _viewLogsCommand = null;
            _mapExportTypeCommand = null;
            // Fields are cleared before the base cleanup runs. Any command property read
            // afterwards creates a new command.
            base.Cleanup();
        }
    }
}
