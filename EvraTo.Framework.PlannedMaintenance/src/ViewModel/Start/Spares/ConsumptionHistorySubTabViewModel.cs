/*
 * View model for a spare part's consumption-history tab: it loads reconciled consumption records
 * and a consumption-rate view, and exports the loaded grid to an Excel workbook. Refresh takes the
 * shared inventory item, keeps it and its vessel details for the export header, and builds both
 * child view models. The reconcile collection calls back when it finishes loading, which
 * re-evaluates whether export is allowed. Export switches the thread culture to the grid's
 * language, asks for a file, builds the sheet (image header, part and vessel details, column
 * headers, data rows), writes it as xlsx, restores the culture, then opens the saved file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class ConsumptionHistorySubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Culture that was current before SetCulture switched to the grid's language; null means
        /// there is nothing to put back.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Vessel details taken from the shared item in Refresh; feeds the vessel name, IMO, type,
        /// built date and age cells of the export header.
        /// </summary>
        private VesselPreviewViewModel _vesselDetail;

        /// <summary>
        /// Inventory item passed to Refresh; its ids drive both child view models and its name,
        /// maker reference and drawing position fill the part-details cells of the export.
        /// </summary>
        private VesselInventoryViewModel _sharedObject;
        #region BIND

        /// <summary>
        /// Paged consumption records shown in the grid; replaced with a new instance on every
        /// Refresh, and its contents decide whether export is enabled.
        /// </summary>
        private ReconcileConsumptionScrollCollectionViewModel _reconcileConsumptionHistory;
        public ReconcileConsumptionScrollCollectionViewModel ReconcileConsumptionHistory
        {
            get => _reconcileConsumptionHistory;
            set => Set(() => ReconcileConsumptionHistory, ref _reconcileConsumptionHistory, value);
        }

        /// <summary>
        /// Consumption-rate view built in Refresh from the item's id and stored rate, but only
        /// loaded once it is first shown.
        /// </summary>
        private SpareConsumptionRateViewModel _spareConsumptionRateView;
        public SpareConsumptionRateViewModel SpareConsumptionRateView
        {
            get => _spareConsumptionRateView;
            set => Set(() => SpareConsumptionRateView, ref _spareConsumptionRateView, value);
        }

        /// <summary>
        /// The rate view is loaded lazily: it refreshes only when this flag actually changes to
        /// true (Set returns false for an unchanged value) and its list has not been loaded yet.
        /// </summary>
        private bool _showSpareConsumptionRateView;
        public bool ShowSpareConsumptionRateView
        {
            get => _showSpareConsumptionRateView;
            set
            {
                if (Set(() => ShowSpareConsumptionRateView, ref _showSpareConsumptionRateView, value))
                {
                    if (value && SpareConsumptionRateView != null && SpareConsumptionRateView.ConsumptionList == null)
                        SpareConsumptionRateView.Refresh();
                }
            }
        }

        /// <summary>
        /// Created on first access; Cleanup sets the field to null, so the next access builds a new
        /// command.
        /// </summary>
        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel)); }
        }
        #endregion

        /// <summary>
        /// Keeps the shared item as Parameter; Refresh only loads anything when its parameter is a
        /// VesselInventoryViewModel.
        /// </summary>
        public ConsumptionHistorySubTabViewModel(INavigationContext navigtionContext, VesselInventoryViewModel sharedObject) : base(navigtionContext, "INVENTORY HISTORY", true, true)
        {
            if (sharedObject != null) Parameter = sharedObject;
        }

        /// <summary>
        /// Constructor for the designer: it fills the child view models with their parameterless
        /// versions only in design mode, so the view has something to bind to.
        /// </summary>
        public ConsumptionHistorySubTabViewModel() : base(NavigationContext.DesignContext(), "INVENTORY HISTORY", true)
        {
            if (IsInDesignMode)
            {
                ReconcileConsumptionHistory = new ReconcileConsumptionScrollCollectionViewModel();
                SpareConsumptionRateView = new SpareConsumptionRateViewModel();
            }
        }

        /// <summary>
        /// Any other parameter type clears _sharedObject and leaves the previous child view models
        /// and vessel details in place. A missing consumption rate becomes an average burn rate of
        /// 0. Only the reconcile history is refreshed right away; the rate view waits for
        /// ShowSpareConsumptionRateView.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _sharedObject = parameter as VesselInventoryViewModel;

            if (_sharedObject != null)
            {
                _vesselDetail = _sharedObject.VesselDetail;

                SpareConsumptionRateView = new SpareConsumptionRateViewModel(NavigationContext, _sharedObject.VivId) { AverageBurnRate = _sharedObject.ConsumptionRate ?? 0 };

                // The completion callback is wired before Refresh so the export command can be
                // re-enabled once records arrive.
                ReconcileConsumptionHistory = new ReconcileConsumptionScrollCollectionViewModel(NavigationContext, _sharedObject.VivId,_sharedObject.VesId) { OnRefreshComplete = RaiseCommandChanges, };
                ReconcileConsumptionHistory.Refresh();
            }
        }

        /// <summary>
        /// Reads the backing field, not the property, so it never creates the command just to
        /// notify; with no command yet there is no bound button to update.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_exportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Export needs a grid passed as the command parameter and at least one loaded record; with
        /// an empty history the button stays disabled.
        /// </summary>
        private bool CanExportToExcel(VGridView dataGrid)
        {
            return dataGrid != null && ReconcileConsumptionHistory != null && ReconcileConsumptionHistory.Any();
        }

        /// <summary>
        /// Order matters: the culture is switched before the file name and workbook are built, so
        /// dates and number parsing follow the grid's language, and it is put back before any
        /// message or file opening.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // The short date's slashes and backslashes become hyphens so the name is a valid file
            // name; the time parts are not zero-padded, so 9:05:07 gives "9-5-7". The filter takes
            // the first extension the xlsx provider supports.
            var saveFileDialog = new SaveFileDialog()
            {
                FileName = string.Format("Spare Reconcile Consumption History_{0} {1}-{2}-{3}",
                    DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                    DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };

            // The stream is disposed as soon as the export is written, so the file is closed
            // before Process.Start opens it.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (var stream = saveFileDialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip the success message and
                // the file launch.
                saveFileDialog.FileName = String.Empty;
            }

            RestoreCulture(dataGrid);

            // Process.Start with a file path opens the saved workbook in whatever program is
            // registered for its extension.
            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Data exported succesfully");
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Worksheet rows are zero-based: SetHeaderDetail fills rows 3 to 10, column headers go in
        /// row 12 and data starts at row 13. Only bound columns are exported, ordered by
        /// DisplayIndex so the sheet follows the order the user sees.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning off undo history keeps the workbook from recording every cell edit made
            // while it is built.
            workbook.History.IsEnabled = false;

            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            // SetHeaderDetail runs after this, so its widths for columns 0 and 1 replace the ones
            // set here.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            SetHeaderDetail(worksheet, columns);

            // When the grid hides its headers, row 12 stays empty and data still starts at row 13.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, 12, columns);
            }

            AddDataRows(workbook, worksheet, 13, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Lays out labels and values as fixed cells. Row 4 holds the merged title over columns 0
        /// and 1 and the vessel name over 3 to 5. Rows 6 to 9 hold part labels in column 0 with
        /// values in column 1, and vessel labels in columns 2 and 4 with values in 3 and 5. Row 10
        /// holds the date range. Labels are always written; values appear only when Refresh has
        /// stored the matching objects.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            // Sizes are given in points and converted, e.g. 120 pt becomes 160 px for column 0 and
            // 280 pt becomes about 373.3 px for column 1.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(280), false));

            worksheet.Cells[4, 0, 4, 1].Merge();
            worksheet.Cells[4, 0, 4, 1].SetIsBold(true);
            worksheet.Cells[4, 0, 4, 1].SetUnderline(UnderlineType.Single);
            worksheet.Cells[4, 0, 4, 1].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[4, 0, 4, 1].SetValue("SPARE RECONCILE CONSUMPTION HISTORY");
            worksheet.Cells[4, 0, 4, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[4, 0, 4, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[4, 2].SetIsBold(true);
            worksheet.Cells[4, 2].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[4, 2].SetValue("Vessel");
            worksheet.Cells[4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[6, 0, 6, 1].Merge();
            worksheet.Cells[6, 0].SetIsBold(true);
            worksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 0].SetValue("Part Details");
            worksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("Name");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Maker Reference Number");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[9, 0].SetIsBold(true);
            worksheet.Cells[9, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[9, 0].SetValue("Drawing Position");
            worksheet.Cells[9, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[9, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[6, 2, 6, 5].Merge();
            worksheet.Cells[6, 2].SetIsBold(true);
            worksheet.Cells[6, 2].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 2].SetValue("Vessel Details");
            worksheet.Cells[6, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[6, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[7, 2].SetIsBold(true);
            worksheet.Cells[7, 2].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 2].SetValue("IMO Number");
            worksheet.Cells[7, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[8, 2].SetIsBold(true);
            worksheet.Cells[8, 2].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 2].SetValue("Built");
            worksheet.Cells[8, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            if (_sharedObject != null)
            {
                worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 1].SetValue(_sharedObject.VesselInventoryName);
                worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[8, 1].SetValue(_sharedObject.MakerReferenceNumber);
                worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[9, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[9, 1].SetValue(_sharedObject.DrawingPosition);
                worksheet.Cells[9, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[9, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }

            if (_vesselDetail != null)
            {
                worksheet.Cells[4, 3, 4, 5].Merge();
                worksheet.Cells[4, 3].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[4, 3].SetValue(_vesselDetail.Name);
                worksheet.Cells[4, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[4, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[7, 3].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 3].SetValue(_vesselDetail.Imo);
                worksheet.Cells[7, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[7, 5, 7, 4].Merge();
                worksheet.Cells[7, 5].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 5].SetValue(_vesselDetail.Type);
                worksheet.Cells[7, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 5].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[8, 3].SetFontSize(PointToPixelConverter(10));
                // The "d" format uses the current culture's short date pattern, which at export
                // time may be the grid's culture.
                worksheet.Cells[8, 3].SetValue(string.Format("{0:d}", _vesselDetail.VesselBuiltDate));
                worksheet.Cells[8, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[8, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[8, 5].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[8, 5].SetValue(_vesselDetail.VesselAge);
                worksheet.Cells[8, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[8, 5].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }

            worksheet.Cells[10, 2].SetIsBold(true);
            worksheet.Cells[10, 2].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[10, 2].SetValue("From Date");
            worksheet.Cells[10, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[10, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[10, 4].SetIsBold(true);
            worksheet.Cells[10, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[10, 4].SetValue("To Date");
            worksheet.Cells[10, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[10, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Each bound is written only when set, as "dd MMM yyyy", whose month abbreviation
            // follows the current culture; an unset bound leaves its value cell empty.
            if (_reconcileConsumptionHistory != null)
            {
                if (_reconcileConsumptionHistory.FromDate.HasValue)
                {
                    worksheet.Cells[10, 3].SetFontSize(PointToPixelConverter(10));
                    worksheet.Cells[10, 3].SetValue(_reconcileConsumptionHistory.FromDate.Value.ToString("dd MMM yyyy"));
                    worksheet.Cells[10, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                    worksheet.Cells[10, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
                if (_reconcileConsumptionHistory.ToDate.HasValue)
                {
                    worksheet.Cells[10, 5].SetFontSize(PointToPixelConverter(10));
                    worksheet.Cells[10, 5].SetValue(_reconcileConsumptionHistory.ToDate.Value.ToString("dd MMM yyyy"));
                    worksheet.Cells[10, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                    worksheet.Cells[10, 5].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }

        }

        /// <summary>
        /// The column headers are written into the row given by headerRowIndex, one cell per
        /// exported column starting at column 0. Text comes from a TextBlock header, from the
        /// TextBlock that FindChildByType finds inside a Grid header, or otherwise from the
        /// header's ToString, and is upper-cased. columns must hold at least one entry, because
        /// columns[0] is read.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int headerRowIndex, IList<GridViewBoundColumnBase> columns)
        {
            var startColumnIndex = 0;
            worksheet.Rows[headerRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellBorder borderStyle = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Colors.Black));
            // The style name added here is the one SetStyleName refers to below; each export
            // builds a new workbook, so the name is registered once per workbook.
            var headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            var groupName = Convert.ToString(columns[0].ColumnGroupName) ?? String.Empty;
            CellIndex cellIndex = new CellIndex(11, startColumnIndex);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[headerRowIndex, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text.ToUpper());
                }
                else if (columns[i].Header is Grid)
                {
                    var grid = columns[i].Header as Grid;
                    worksheet.Cells[headerRowIndex, startColumnIndex + i].SetValue(grid.FindChildByType<TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[headerRowIndex, startColumnIndex + i].SetValue((columns[i].Header).ToString().ToUpper());
                }

                worksheet.Cells[headerRowIndex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Each item becomes one row starting at startRowIndex, with one cell per column starting
        /// at startColumnIndex. Values are read through the column's own binding (GetValueForItem),
        /// so the cells match what the grid binds.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellBorder borderStyle = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Colors.Black));
            var dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);
            dataRowStyle.FontSize = PointToPixelConverter(10);
            // BeginUpdate and EndUpdate group the border and wrap changes into one style update.
            dataRowStyle.BeginUpdate();
            dataRowStyle.BottomBorder = borderStyle;
            dataRowStyle.LeftBorder = borderStyle;
            dataRowStyle.RightBorder = borderStyle;
            dataRowStyle.IsWrapped = true;
            dataRowStyle.EndUpdate();

            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[14 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    var rowIndex = startRowIndex + i;
                    var columnIndex = startColumnIndex + j;
                    var outValue = 0.0;
                    // A boxed DateTime matches DateTime? and is written as a date, so a null value
                    // falls through. Anything whose text parses as a double under the current
                    // culture is written as a number: "12.5" becomes 12.5, and with a
                    // comma-decimal grid culture "12,5" does too. Everything else, including null
                    // (empty text), is written as a string.
                    if (cellValue is DateTime?)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue((DateTime)cellValue);
                    }
                    else if (Double.TryParse(Convert.ToString(cellValue), out outValue))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(outValue);
                    }
                    else
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(cellValue) ?? string.Empty);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Telerik spreadsheet sizes are in pixels, so point values are divided by 0.75, e.g. 10 pt
        /// becomes about 13.33 px and 30.75 pt becomes 41 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            // pt * (96/72) = px
            var pixel = point / 0.75;
            return pixel;
        }

        /// <summary>
        /// The culture is switched only when the grid respects its localization language and that
        /// language's culture differs by name, ignoring case. Otherwise _cultureToRestore stays
        /// null and RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var chosenCulture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, chosenCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = chosenCulture;
                }
            }
        }

        /// <summary>
        /// Clearing the field after restoring means a second call does nothing.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Each child view model is cleaned up before the reference is dropped. The saved culture
        /// is discarded without being applied to the thread, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_reconcileConsumptionHistory != null)
            {
                _reconcileConsumptionHistory.Cleanup();
                _reconcileConsumptionHistory = null;
            }
            if (_spareConsumptionRateView != null)
            {
                _spareConsumptionRateView.Cleanup();
                _spareConsumptionRateView = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }
            _exportToExcelCommand = null;
            base.Cleanup();
        }
    }
}
