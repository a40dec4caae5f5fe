/*
 * Drives a screen that lists landed item history for one vessel and exports it to an Excel
 * workbook. A refresh reads the vessel and parent ids from the navigation parameter, loads the
 * vessel header detail while the busy indicator is shown, then creates the item history collection
 * once and refreshes it. The export command is enabled once that collection holds items. Exporting
 * switches the thread culture to the grid's language, asks for a file name and builds a workbook.
 * The workbook has an image header, a fixed title and vessel block in sheet rows 4 to 8, column
 * headers on row 10 and data rows below. It is then written as xlsx, the culture is restored, and
 * the saved file is announced and opened. The title block reads the same collection and vessel
 * detail fields that the refresh filled in.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.IO;
using System.Diagnostics;
using Telerik.Windows.Controls;
using System.Globalization;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Windows.Controls;
using System.Collections;
using System.Windows;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ItemHistory
{
    /// <summary>
    /// The view logic for the Items History screen
    /// </summary>
    public class ItemsHistoryViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set by ExtractParameters on each refresh; it is passed to the vessel header detail and
        /// to the item history collection's constructor.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the thread culture that SetCulture replaced; it is non-null only between
        /// SetCulture and RestoreCulture, and only when the culture was actually changed.
        /// </summary>
        private CultureInfo _cultureToRestore = null;
        /// <summary>
        /// One shared thin, opaque black border, used for the bottom edge of sheet rows 5 and 8 in
        /// the export header.
        /// </summary>
        private static readonly CellBorder _borderBlack = new CellBorder(CellBorderStyle.Thin, new ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ItemsHistoryCollectionViewModel _itemHistory;
        /// <summary>
        /// Created lazily by ExportToExcelCommand and cleared in Cleanup, so the next access after
        /// cleanup builds a new command.
        /// </summary>
        private RelayCommand<RadGridView> _exportToExcelCommand;
        private string _parentId;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the vessel header details
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the Item History
        /// </summary>
        public ItemsHistoryCollectionViewModel ItemHistory
        {
            get { return _itemHistory; }
            set { Set(() => ItemHistory, ref _itemHistory, value); }
        }
        #endregion

        #region CommandProperties

        /// <summary>
        /// Gets the export to Excel command for the Item History
        /// </summary>
        public RelayCommand<RadGridView> ExportToExcelCommand
        {
            get
            {
                // The command runs ExportItemsHistory only when CanExportItemsHistory allows it,
                // and it takes the grid as its parameter so the export can read the grid's
                // columns, grouping and language.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<RadGridView>(ExportItemsHistory, CanExportItemsHistory));
            }
        }
        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsHistoryViewModel"/> class.
        /// </summary>
        public ItemsHistoryViewModel()
            : base("Items History", "Items History")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refresh the details of the Item History
        /// </summary>
        /// <param name="parameter">The parameter Object.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the header detail and the collection both use the vessel id
            // it stores.
            ExtractParameters(parameter);

            #region Execute Command Async 1
            // Awaited, so the vessel header detail finishes loading before the item history list
            // is created and refreshed.
            await GetVesselHeaderDetail();

            InitialiseItemHistoryList();
            #endregion

            #region Synchronous Call
            // Not awaited. The collection signals the end of its refresh through
            // OnRefreshComplete, which calls RaiseCommandChanges so the export button can become
            // enabled once items exist.
            RefreshItemHistoryList();
            #endregion
        }

        /// <summary>
        /// Raises the CanExecuteChanged event on commands that are tied to CommandManager.RequerySuggested
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed. Raising CanExecuteChanged makes
            // the UI call CanExportItemsHistory again, for example after the item list finishes
            // loading.
            if (ExportToExcelCommand != null) ExportToExcelCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Extract parameters from paramter object
        /// </summary>
        /// <param name="parameter">The Parameter object</param>
        private void ExtractParameters(object parameter)
        {
            // A null parameter, or one of any other type, leaves the previously stored vessel and
            // parent ids unchanged.
            if (parameter is LandingFormNavigationParameter)
            {
                LandingFormNavigationParameter navParameter = parameter as LandingFormNavigationParameter;
                if (navParameter != null)
                {
                    _vesselId = navParameter.VesselId;
                    _parentId = navParameter.ParentId;
                }
            }
        }

        /// <summary>
        /// Retrieves the Vessel Header Detail object
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header detail object is created once and reused; only its vessel id is updated
            // on later refreshes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            // The busy indicator is raised only for the duration of the awaited detail load.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Initialises the Item History list
        /// </summary>
        private void InitialiseItemHistoryList()
        {
            // Created only on the first refresh, which also keeps the OnRefreshComplete handler
            // from being subscribed more than once. The vessel id reaches the collection only
            // through this constructor.
            if (ItemHistory == null)
            {
                ItemHistory = new ItemsHistoryCollectionViewModel(NavigationContext, _vesselId);
                ItemHistory.OnRefreshComplete += RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Refreshes Item History collection
        /// </summary>
        private void RefreshItemHistoryList()
        {
            // Skips the refresh if the collection has not been created yet.
            if (_itemHistory != null)
            {
                ItemHistory.Refresh();
            }
        }

        /// <summary>
        /// Determines whether the Items History can be exported.
        /// </summary>
        /// <param name="dataGrid">Active Grid View.</param>
        /// <returns>True if Items History can be exported</returns>
        private bool CanExportItemsHistory(RadGridView dataGrid)
        {
            // Export is possible only with a grid and a collection that holds at least one item.
            return dataGrid != null && ItemHistory != null && ItemHistory.Any();
        }

        /// <summary>
        /// Export the Items History to Excel
        /// </summary>
        /// <param name="dataGrid">Data Grid</param>
        private void ExportItemsHistory(RadGridView dataGrid)
        {
            if (dataGrid != null)
            {
                // Switched before the file name is built, so the short date in the default name
                // follows the grid's culture. Any '/' or '\' is replaced with '-' to keep the name
                // valid; the time parts are not padded, so 9:05:07 becomes "9-5-7".
                SetCulture(dataGrid);
                IWorkbookFormatProvider workbookFormatProvider = new XlsxFormatProvider();

                // Because null formats as an empty string, the filter text becomes " Excel
                // Files|*" followed by the provider's first supported extension.
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    FileName = string.Format("Landed Item History_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", null, workbookFormatProvider.SupportedExtensions.First())
                };

                // Any result other than Cancel goes ahead with the export.
                if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
                {
                    // The using block disposes the stream after the export. This closes the file
                    // before Process.Start opens it further down.
                    using (Stream stream = saveFileDialog.OpenFile())
                    {
                        Workbook workbook = CreateWorkbook(dataGrid);
                        workbookFormatProvider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel makes the check below skip both the success
                    // alert and the file launch.
                    saveFileDialog.FileName = string.Empty;
                }

                // Runs after both outcomes of the dialog, so the thread culture changed by
                // SetCulture is put back before any message is shown.
                RestoreCulture();

                if (saveFileDialog != null && !String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                    // Starting a process with a document path opens that file in the application
                    // associated with its extension.
                    Process.Start(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Sets culture as per defined
        /// </summary>
        /// <param name="dataGrid"></param>
        private void SetCulture(RadGridView dataGrid)
        {
            // The culture is changed only when the grid is set to respect its localization
            // language.
            if (dataGrid != null && dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureToSet = null;
                // Converts the grid's XAML language tag into a specific CultureInfo.
                cultureToSet = dataGrid.Language.GetSpecificCulture();

                // The current culture is saved and replaced only when the names differ
                // (case-insensitive). When they match, _cultureToRestore stays null and
                // RestoreCulture does nothing.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureToSet.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureToSet;
                }
            }
        }

        /// <summary>
        /// Restores culture post export
        /// </summary>
        private void RestoreCulture()
        {
            // Restores the saved culture and clears the field so a second call has no effect.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Creates worsheet of radgrid.
        /// </summary>
        /// <param name="grid">RadGridView.</param>
        /// <returns>Worksheet.</returns>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            // Each export builds a new workbook, so the custom style names added later are unique
            // within it.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            // Turns off undo history so the many cell edits below are not recorded.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in their on-screen display order rather than their
            // declaration order.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            // These helpers receive the column list and the group descriptor count. Their returned
            // worksheet replaces the local reference.
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            // Becomes 1 when a column header row is written and stays 0 otherwise. AddDataRows
            // uses it to shift the data down below the header row.
            int rowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex = rowIndex + 1;
            }

            // Fills the fixed title, filter and vessel block in rows 4 to 8.
            SetHeaderDetail(worksheet, rowIndex, 0, grid.Items, columns);

            // Data comes from the grid's bound source list. If ItemsSource is not an IList, the
            // cast yields null and no data rows are written.
            this.AddDataRows(workbook, worksheet, rowIndex, grid.GroupDescriptors.Count, grid.ItemsSource as IList, columns);

            return workbook;
        }

        /// <summary>
        /// Adds header row to the worksheet.
        /// </summary>
        /// <param name="workbook">Workbook.</param>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="numberOfGroupDescriptors">Number of group descriptors.</param>
        /// <param name="columns">Radgrid view columns.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells are shifted right by one column per group descriptor. With two
            // groupings, the first header lands in column 2.
            int columnStartIndex = numberOfGroupDescriptors;
            // The column header row is always sheet row 10. Its height of 30.75 points converts to
            // 41 pixels.
            worksheet.Rows[10].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));

            // Registers the named style that each header cell uses below.
            CellStyle headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // Header text comes from a TextBlock header directly, from the first TextBlock
                // inside a Grid header, or from ToString on any other header object. A Grid with
                // no TextBlock child leaves the cell empty but still styled.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[10, columnStartIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is Grid)
                {
                    if ((columns[i].Header as Grid) != null && (columns[i].Header as Grid).Children != null)
                    {
                        var txtBlock = (columns[i].Header as Grid).Children.OfType<TextBlock>().FirstOrDefault();
                        if (txtBlock != null) worksheet.Cells[10, columnStartIndex + i].SetValue(txtBlock.Text);
                    }
                }
                else
                {
                    worksheet.Cells[10, columnStartIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[10, columnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Sets Header detail.
        /// </summary>
        /// <param name="worksheet">Workbook.</param>
        /// <param name="startRowIndex">Start row index.</param>
        /// <param name="startColumnIndex">Start column index.</param>
        /// <param name="items">Items.</param>
        /// <param name="columns">Columns</param>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Row 4 holds the title and vessel name; 20.75 points is about 27.67 pixels.
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            // These fixed widths run after SetWidthOfColumns, so they override its widths for
            // columns 0, 5 and 7. At 80 points, column 0 is about 106.67 pixels wide; at 100
            // points, columns 5 and 7 are about 133.33 pixels.
            worksheet.Columns[0].SetWidth(new ColumnWidth(this.PointToPixelConverter(80.0), false));
            worksheet.Columns[0].SetWidth(new ColumnWidth(this.PointToPixelConverter(80.0), false));
            worksheet.Columns[5].SetWidth(new ColumnWidth(this.PointToPixelConverter(100.0), false));
            worksheet.Columns[7].SetWidth(new ColumnWidth(this.PointToPixelConverter(100.0), false));

            // The number of exported columns, used as an exclusive end so border and merge ranges
            // stop at column count − 1.
            int columnEndIndex = columns.Count;

            #region "Title"
            // The title is merged across columns 0 to 3 of row 4, at 11 points (about 14.67
            // pixels).
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetFontSize(this.PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetValue("LANDED ITEM HISTORY");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Vessel"
            // Labels sit in column 4 (Vessel on row 4, From on row 5) and column 6 (To on row 5).
            // Their values go in the column to the right of each label.
            worksheet.Cells[new CellIndex(4, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 4)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(4, 4)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "From"
            worksheet.Cells[new CellIndex(5, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 4)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 4)].SetValue("From");
            worksheet.Cells[new CellIndex(5, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "To"
            worksheet.Cells[new CellIndex(5, 6)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 6)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 6)].SetValue("To");
            worksheet.Cells[new CellIndex(5, 6)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 6)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Visible"
            // Only the fourth border argument, the bottom edge, is set. This draws a line under
            // row 5 across every exported column.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, columnEndIndex - 1)].SetBorders(new CellBorders(null, null, null, _borderBlack, null, null, null, null));
            #endregion

            #region "Vessel Details"
            // The section heading is merged over a fixed range of columns 0 to 9, whatever the
            // column count.
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "IMO Number"
            // Vessel labels take columns 0 and 4 of rows 7 and 8. The matching values are written
            // to columns 1 and 5 further down.
            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Vessel Type"
            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Built"
            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Age"
            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion

            #region "Format Bottom"
            // A bottom line under row 8 closes the vessel block across every exported column.
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, columnEndIndex - 1)].SetBorders(new CellBorders(null, null, null, _borderBlack, null, null, null, null));
            #endregion

            #region "Filter Details"
            // The filter dates are printed only when they are set. "{0:d}" formats them as short
            // dates in the culture chosen by SetCulture.
            if (_itemHistory != null)
            {
                #region "From date"
                if (_itemHistory.FromDate.HasValue)
                {
                    worksheet.Cells[new CellIndex(5, 5)].SetFontSize(this.PointToPixelConverter(9));
                    worksheet.Cells[new CellIndex(5, 5)].SetValue(string.Format("{0:d}", _itemHistory.FromDate));
                    worksheet.Cells[new CellIndex(5, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                    worksheet.Cells[new CellIndex(5, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                #endregion

                #region "To date"
                if (_itemHistory.ToDate.HasValue)
                {
                    worksheet.Cells[new CellIndex(5, 7)].SetFontSize(this.PointToPixelConverter(9));
                    worksheet.Cells[new CellIndex(5, 7)].SetValue(string.Format("{0:d}", _itemHistory.ToDate));
                    worksheet.Cells[new CellIndex(5, 7)].SetVerticalAlignment(RadVerticalAlignment.Center);
                    worksheet.Cells[new CellIndex(5, 7)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                #endregion
            }
            #endregion

            #region "Vessel Details"
            // The vessel values are written only once the header detail has been loaded. Otherwise
            // the labels stay without values.
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                #region "Vessel Name"
                // The vessel name's merge runs from column 5 to the last exported column.
                worksheet.Cells[new CellIndex(4, 5), new CellIndex(4, columnEndIndex - 1)].Merge();
                worksheet.Cells[new CellIndex(4, 5)].SetFontSize(this.PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(4, 5)].SetValue(_vesselHeaderDetail.VesselDetail.Name);
                worksheet.Cells[new CellIndex(4, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                #endregion

                #region "IMO Number"
                // Columns 1 and 2 are merged so longer values fit beside the label.
                worksheet.Cells[new CellIndex(7, 1), new CellIndex(7, 2)].Merge();
                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                #endregion

                #region "Type"
                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[7, 5].SetIsBold(false);
                worksheet.Cells[7, 5].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[7, 5].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[7, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                #endregion

                #region "Built"
                worksheet.Cells[new CellIndex(8, 1), new CellIndex(8, 2)].Merge();
                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? string.Format("{0:d}", _vesselHeaderDetail.VesselDetail.VesselBuiltDate) : "");
                worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                #endregion

                #region "Age"
                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(this.PointToPixelConverter(10));
                // The age is written as text with a suffix, so 12 becomes "12 years".
                worksheet.Cells[8, 5].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.VesselAge.ToString() + " years" : "");
                worksheet.Cells[8, 5].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Adds data rows to the worksheet.
        /// </summary>
        /// <param name="workbook">Workbook.</param>
        /// <param name="worksheet">Worksheet.</param>
        /// <param name="startRowIndex">Start row index.</param>
        /// <param name="startColumnIndex">Start column index.</param>
        /// <param name="items">Items.</param>
        /// <param name="columns">Columns.</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Registers the named style applied to every data cell below.
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            // A null item list writes no data rows; the header block is still kept.
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Each row's height is set to 20 points, about 26.67 pixels.
                    worksheet.Rows[11 + i].SetHeight(new RowHeight(this.PointToPixelConverter(20), true));

                    for (int j = 0; j < columns.Count; j++)
                    {
                        // Reads the cell value through the column's own binding, so exported
                        // values match the grid's bound fields.
                        object value = columns[j].GetValueForItem(items[i]);

                        // Data rows are placed from sheet row 10 plus startRowIndex, so they begin
                        // at row 11 when the column header row (row 10) is written and at row 10
                        // when it is not. Columns start at startColumnIndex.
                        int rowIndex = startRowIndex + i + 10;
                        int columnIndex = startColumnIndex + j;

                        if (value != null)
                        {
                            // A boxed DateTime matches this test and is written as a short date.
                            // Every other non-null value is written as its ToString text.
                            if (value is DateTime?)
                                worksheet.Cells[rowIndex, columnIndex].SetValue(string.Format("{0:d}", value));
                            else
                                worksheet.Cells[rowIndex, columnIndex].SetValue(value.ToString());
                        }                            
                        // The style is applied even to cells whose value is null, so empty cells
                        // keep the grid look.
                        worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                        
                    }
                }
            }
        }

        /// <summary>
        /// Converts points to pixels.
        /// </summary>
        /// <param name="point">Point value.</param>
        /// <returns>Pixel value.</returns>
        private double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 96 DPI, where one point is 4/3 pixels. For example,
            // 30.75 points becomes 41 pixels and 9 points becomes 12.
            return point / 0.75;
        }
        #endregion

        #region Unity Instance Methods

        /// <summary>
        /// Unity method to clean up the instance
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up and released. The next refresh then recreates them,
            // and the next access to the command recreates it too.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_itemHistory != null)
            {
                _itemHistory.Cleanup();
                _itemHistory = null;
            }

            _exportToExcelCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
