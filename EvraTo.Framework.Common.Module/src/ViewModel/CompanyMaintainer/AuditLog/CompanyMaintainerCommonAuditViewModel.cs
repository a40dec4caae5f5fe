/*
 * Shows a company's audit log in a tab and can export the bound grid to an Excel file. Refresh, or
 * selecting the tab again, loads the company details and the audit log in parallel under one
 * cancellation token. The loaded log fills AuditLogList and makes ExportToExcelCommand requery,
 * and that command is enabled only while the list has entries. The export does not read the view
 * model's data: it reads the columns and items of a grid stored in a static field, which the
 * DataGrid attached property sets. The export builds a workbook with a title block, a header row
 * and formatted data rows, writes it as xlsx into memory and hands the stream to the document
 * service, then opens the saved file if that succeeds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AuditLog
{
    using EvraTo.Framework.Common.ViewModel.Menu;
    using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Win32;
    using EvraTo.Framework.Resource.Controls;
    using Telerik.Windows.Controls;
    using System.Globalization;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.DataServices.Shared.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Resource.Helpers;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using System.Text.RegularExpressions;
    using System.IO;
    using System.Diagnostics;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Framework.Common.ViewModel;
    using System.Threading;
    using EvraTo.Contracts.DtoClasses;

    public partial class CompanyMaintainerCommonAuditViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {

        #region Private Fields

        private string _companyId;

        private CompanyMaintainerParameterWrapper _currentParameter;

        private string _exportFileName;

        /// <summary>
        /// This field is static, so every instance shares it, and it holds whichever grid most
        /// recently had the DataGrid attached property set.
        /// </summary>
        private static VGridView _dataGrid = null;

        #endregion Private Fields

        #region Commands

        /// <summary>
        /// Only SetCulture sets this, when it switches the thread culture, and RestoreCulture
        /// clears it.
        /// </summary>
        private CultureInfo _cultureToRestore;

        private RelayCommand _exportToExcelCommand;

        #endregion Commands

        #region Properities

        /// <summary>
        /// The command is created on first access; Cleanup nulls the field, so a later access
        /// builds a new command.
        /// </summary>
        public RelayCommand ExportToExcelCommand => _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));

        #endregion Properities

        #region Attached Properties

        /// <summary>
        /// Changing the attached value on a grid calls OnDataGridChanged, and that is how the
        /// static grid field gets filled.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(CompanyMaintainerCommonAuditViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Keeps the grid the attached property was set on, for the export.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // If the target is not a VGridView, null is stored.
            _dataGrid = obj as VGridView;
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        #endregion Attached Properties

        #region Public Methods

        private CompanyMainViewModel _companyDetails;
        private List<CompanyAuditLogViewModel> _auditLogList;

        #endregion DropDown List

        #region Constructor

        public CompanyMaintainerCommonAuditViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                Refresh("GLAs09987349");
            }
        }

        #endregion Constructor

        #region Export To Excel

        /// <summary>
        /// Export is allowed only after a load has produced at least one audit entry;
        /// RaiseCommandChange makes the UI check this again.
        /// </summary>
        private bool CanExportToExcel()
        {
            return AuditLogList != null && AuditLogList.Any();
        }

        /// <summary>
        /// This async void wrapper lets the RelayCommand start the asynchronous export.
        /// </summary>
        private async void ExportToExcel()
        {
            await ExportToExcelAsync();
        }

        private async Task ExportToExcelAsync()
        {
            // The grid's culture is applied before the workbook is built, so ToShortDateString and
            // ToString in AddDataRows follow the grid's language; the finally block below puts the
            // old culture back.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            var fileName = _companyDetails != null ? this._companyDetails.CmpName : "Company Log";


            // Characters such as ; / \ : * ? " < > | & and ' are replaced by spaces, so "A/B: Ltd"
            // becomes "A B  Ltd".
            Regex regularExpression = new Regex(@"[;\/:*?""<>|&']");
            fileName = regularExpression.Replace(fileName, " ");
            Stream stream = new MemoryStream();

            Workbook workbook = CreateWorkbook(_dataGrid);

            formatProvider.Export(workbook, stream);
            // The stream is rewound after the export so the download service reads the file from
            // its start.
            stream.Seek(0, SeekOrigin.Begin);


            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the cleaned name plus the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path = string.Empty;

            AddIsBusy();
            try
            {
                // Only cancellation is caught; the finally block clears the busy state and
                // restores the culture in either case.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();

                RestoreCulture();
            }
            // An empty path, as after a cancellation, skips the message and opens nothing;
            // otherwise Process.Start opens the saved file.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                Process.Start(path);
            }
        }


        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();

                // The culture is switched, and the old one kept, only when the names differ
                // ignoring case; otherwise RestoreCulture has nothing to undo.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in their on-screen DisplayIndex order.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // The group descriptor count is used as a column offset, so with two groupings the
            // exported columns begin at column 2.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int rowIndex = 0;
            // rowIndex becomes 1 when headers are shown, and it is passed to AddDataRows as the
            // start row.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex = 1;
            }


            AddDataRows(workbook, worksheet, rowIndex, grid.GroupDescriptors.Count, grid.Items, columns);


            return workbook;
        }

        /// <summary>
        /// Headers go into sheet row 2, below the two title rows that AddDataRows merges. A
        /// TextBlock header gives its Text, any other non-null header gives its ToString, and every
        /// header cell gets the shared header style.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = numberOfGroupDescriptors;

            // PointToPixelConverter turns 60 points into 80 pixels.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle");
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[2, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[2, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[2, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle");
            cellStyle = SpreadsheetHelper.SetGridDataRowStyle(cellStyle);

            // Rows 0 and 1 across all exported columns are merged into one title cell, which holds
            // the company name or an empty string.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();

            // changes to title
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(_companyDetails != null ? this._companyDetails.CmpName : "");
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);


            // The outer loop runs three more times than there are items, so rows 0 to items.Count
            // + 2 all get a height; row 2 gets 30 points and every other row gets 20. Because the
            // inner loop also checks i, cells are written only for real items.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                for (int j = 0; i < items.Count && j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(items[i]);
                    // Dates lose their time part and become short date strings in the current
                    // culture; decimals are rounded to two places with the default to-even
                    // rounding, so 12.345 becomes 12.34.
                    if (value != null && value is DateTime)
                    {
                        value = ((DateTime)value).Date.ToShortDateString();
                    }
                    if (value != null && value is decimal)
                    {
                        value = decimal.Round((decimal)value, 2);
                    }

                    // Each item goes two rows below startRowIndex plus its index: with headers
                    // shown, startRowIndex is 1, so item 0 goes to row 3.
                    int rowIndex = startRowIndex + i + 2;
                    int columnIndex = startColumnIndex + j;
                    // Every value is written as text; a null value leaves the cell value null, but
                    // the cell still gets the data style.
                    worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? value.ToString() : null);
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        private double PointToPixelConverter(double point)
        {
            // One pixel is 0.75 point, so 20 points gives about 26.7 pixels.
            return point / 0.75;
        }
        private void RaiseCommandChange()
        {
            if (ExportToExcelCommand != null)
            { ExportToExcelCommand.RaiseCanExecuteChanged(); }
        }
        #endregion
        #region Private Methods

        private async Task GetComapnyDetailsAsync()
        {
            AddIsBusy();
            // Any earlier token is released, and the new token is shared by both calls below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The busy state is cleared only after both the details and the log have finished
            // loading.
            await Task.WhenAll(new[] { GetCompanyDataAsync(token), GetCompanyLogDetailsAsync(token) });
            RemoveIsBusy();
        }

        #endregion Private Methods

        #region Service Calls

        private async Task GetCompanyLogDetailsAsync(CancellationToken token)
        {
            try
            {
                var auditLogList = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyAuditLogs(this._companyId, token);
                // An empty or null result replaces AuditLogList with an empty list and requeries
                // the export command.
                if (auditLogList != null && auditLogList.Any())
                {
                    // Each returned entry is wrapped in a CompanyAuditLogViewModel, and the
                    // command requery comes next so the export state matches the new list.
                    AuditLogList = auditLogList.Select(x => new CompanyAuditLogViewModel(x, NavigationContext)).ToList();
                    RaiseCommandChange();
                }
                else
                {
                    // An empty or null result still replaces the list, so the export command ends
                    // up disabled.
                    AuditLogList = new List<CompanyAuditLogViewModel>();
                    RaiseCommandChange();
                }
            }
            catch (OperationCanceledException ex)
            {
            }
        }


        private async Task GetCompanyDataAsync(CancellationToken token)
        {
            try
            {
                var companyDetails = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyDetailsById(this._companyId, token);

                // A null result keeps whatever _companyDetails was loaded before.
                if (companyDetails != null)
                {
                    _companyDetails = new CompanyMainViewModel(companyDetails, NavigationContext);
                }
            }
            catch (OperationCanceledException ex)
            {
            }
        }

        #endregion Service Calls

        #region Abstract Methods

        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);
                // _companyId must be set before the load starts, because both service calls read
                // it.
                _companyId = parameter.Entity.CmpId;

                // The task is not awaited, so Refresh returns while the load may still be running.
                var task = GetComapnyDetailsAsync();
            }
            // This check can run before the load above has finished, in which case it uses details
            // from an earlier load. Slashes and backslashes in the date become dashes.
            if (_companyDetails != null)
            {
                ExportFileName = String.Format(this._companyDetails.CmpName + "_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            }
        }

        protected override void OnSelected()
        {
            // Selecting the tab again reloads both the details and the log whenever a company id
            // is known.
            if (!string.IsNullOrWhiteSpace(this._companyId))
            {
                var task = GetComapnyDetailsAsync();
            }

            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                //dynamic url to be set here
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        public override void Cleanup()
        {
            // Cleanup drops the list, the details, the parameter, the id and the command; the
            // static grid field is left as it is.
            if (AuditLogList != null)
            {
                AuditLogList.Clear();
                AuditLogList = null;
            }
            if (_companyDetails != null)
            {
                _companyDetails = null;
            }
            _currentParameter = null;

            _companyId = null;

            // Nulling the field means the next access to ExportToExcelCommand builds a new
            // command.
            _exportToExcelCommand = null;

            base.Cleanup();
        }

        #endregion Abstract Methods

        public string ExportFileName
        {
            get { return _exportFileName; }
            set
            {
                _exportFileName = value;
                RaisePropertyChanged(() => ExportFileName);
            }
        }

        public List<CompanyAuditLogViewModel> AuditLogList
        {
            get { return _auditLogList; }
            set
            {
                _auditLogList = value;
                RaisePropertyChanged(() => AuditLogList);
            }
        }
    }
}
