/*
 * Pages onboard crew search results for one vessel into a scrolling list, and exports the grid
 * that shows them to an xlsx file. The base collection calls GetItems with a paged request.
 * GetItems adds CrewSearchFilter to that request and turns each returned record into a row view
 * model, numbered by a counter that runs across pages. ExportToExcel is reached through
 * ExportToExcelCommand with the grid as its parameter: it switches the thread culture, asks for a
 * file, builds the workbook through CreateWorkbook and its row helpers, writes it, then restores
 * the culture. The command's enabled state is re-evaluated each time the base raises
 * OnRefreshComplete, and Cleanup unhooks that handler.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewListCollectionViewModel : BaseScrollCollection<OnboardCrewSearchResponseViewModel>
    {
        /// <summary>
        /// Row number given to each item as SrNo. It is incremented per item and never reset here,
        /// so numbering continues across pages: if the first page yields 20 rows they get 1 to 20,
        /// and the next page starts at 21.
        /// </summary>
        int _seqNo = 1;
        /// <summary>
        /// Thread culture saved by SetCulture when it switches culture; null means there is nothing
        /// to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Grid captured by ExportToExcel so that SetCulture can read its language settings.
        /// </summary>
        private VGridView _gridControl;
        /// <summary>
        /// Vessel details written into the export header. This may be null, and then every header
        /// value is null.
        /// </summary>
        private VesselPreview _vesselDetails;
        /// <summary>
        /// Filter sent with every page request. GetItems returns an empty result while it is null
        /// or its VesselId is blank.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchFilter;

        public OnboardCrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            set
            {
                Set(() => CrewSearchFilter, ref _crewSearchFilter, value);
            }
        }

        /// <summary>
        /// The filter and the preview are only stored here, and no search runs in the constructor.
        /// The refresh handler added here is removed again in Cleanup.
        /// </summary>
        public CrewListCollectionViewModel(INavigationContext context, OnboardCrewSearchRequest crewFilter, VesselPreview vesselPreview = null)
            : base(context, false)
        {
            _vesselDetails = vesselPreview;
            CrewSearchFilter = crewFilter;
            AutoPage = true;
            OnRefreshComplete += RaiseCommandChanges;
        }

        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            // Created lazily once. Its can-execute check receives the grid that is passed as the
            // command parameter.
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel)); }
        }

        protected override async Task<ScrollResult<List<OnboardCrewSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;
            if (CrewSearchFilter != null && !string.IsNullOrWhiteSpace(CrewSearchFilter.VesselId))
            {
                try
                {
                    // Combines the base paging information with the crew filter into a single
                    // request object.
                    var newRequest = new CorePagedRequest<OnboardCrewSearchRequest>(request, this.CrewSearchFilter);
                    response = await VMService.DataService.VesselServiceCoreAPI
                        .SearchVesselCrewPaged(newRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled request ends with an empty result instead of passing the
                    // cancellation on.
                    return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
                }

                if (response != null && response.Result != null)
                {
                    var baseScrollItemList = response.Result
                        .Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext, false) { SrNo = _seqNo++ }).ToList();
                    // Paging figures are copied from the server response, not from the request, so
                    // the scroll result reflects what the server returned.
                    var count = response.TotalPages;
                    var totalRecord = response.TotalRecords;
                    var numItemsPerPage = response.PageSize;
                    var pageNumber = response.PageNumber;
                    var scrollResult = new ScrollResult<List<OnboardCrewSearchResponseViewModel>>(baseScrollItemList, count, totalRecord, numItemsPerPage, pageNumber);

                    return scrollResult;
                }
            }
            // Reached when the filter has no vessel, or when the response or its Result is null.
            return ScrollResult<List<OnboardCrewSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Runs after each refresh so that controls bound to the export command re-query
        /// CanExportToExcel now that Items may have changed. It does nothing until the command has
        /// been created.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_exportToExcelCommand != null)
            {
                this._exportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Determine wether the excel exports can be executed
        /// </summary>
        private bool CanExportToExcel(VGridView gridControl)
        {
            // A null grid keeps export disabled even when items are loaded.
            return (this.Items != null && this.Items.Any() && gridControl != null);
        }

        /// <summary>
        /// Export CrewList to excel
        /// </summary>
        private void ExportToExcel(VGridView gridControl)
        {
            // Stored first because SetCulture reads the grid's language from this field.
            _gridControl = gridControl;
            // Runs before the workbook is built because AddDataRows writes values with ToString,
            // which formats by the thread's current culture.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog dialog;

            SaveFileDialog dialog1 = new SaveFileDialog();
            // The name is "CrewList_" plus the short date with slashes and backslashes turned into
            // dashes, then hour, minute and second without padding. For example, 14:05:09 gives
            // "14-5-9". Slashes cannot appear in Windows file names, which is why they are
            // replaced.
            dialog1.FileName = String.Format("CrewList_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")
                , DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The extension in the filter is the format provider's first supported extension.
            dialog1.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());
            dialog = dialog1;

            try
            {
                // Any dialog result other than Cancel goes on to write the file.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    // The using block closes the file stream once the export has finished writing.
                    using (var stream = dialog.OpenFile())
                    {
                        Workbook workbook = CreateWorkbook(_gridControl);
                        formatProvider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name is how the check after the finally block knows nothing was
                    // saved, so there is no success alert and no file launch.
                    dialog.FileName = string.Empty;
                }
            }
            finally
            {
                // Restoring in finally puts the original culture back even if building or writing
                // the workbook throws.
                this.RestoreCulture();
            }

            // Runs only after a save, because cancel clears the name. The saved path is then
            // passed to Process.Start.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Set the culture of the gridview
        /// </summary>
        private void SetCulture()
        {
            // Switches culture only when the grid is set to respect its localization language;
            // otherwise the current culture stays.
            if (_gridControl.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _gridControl.Language.GetSpecificCulture();
                
                // The old culture is saved only when the names differ, ignoring case. An unchanged
                // culture leaves _cultureToRestore null, so RestoreCulture then does nothing.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Restore culture 
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                // Cleared so that a later call restores nothing stale.
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Create a work Book using GridView
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            // Keeps the bulk writes below out of the workbook's undo history.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in on-screen order by DisplayIndex. Hidden columns
            // are dropped next, so columns.Count is the exported width that the helpers below use.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>()
               .OrderBy(c => c.DisplayIndex).ToList();

            columns.RemoveAll(x => x.IsVisible == false);

            worksheet =  SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            
            // Layout trace: the three vessel entries fill rows 4 to 6 and leave startRowIndex at
            // 7. The increment below moves it to 8, leaving a blank row. The header then goes at
            // row 8 and data starts at 9, or data starts at 8 when headers are hidden.
            int startRowIndex = 4;
            int startColumnIndex = 0;
            ushort lableCellCount = 1;
            // With start column 0, this gives remainingColumnNumber 3 in AddExtraHeaderDetail.
            int endColumnNumber = 4;
            AddExtraHeaderDetail(worksheet, ref startRowIndex, startColumnIndex, lableCellCount, endColumnNumber, GetVesselHeaderDetail());
            startRowIndex++;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, ref startRowIndex, startColumnIndex, columns);
            }
            // The data rows come from grid.Items, not from this collection's Items.
            this.AddDataRows(workbook, worksheet, ref startRowIndex, startColumnIndex, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// All three keys are always added, so the header always gets three rows. Without a vessel
        /// preview, the labels are still written with null values.
        /// </summary>
        private Dictionary<string, string> GetVesselHeaderDetail()
        {
            var vesselHeaderDetail = new Dictionary<string, string>();
            vesselHeaderDetail["Vessel Name"] = _vesselDetails != null ? _vesselDetails.Name : null;
            vesselHeaderDetail["Vessel Type"] = _vesselDetails != null ? _vesselDetails.Type : null;
            vesselHeaderDetail["IMO"] = _vesselDetails != null ? _vesselDetails.Imo : null;
            return vesselHeaderDetail;
        }

        /// <summary>
        /// Writes one row per header entry: a bold merged label selection and a plain merged value
        /// selection. startRowIndex advances by one per entry, so the caller continues below the
        /// last entry.
        /// </summary>
        private void AddExtraHeaderDetail(Worksheet worksheet, ref int startRowIndex, int startColumnIndex, ushort lableCellCount, int endColumnNumber, Dictionary<string, string> headerDetails)
        {
            // With 0, lableCellCount - 1 would wrap around as a ushort; forcing at least 1
            // prevents that.
            if (lableCellCount < 1)
            {
                lableCellCount = 1;
            }
            if (headerDetails != null && headerDetails.Any())
            {
                var cellIndex = new CellIndex(startRowIndex, startColumnIndex);
                CellIndex startCellSelection = null;
                CellIndex endCellSelection = null;
                string cellvalue = null;
                // With the values CreateWorkbook passes (start 0, end 4), this is 3.
                int remainingColumnNumber = endColumnNumber - startColumnIndex - 1;
                bool isBoldFont = false;
                // The lambda reads the captured locals when it is called, so each call must be
                // preceded by setting cellvalue, isBoldFont and both selection ends.
                Action SetCellValueAndFormat = () =>
                {
                    SetCellsProperty(worksheet.Cells[startCellSelection, endCellSelection], cellvalue, isBoldFont);
                };

                ushort counter = 0;
                foreach (var item in headerDetails)
                {
                    cellvalue = item.Key;
                    isBoldFont = true;
                    // The label spans MoveLeft offsets 0 through lableCellCount - 1 on the entry's
                    // row; with 1, that is a single cell.
                    startCellSelection = cellIndex.MoveDown(counter);
                    endCellSelection = cellIndex.MoveDown(counter).MoveLeft((ushort)(lableCellCount - 1));
                    SetCellValueAndFormat();

                    cellvalue = item.Value;
                    isBoldFont = false;
                    // The value spans offsets lableCellCount through remainingColumnNumber, for
                    // example 1 through 3.
                    startCellSelection = cellIndex.MoveDown(counter).MoveLeft(lableCellCount);
                    endCellSelection = cellIndex.MoveDown(counter).MoveLeft((ushort)remainingColumnNumber);
                    SetCellValueAndFormat();
                    counter++;
                    // counter positions cells relative to the fixed cellIndex, while startRowIndex
                    // reports progress to the caller; both grow by one per entry.
                    startRowIndex = startRowIndex + 1;
                }
            }
        }

        /// <summary>
        /// Merges the selection, then sets boldness, font size, value and alignment (vertically
        /// centred, horizontally left). A null selection is ignored. The font size is given in
        /// points and converted, so the default 10 becomes about 13.33.
        /// </summary>
        private void SetCellsProperty(CellSelection cell, string value, bool isBold, double fontSize = 10)
        {
            if (cell != null)
            {
                cell.Merge();
                cell.SetIsBold(isBold);
                cell.SetFontSize(PointToPixelConverter(fontSize));
                cell.SetValue(value);
                cell.SetVerticalAlignment(RadVerticalAlignment.Center);
                cell.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Adding Header row in Work sheet
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // The 30.75 points convert to 41, the height passed for the header row.
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            var style = GetGridHeaderRowStyle(workbook);
            // Header text is chosen in this order: the Text of a TextBlock header, then the first
            // TextBlock found inside any other FrameworkElement header, then the header's
            // ToString.
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[i].Header is System.Windows.FrameworkElement)
                {
                    if ((columns[i].Header as System.Windows.FrameworkElement).FindChildByType<System.Windows.Controls.TextBlock>() != null)
                    {
                        worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(
                            (columns[i].Header as System.Windows.FrameworkElement).FindChildByType<System.Windows.Controls.TextBlock>().Text);
                    }
                    else
                    {
                        worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(columns[i].Header.ToString());
                    }
                }
                else
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(columns[i].Header.ToString());
                }

                // The name must match the style registered by GetGridHeaderRowStyle in this
                // workbook.
                worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }

            // Moves past the header row so that AddDataRows starts below it.
            startRowIndex++;
        }
        /// <summary>
        /// Adds the named style only if it is absent, so a repeated call does not register the name
        /// twice. SpreadsheetHelper applies the formatting.
        /// </summary>
        private CellStyle GetGridHeaderRowStyle(Workbook workbook)
        {
            CellStyle gridHeaderRowStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Normal);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            return SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
        }

        /// <summary>
        /// Adding data rows in Work Sheet
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Registers the data style that each cell below refers to by name.
            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Normal);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            for (int i = 0; i < items.Count; i++)
            {
                // Each data row is 20 points high, about 26.67 after conversion.
                worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    var rowIndex = startRowIndex + i;
                    var colIndex = startColumnIndex + j;
                    // Null values and nested view models leave the cell blank but still styled.
                    // Any other value is written as ToString text in the culture set by
                    // SetCulture.
                    if (cellValue != null && !(cellValue is BaseViewModel))
                    {
                        worksheet.Cells[rowIndex, colIndex].SetValue(cellValue.ToString());
                    }
                    worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        #region HelperMethods

        /// <summary>
        /// Divides by 0.75, the point-to-pixel ratio at 96 DPI. For example, 20 gives about 26.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return (double)point / 0.75;
        }
        #endregion

        public override void Cleanup()
        {
            // Unhooks the refresh handler added in the constructor.
            OnRefreshComplete -= RaiseCommandChanges;

            if (_exportToExcelCommand != null)
            {
                this._exportToExcelCommand = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            if (_gridControl != null)
            {
                _gridControl = null;
            }
            if (this._vesselDetails != null)
            {
                this._vesselDetails = null;
            }

            if (this.CrewSearchFilter != null)
            {
                this.CrewSearchFilter = null;
            }

            // The base cleanup runs last, after the local references are dropped.
            base.Cleanup();
        }
    }
}
