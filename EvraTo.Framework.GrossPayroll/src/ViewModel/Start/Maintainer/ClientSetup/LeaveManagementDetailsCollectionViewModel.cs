/*
 * Loads a client's crew leave summary page by page from the gross payroll core API, and exports
 * the grid bound to it into an .xlsx spreadsheet that the user saves. SetRequestProperties must
 * run before a refresh so that GetItems sends the client identifier and direct-employment flag
 * with every paged request. The client name it stores is reused in the export file name.
 * ExportToExcel switches the thread culture to the grid's language when needed, and builds a
 * workbook from the grid's visible bound columns and current items through CreateWorkbook,
 * AddHeaderRow and AddDataRows. It then restores the culture, reports success and opens the saved
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Globalization;
using EvraTo.Framework.Common.Model.Common;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView.Export;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Represent View Model object for LeaveManagementDetailsTabScreen
    /// </summary>
    public class LeaveManagementDetailsCollectionViewModel : BaseScrollCollection<CrewLeaveSummaryResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// One request object is reused for every page load. SetRequestProperties fills its client
        /// fields, and once Cleanup sets it to null, GetItems returns only empty results.
        /// </summary>
        public CrewLeaveSummaryRequest _crewLeaveSummaryRequest;
        /// <summary>
        /// Client name kept from SetRequestProperties and placed in the export file name.
        /// </summary>
        private string _clientName;
        /// <summary>
        /// Holds the thread culture replaced by SetCulture. It is non-null only between a switch
        /// and the matching RestoreCulture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region Private properties

        /// <summary>
        /// Provider through which the view hands over the grid instance that SetCulture and
        /// ExportToExcel read.
        /// </summary>
        private IControlInstanceProvider _gridView;

        private RelayCommand _exportToExcelCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LeaveManagementDetailsCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public LeaveManagementDetailsCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
            _crewLeaveSummaryRequest = new CrewLeaveSummaryRequest();
            // The callback given to the provider raises the GridView change notification whenever
            // the provider invokes it.
            GridView = ControlInstanceProvider.GetNewProvider(() => RaisePropertyChanged(() => GridView));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets or sets the gridView
        /// </summary>
        public IControlInstanceProvider GridView
        {
            get
            {
                return _gridView;
            }
            set
            {
                Set(() => GridView, ref _gridView, value);
            }
        }

        /// <summary>
        /// Provides command for export to excel
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the items.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewLeaveSummaryResponseViewModel>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            // The base paging calls this for each page.
            if (_crewLeaveSummaryRequest != null)
            {
                var response = new DataServices.Shared.PagedResponse<List<CrewLeaveSummaryResponse>>();
                // AddIsBusy and RemoveIsBusy bracket the call so IsBusy is true while a page
                // loads. The tab's refresh command stays disabled during that time.
                AddIsBusy();

                // A cancelled call is swallowed and leaves the response created above in place, so
                // the checks below decide the result. Other exceptions still pass RemoveIsBusy and
                // then propagate.
                try
                {
                    // Wraps the base paging request and the client filter into one core request,
                    // and passes the token through so the call can be cancelled.
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewLeaveSummaryPaged(new CorePagedRequest<CrewLeaveSummaryRequest>(request, _crewLeaveSummaryRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Result != null && response.Result.Any())
                {
                    // Each record is wrapped in a row view model. The paging totals from the
                    // response are handed on to the base.
                    var searchResult = response.Result.Select(x => new CrewLeaveSummaryResponseViewModel(x, NavigationContext, false)).ToList();
                    return new ScrollResult<List<CrewLeaveSummaryResponseViewModel>>(searchResult, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            // Reached when the request was cleared, the call was cancelled, or the service
            // returned no rows.
            return ScrollResult<List<CrewLeaveSummaryResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Sets the request properties.
        /// </summary>
        /// <param name="cliId">The client Identifier.</param>
        /// <param name="isDirectEmploymentClient">The is direct employment client.</param>
        public void SetRequestProperties(string cliId, bool isDirectEmploymentClient, string clientName)
        {
            // After Cleanup the request is null, so only the client name is stored.
            if (_crewLeaveSummaryRequest != null)
            {
                _crewLeaveSummaryRequest.CliId = cliId;
                _crewLeaveSummaryRequest.IsDirectEmploymentClient = isDirectEmploymentClient;
            }
            this._clientName = clientName;   
        }

        #region Export To Excel
        /// <summary>
        /// Export to excel
        /// </summary>
        private void ExportToExcel()
        {
            // Does nothing when the view has not supplied a grid.
            var grid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;
            if (grid != null)
            {
                // Must precede building the workbook, so the number-string round trips in
                // AddDataRows use the grid's language.
                SetCulture();

                IWorkbookFormatProvider workbookProvider = new XlsxFormatProvider();
                // For client name X this yields LeaveLiabilityReport_X_ followed by a twelve-digit
                // stamp of two-digit year, month, day, hour, minute and second.
                string fileName = "LeaveLiabilityReport_" + _clientName +"_" + DateTime.Now.ToString("yyMMddHHmmss");

                // The filter's pattern is built from the first extension the xlsx provider
                // supports.
                SaveFileDialog saveFileDlg = new SaveFileDialog
                {
                    FileName = string.Format(fileName, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", null, workbookProvider.SupportedExtensions.First())
                };

                try
                {
                    // Only a non-cancel result writes the file, and cancel clears the file name,
                    // which suppresses the success message below. The workbook is built inside the
                    // using block, so the dialog's stream is closed even if building or exporting
                    // fails.
                    if (saveFileDlg.ShowDialog() != DialogResult.Cancel)
                    {
                        using (var stream = saveFileDlg.OpenFile())
                        {
                            Workbook workbook = CreateWorkbook(grid);
                            workbookProvider.Export(workbook, stream);
                        }
                    }
                    else
                        saveFileDlg.FileName = string.Empty;
                }
                finally
                {
                    // Reached on the save and cancel paths and also when the export throws, so
                    // the thread culture is always put back.
                    RestoreCulture();
                }

                // Runs only after a successful write. If the export threw, the exception leaves
                // the method after the culture is restored and nothing is shown.
                if (saveFileDlg != null && !string.IsNullOrEmpty(saveFileDlg.FileName))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Data exported succesfully");
                    // Opens the saved file by passing its path to Process.Start.
                    System.Diagnostics.Process.Start(saveFileDlg.FileName);
                }
            }
        }

        /// <summary>
        /// Sets the culture.
        /// </summary>
        private void SetCulture()
        {
            var grid = GridView != null ? GridView.CastInstanceAs<VGridView>() : null;
            // The culture is changed only when the grid is set to respect its localization
            // language.
            if (grid != null && grid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo culture = null;
                culture = grid.Language.GetSpecificCulture(); 
                
                // Names are compared ignoring case. When they already match, nothing is saved and
                // RestoreCulture has nothing to undo.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
                
            }
        }

        /// <summary>
        /// Creates the workbook.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>the created WorkBook</returns>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            // Turns off the workbook's undo history while the sheet is filled.
            workbook.History.IsEnabled = false;
            // Only bound, visible columns are exported. They are ordered by display index, so the
            // sheet matches the column order the user sees.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible).OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet,columns);

            // Row cursor shared by ref. The header row moves it to 1, so data starts at row 1 with
            // headers and at row 0 without.
            int startRowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, ref startRowIndex, 0, columns);
            }

            // Takes the rows the grid holds at export time.
            AddDataRows(workbook, worksheet, ref startRowIndex, 0, grid.Items,  columns);

            return workbook;
        }

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="headerColumnStartIndex">Start index of the header column.</param>
        /// <param name="columns">The columns.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // Header row height is 30.75 points, converted to pixels.
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

            CellStyle gridHeaderRowStyle;
            // Reuses the style if the workbook already has it and otherwise creates it. Either
            // way, the helper then applies the header formatting.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // Header text comes from a TextBlock header directly, or from a TextBlock found
                // inside any other element header. Otherwise it comes from the header's ToString.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(((TextBlock)columns[i].Header).Text);
                }
                else if (columns[i].Header is FrameworkElement && ((FrameworkElement)columns[i].Header).FindChildByType<TextBlock>() != null)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(((FrameworkElement)columns[i].Header).FindChildByType<TextBlock>().Text);
                }
                else
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[startRowIndex, headerColumnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }

            // Moves the cursor past the header row for AddDataRows.
            startRowIndex++;
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="startColumnIndex">Start index of the column.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // CreateWorkbook builds a new workbook per export and calls this once, so the style is
            // added once per workbook.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int i = 0; i < items.Count; i++)
            {
                // Each data row is 20 points high. The row index is offset by the cursor, which
                // this method does not advance.
                worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));

                for (int j = 0; j < columns.Count; j++)
                {
                    // The value is read through the column's binding for this item.
                    object itemValue = columns[j].GetValueForItem(items[i]);

                    // Plain values are checked in order: decimal, then a string parsable as
                    // decimal, then a string parsable as a date, then anything else as
                    // left-aligned text.
                    if (itemValue != null && !(itemValue is BaseViewModel))
                    {
                        if (itemValue is decimal)
                        {
                            double totalAmount = 0.0;
                            // For example, 1234.567m becomes the string 1234.567, is parsed back
                            // and rounded to 1234.57, and is shown as 1,234.57. The string round
                            // trip uses the current thread culture.
                            totalAmount = Math.Round(Convert.ToDouble(itemValue.ToString()), 2);

                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetHorizontalAlignment(RadHorizontalAlignment.Right);//Right align only for number
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetValue(totalAmount);
                        }
                        else if (itemValue is string && decimal.TryParse((string)itemValue,out decimal val))
                        {
                            double totalAmount = 0.0;
                            // The decimal check comes before the date check, so a numeric string
                            // such as 12 is written as a number and never tried as a date.
                            totalAmount = Math.Round(Convert.ToDouble(val.ToString()), 2);

                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetHorizontalAlignment(RadHorizontalAlignment.Right); // Right align only for number
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetValue(totalAmount);
                        }
                        else if (itemValue is string && DateTime.TryParse((string)itemValue, out DateTime dateVal))
                        {
                            // Date-like strings are kept as their original text and only centered,
                            // so the cell holds text rather than a date value.
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetValue(itemValue.ToString());
                        }
                        else
                        {
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                            worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetValue(itemValue.ToString());
                        }
                    }
                    else if (itemValue != null && itemValue is DeductionGenericColumn)
                    {
                        double totalAmount = 0.0;
                        // Reached only for non-null values that are BaseViewModel instances. A
                        // DeductionGenericColumn is written as its Amount rounded to two places,
                        // with a null Amount taken as 0.
                        totalAmount = Math.Round(Convert.ToDouble((itemValue as DeductionGenericColumn).Amount ?? 0), 2);
                        worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetHorizontalAlignment(RadHorizontalAlignment.Right);//Right align only for number
                        worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetValue(totalAmount);
                    }
                    // Applied to every cell, including those left empty for null values and other
                    // view models.
                    worksheet.Cells[startRowIndex + i, startColumnIndex + j].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Restores the culture.
        /// </summary>
        private void RestoreCulture()
        {
            // Restores only what SetCulture saved, then clears it so a second call does nothing.
            if (this._cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }
        #endregion
        #region Clean up
        /// <summary>
        /// Cleanup the Viewmodel Resources
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the request makes later GetItems calls return empty results.
            if (_crewLeaveSummaryRequest != null)
            {
                _crewLeaveSummaryRequest = null;
            }

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }
            if (_gridView != null)
            {
                _gridView = null;
            }
            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }
            // Base cleanup runs last, after this class has dropped its own references.
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
