/*
 * Shows the crew-service validation errors passed in through a navigation parameter and exports
 * that list from a grid to an Excel workbook. Refresh first tears down any earlier list. It then
 * takes the collection, count, client name and payroll period from the parameter, and picks a note
 * depending on whether the dialog is shown for closing payroll. The export command builds a file
 * name and sheet title from the stored client and period. CreateWorkbook then lays out column
 * formats, a header row and data rows from the grid's bound columns. The workbook is written as
 * xlsx into memory and handed to the document service, and the saved file is opened when a path
 * comes back.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class InvalidCrewServicesDialogViewModel : TabItemViewModel
    {

        #region Private Variables

        /// <summary>
        /// Client name and period dates are set only by Refresh and are read only by the export.
        /// Before a Refresh with a matching parameter they hold null and default dates.
        /// </summary>
        private string _clientName;
        private DateTime _periodStartDate;
        private DateTime _periodEndDate;
        private ServiceValidationErrorCollectionViewModel _invalidCrewServices;
        private int _serviceValidationCount;
        private string _noteText;
        private RelayCommand<VGridView> _exportExcelCommand;
        #endregion
        #region Public Properties

        public ServiceValidationErrorCollectionViewModel InvalidCrewServices
        {
            get { return _invalidCrewServices; }
            set
            {
                Set(() => InvalidCrewServices, ref _invalidCrewServices, value);
            }
        }

        public int ServiceValidationCount
        {
            get { return _serviceValidationCount; }
            set
            {
                Set(() => ServiceValidationCount, ref _serviceValidationCount, value);
            }
        }

        public string NoteText
        {
            get { return _noteText; }
            set
            {
                Set(() => NoteText, ref _noteText, value);
            }
        }

        public RelayCommand<VGridView> ExportExcelCommand
        {
            // Created on first access and reused afterwards; the grid passed from the view goes
            // straight to ExportExcel.
            get { return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel)); }
        }
        #endregion


        #region Constructor

        public InvalidCrewServicesDialogViewModel(INavigationContext context, string title) : base(context, title, false)
        {
        }
        #endregion

        #region Public Overrides

        public override void Refresh(object parameter)
        {
            // Releases the previous list first, so reopening the dialog does not keep the old
            // wrappers and their error lists alive. With a parameter of any other type the dialog
            // ends up with no list at all.
            CleanupList();
            if (parameter != null && parameter is InvalidContractsNavParameter)
            {
                var navParameter = parameter as InvalidContractsNavParameter;

                InvalidCrewServices = navParameter.InvalidCrewServices;
                InvalidCrewServices.Refresh();
                ServiceValidationCount = navParameter.ServiceValidationCount;
                // The count comes from the parameter, not from the collection's size; a count of
                // 12 gives "Service Validations (12)".
                Title = string.Format("Service Validations ({0})", ServiceValidationCount);
                // Close-payroll mode only offers "Approve and Process" in the note, while the
                // normal mode also mentions "Sync".
                if ((parameter as InvalidContractsNavParameter).IsForClosePayroll)
                {
                    NoteText = "Due to the following errors, payroll for the month cannot be closed. Please \"Approve and Process\" to remove the errors.";
                }
                else
                {
                    NoteText = "Following are the warnings and errors for the seafarer services in payroll. Please \"Sync\" or \"Approve and Process\" to remove the errors.";
                }
                _clientName = navParameter.ClientName;
                _periodStartDate = navParameter.PayrollPeriodStartDate;
                _periodEndDate = navParameter.PayrollPeriodEndDate;
            }
            // The base refresh runs last, after the properties above are set, whatever the
            // parameter type.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Clears and drops each wrapped entity's validation error list, cleans up each wrapper,
        /// then empties the collection. Setting the property to null goes through Set, so bound
        /// views are notified that the list is gone.
        /// </summary>
        private void CleanupList()
        {
            if (InvalidCrewServices != null)
            {
                InvalidCrewServices.ForEach(service =>
                {
                    if (service.Entity != null && service.Entity.ValidationErrors != null)
                    {
                        service.Entity.ValidationErrors.Clear();
                        service.Entity.ValidationErrors = null;
                    }
                    service.Cleanup();
                });
                InvalidCrewServices.Clear();
                InvalidCrewServices = null;
            }
        }

        /// <summary>
        /// Returns null for a null entity instead of building a wrapper around it.
        /// </summary>
        private ServiceValidationResponseViewModel CreateWrapper(ServiceValidationResponse entity)
        {
            ServiceValidationResponseViewModel wrapper = null;
            if (entity != null)
            {
                wrapper = new ServiceValidationResponseViewModel(entity, NavigationContext, false);
            }
            return wrapper;
        }


        /// <summary>
        /// Async void so it can serve as the command's handler; the actual work is awaited in
        /// ExportAsync.
        /// </summary>
        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // Slashes and backslashes in the short dates become hyphens so the dates can appear in
            // a file name. Hour, minute and second are appended without separators or padding, so
            // 9:05:07 becomes "957".
            string fileName = string.Format("Invalid Crew Services - {0} - {1} - {2}_{3}{4}{5}{6}",
                 _clientName,
                 _periodStartDate.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                 _periodEndDate.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                 DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                 DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // The sheet title keeps the dates in their unaltered short-date form, since it is cell
            // text rather than a file name.
            string header = string.Format("Invalid Crew Services - {0} - {1} - {2}",
               _clientName,
               _periodStartDate.ToShortDateString(),
                _periodEndDate.ToShortDateString());

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();//supports Xlsx
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(dataGrid, header);
            formatProvider.Export(workbook, stream);

            // The stream is rewound after export so the document service reads the workbook from
            // its first byte.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy indicator covers only the download call, not the workbook building before
            // it.
            AddIsBusy();

            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });

            RemoveIsBusy();

            // An empty or whitespace path produces no alert and opens nothing; otherwise the saved
            // file is opened with its associated application.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data Exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Layout: rows 0–2 hold the merged title, row 3 holds column headers, and data rows
        /// follow. Grid items are read in their current order from grid.Items.
        /// </summary>
        public Workbook CreateWorkbook(RadGridView grid, string fileHeader)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // Turning off undo history keeps the workbook from recording every cell change made
            // while it is filled.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, sorted by on-screen position. Index i in this list
            // is spreadsheet column i in every method below.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            SetFormatForColumn(worksheet, columns);

            int currentRowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // Shifting the start by one puts the first data row at 4, just under the header
                // row. Without headers, data starts at row 3.
                currentRowIndex = 1;
            }

            AddDataRows(workbook, worksheet, currentRowIndex, 0, grid.Items, columns, fileHeader);

            return workbook;
        }

        private static void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));

            // Hidden grid columns are still written but hidden in the sheet, so column indexes
            // keep lining up with the list.
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points is about 10.67 pixels after conversion.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                TextAlignment charAlignment = columns[i].TextAlignment;
                // Only Left and Right map directly; Center, Justify and anything else become
                // centred.
                if (charAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (charAlignment == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors,
            IList<GridViewBoundColumnBase> columns)
        {
            // The incoming group count is overwritten with 0, so headers always start in column 0,
            // the same column where the data starts.
            numberOfGroupDescriptors = 0;
            int startColIndex = numberOfGroupDescriptors;
            // 60 points gives an 80-pixel header row.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var cellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Standard, true);
            cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);

            // A TextBlock header gives its text; a DockPanel header gives the text of its first
            // TextBlock child. Any other non-null header is written with ToString.
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[3, startColIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is DockPanel)
                {
                    if (columns[i].Header != null)
                    {
                        UIElementCollection childrens = (columns[i].Header as DockPanel).Children;
                        if (childrens != null && childrens.Count > 0)
                        {
                            foreach (var item in childrens)
                            {
                                if (item is TextBlock)
                                {
                                    worksheet.Cells[3, startColIndex + i].SetValue((item as TextBlock).Text);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (columns[i].Header != null)
                        worksheet.Cells[3, startColIndex + i].SetValue((columns[i].Header).ToString());
                }
                // The header style is applied even when no text could be taken from the header.
                worksheet.Cells[3, startColIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            IList items, IList<GridViewBoundColumnBase> columns, string fileHeader)
        {
            var cellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Standard, true);
            cellStyle = SpreadsheetHelper.SetGridDataRowStyle(cellStyle);

            // The title spans rows 0–2 across every exported column, which is why headers are
            // placed at row 3.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(2, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(fileHeader);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // A solid white fill is applied to the title area.
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            for (int i = 0; i < items.Count; i++)
            {
                // Row heights are fitted while data is written.
                worksheet.Rows[i].AutoFitHeight();
                for (int j = 0; j < columns.Count; j++)
                {
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    // Rows are offset by 3 past the title block; with headers on, the first item
                    // (i = 0) lands on row 1 + 0 + 3 = 4.
                    int rowIndex = startRowIndex + i + 3;
                    int columnIndex = startColumnIndex + j;

                    // When the first column holds a bool that is false, the second column's cell
                    // is written empty for that item.
                    if (j == 1 && columns[0].GetValueForItem(items[i]) is bool && !((bool)columns[0].GetValueForItem(items[i])))
                    {
                        cellValue = null;
                    }

                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates lose their time part and are stored as short-date text, not as
                        // spreadsheet dates.
                        string tempValue = Convert.ToDateTime(cellValue).Date.ToShortDateString();
                        worksheet.Cells[rowIndex, columnIndex].SetValue(tempValue);
                    }
                    else if (cellValue != null && cellValue is decimal)
                    {
                        double outputValue = 0;
                        // Decimals go through their string form to a double rounded to two places,
                        // so 1234.567 shows as "1,234.57".
                        outputValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(outputValue);
                    }
                    else
                    {
                        // "@" marks the cell as text, so values such as codes with leading zeros
                        // are kept as typed.
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                        string pattern = @"";
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue != null ? System.Text.RegularExpressions.Regex.Replace(cellValue.ToString(), pattern, "", System.Text.RegularExpressions.RegexOptions.Compiled) : null);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");

                    if (cellValue is string)
                    {
                        // A cell reading exactly "Summary" in any column bolds column 0 of that
                        // row.
                        if ((string)cellValue == "Summary")
                        {
                            worksheet.Cells[rowIndex, 0].SetIsBold(true);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// One point is 0.75 pixels at 96 DPI, so points divided by 0.75 gives pixels.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }
        /// <summary>
        /// Releases the error list and wrappers before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupList();
            base.Cleanup();
        }

        #endregion
    }
}
