/*
 * A dialog view model that takes a chosen set of sales invoices from its caller, lets the user
 * remove some of them, and exports the rest from the bound grid to an .xlsx file that is then
 * opened. Refresh reads the caller's parameter dictionary, loads the invoice-header attribute
 * definitions and wraps each invoice with a display amount whose sign follows its credit-note
 * flag. The export command stores the grid and may switch the thread culture to the grid's
 * language. It then builds a workbook with a merged title, a header row and data rows, passes the
 * stream to the document service and restores the culture afterwards.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class ExportSalesInvoicesDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by the export command before the workbook is built; SetCulture and CreateWorkbook
        /// both read it.
        /// </summary>
        private VGridView _dataGrid = null;
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, or null when nothing was switched, so
        /// RestoreCulture knows whether to act.
        /// </summary>
        private CultureInfo _cultureToRestore;

        #region Properties

        /// <summary>
        /// Both values come from the Refresh parameters. The id goes into both file names and the
        /// short name into the sheet title.
        /// </summary>
        private string _coy_Id;
        private string _coyIdShortName;

        private SpecialisedObservableCollection<SalesInvoiceSearchDetailViewModel> _selectesInvoices;
        public SpecialisedObservableCollection<SalesInvoiceSearchDetailViewModel> SelectedInvoices
        {
            get
            {
                return _selectesInvoices;
            }
            set
            {
                Set(() => SelectedInvoices, ref _selectesInvoices, value);
            }
        }

        private string _exportFileName;
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }

        /// <summary>
        /// Drives ShowReasonColumn and ShowIssueColumns, which are computed and have no setter, so
        /// Refresh raises their change notifications after assigning this field.
        /// </summary>
        private SalesInvoiceStatus _searchedStatus;
        public bool ShowReasonColumn
        {
            get
            {
                return _searchedStatus == SalesInvoiceStatus.Cancelled;
            }
        }

        public bool ShowIssueColumns
        {
            get
            {
                return _searchedStatus == SalesInvoiceStatus.Confirmed;
            }
        }

        private bool _isFetchResponsibleOffice;
        public bool IsFetchResponsibleOffice
        {
            get
            {
                return _isFetchResponsibleOffice;
            }
            set
            {
                Set(() => IsFetchResponsibleOffice, ref _isFetchResponsibleOffice, value);
            }
        }

        private bool _isFetchVessel;
        public bool IsFetchVessel
        {
            get
            {
                return _isFetchVessel;
            }
            set
            {
                Set(() => IsFetchVessel, ref _isFetchVessel, value);
            }
        }

        private bool _isFetchOwner;
        public bool IsFetchOwner
        {
            get
            {
                return _isFetchOwner;
            }
            set
            {
                Set(() => IsFetchOwner, ref _isFetchOwner, value);
            }
        }

        private bool _isFetchManagementType;
        public bool IsFetchManagementType
        {
            get
            {
                return _isFetchManagementType;
            }
            set
            {
                Set(() => IsFetchManagementType, ref _isFetchManagementType, value);
            }
        }

        #endregion

        #region Construtors

        /// <summary>
        /// In design mode, sample invoices are loaded so the designer has rows to show; at run time
        /// the collection stays null until Refresh runs.
        /// </summary>
        public ExportSalesInvoicesDialogViewModel()
            : base("Export Sales Invoice", "Export Sales Invoice", new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                SelectedInvoices = Randomizer.GetSelectedInvoiceForExport();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Every key read below must be present with the expected type, or the indexer or cast
        /// throws. That exception is caught at the bottom and its stack trace is shown to the user.
        /// The flags are written to the backing fields directly, so change notifications are raised
        /// for them explicitly afterwards.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            try
            {
                if (parameter is Dictionary<string, object> inParameters)
                {
                    List<SalesInvoiceDetail> selectedInvoices = inParameters["SelectedInvoices"] as List<SalesInvoiceDetail>;
                    _searchedStatus = (SalesInvoiceStatus)inParameters["SearchedStatus"];
                    _isFetchResponsibleOffice = (bool)inParameters["FetchResponsibleOffice"];
                    _isFetchVessel = (bool)inParameters["FetchVessel"];
                    _isFetchOwner = (bool)inParameters["FetchOwner"];
                    _isFetchManagementType = (bool)inParameters["FetchManagementType"];

                    string coy_Id = inParameters["AccountingCompanyId"].ToString();
                    _coyIdShortName = inParameters["CoyIdShortName"].ToString();

                    _coy_Id = coy_Id;

                    RaisePropertyChanged(() => ShowReasonColumn);
                    RaisePropertyChanged(() => ShowIssueColumns);
                    RaisePropertyChanged(() => IsFetchResponsibleOffice);
                    RaisePropertyChanged(() => IsFetchVessel);
                    RaisePropertyChanged(() => IsFetchOwner);
                    RaisePropertyChanged(() => IsFetchManagementType);

                    // If the attribute lookup is cancelled, the method returns quietly and leaves
                    // the previous invoice collection and file name unchanged.
                    CancellationToken token = GetCurrentCancellationToken();


                    List<TableAttribute> attributeList;
                    try
                    {
                        attributeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVHeader", token);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }

                    SelectedInvoices = new SpecialisedObservableCollection<SalesInvoiceSearchDetailViewModel>(NavigationContext,
                        selectedInvoices
                        .Select(invoice =>
                        {
                            return SetDisplayAmount(invoice, attributeList);
                        })
                    );

                    // Each selection change re-evaluates RemoveCommand's CanExecute, so the remove
                    // button enables only while at least one row is selected.
                    SelectedInvoices.OnSelectedItemsChanged = RaiseCommandChanges;

                    // Pending-approval results get no "(s)" suffix after the status description,
                    // while every other status does. Slashes and backslashes in the short date are
                    // replaced with dashes so the name holds no path separators.
                    if (_searchedStatus == SalesInvoiceStatus.PendingApprovalResults)
                    {
                        ExportFileName = string.Format($"{coy_Id}_{_searchedStatus.GetDescription()}_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}");
                    }
                    else
                    {
                        ExportFileName = string.Format($"{coy_Id}_{_searchedStatus.GetDescription()}(s)_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}");
                    }
                }
            }
            catch (Exception exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// Wraps the invoice and sets DisplayAmount only when the invoice has an amount and the
        /// attribute list is loaded; otherwise DisplayAmount keeps its default. For a credit note,
        /// a positive amount is negated and zero or negative amounts are kept: 150.00 becomes
        /// -150.00, and -150.00 stays -150.00.
        /// </summary>
        private SalesInvoiceSearchDetailViewModel SetDisplayAmount(SalesInvoiceDetail invoice, List<TableAttribute> _attributeList)
        {
            SalesInvoiceSearchDetailViewModel salesInvoiceSearchDetailEntity = new SalesInvoiceSearchDetailViewModel(NavigationContext, invoice);

            if (invoice != null && _attributeList != null)
            {
                AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeList, invoice.Attribute);

                if (salesInvoiceSearchDetailEntity?.Entity != null)
                {
                    if (salesInvoiceSearchDetailEntity.Entity.Amount.HasValue)
                    {
                        salesInvoiceSearchDetailEntity.DisplayAmount = salesInvoiceSearchDetailEntity.Entity.Amount.Value;

                        if (attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNote))
                        {
                            if (salesInvoiceSearchDetailEntity.Entity.Amount.Value > 0.0M)
                            {
                                salesInvoiceSearchDetailEntity.DisplayAmount = salesInvoiceSearchDetailEntity.Entity.Amount.Value * -1;
                            }
                            else
                            {
                                salesInvoiceSearchDetailEntity.DisplayAmount = salesInvoiceSearchDetailEntity.Entity.Amount.Value;
                            }
                        }
                    }
                }
            }

            return salesInvoiceSearchDetailEntity;
        }

        /// <summary>
        /// Closing is refused while the download started by the export holds the busy flag.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy;
        }

        #endregion

        public override void RaiseCommandChanges()
        {
            if (RemoveCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }
        }

        #region Methods

        #region RemoveCommand

        private RelayCommand _removeCommand;

        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveInvoices, CanRemoveInvoices));
            }
        }

        private bool CanRemoveInvoices()
        {
            return SelectedInvoices != null && SelectedInvoices.SelectedItemCount > 0;
        }

        /// <summary>
        /// The selection is copied to a list first, so removal does not enumerate the same
        /// selection it is changing.
        /// </summary>
        private void RemoveInvoices()
        {
            List<SalesInvoiceSearchDetailViewModel> tempList = SelectedInvoices.SelectedItems.ToList();
            SelectedInvoices.RemoveRange(tempList);
        }

        #endregion

        #region ExportCommand

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportSalesInvoicesList));
            }
        }

        /// <summary>
        /// An async void handler cannot pass exceptions back to the command, so failures are caught
        /// here and reported as an error alert. The grid is kept in _dataGrid because the later
        /// steps read the field, not a parameter.
        /// </summary>
        private async void ExportSalesInvoicesList(VGridView grid)
        {
            _dataGrid = grid;
            try
            {
                await ExportSalesInvoicesListAsync();
            }
            catch (Exception exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, exception.StackTrace);
            }
        }

        /// <summary>
        /// The culture is switched before the workbook is built, so the date and number strings
        /// produced in AddDataRows follow the grid's language. The culture is restored in the
        /// finally block together with the busy flag.
        /// </summary>
        private async Task ExportSalesInvoicesListAsync()
        {
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // Unlike ExportFileName, this name adds the time down to the second, so several
            // exports on the same day get different names.
            string fileName = $"SalesInvoice(s)_{_coy_Id}_({_searchedStatus.GetDescription()})_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";

            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so the document service reads the workbook from
            // its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the format provider's first supported extension, which for
            // the xlsx provider gives an .xlsx file.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path;
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = false});
            }
            finally
            {
                RemoveIsBusy();

                RestoreCulture();
            }

            // An empty or null path means nothing was saved, so no success message is shown and
            // nothing is opened. Otherwise the saved file is opened with the system's default
            // handler.
            if(!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Does nothing unless the grid respects its localization language. The old culture is
        /// stored only when the grid's culture name differs, ignoring case, so RestoreCulture stays
        /// a no-op when no switch happened.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();

                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Clearing the field after restoring means a second call does nothing, and the next export
        /// starts without a stale culture.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Sheet layout: the title is merged across rows 0–1, the header is in row 2, and data
        /// starts at row 3 when headers are shown. Workbook history is turned off so the bulk cell
        /// edits are not recorded for undo.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            // Create workbook
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in display order. The first one in that order is
            // left out. On an empty list, FirstOrDefault gives null and Remove(null) changes
            // nothing.
            List<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.Remove(columns.FirstOrDefault());
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            // Add Column format
            SetFormatForColumn(worksheet, columns);

            int startRowIndex = 0;

            // Add header
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Worksheet column i is formatted from list entry i. Grid columns that are not visible
        /// become hidden sheet columns rather than being dropped. Left and right alignment map
        /// directly, and any other alignment becomes centred. The font size of 8 points becomes
        /// about 10.67 after the point conversion.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int columnCount = 0; columnCount < columns.Count; columnCount++)
            {
                worksheet.Columns[columnCount].SetFontFamily(fontFamily);
                worksheet.Columns[columnCount].SetIsWrapped(true);
                worksheet.Columns[columnCount].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[columnCount].SetHidden(!columns[columnCount].IsVisible);

                var textAlignment = columns[columnCount].TextAlignment;

                if (textAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[columnCount].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == TextAlignment.Right)
                {
                    worksheet.Columns[columnCount].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[columnCount].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// The group-descriptor count is overwritten with 0, so header cells always start in column
        /// 0 and line up with the data cells. A header that is a TextBlock contributes its Text.
        /// Any other non-null header contributes its ToString(), and a null header leaves the cell
        /// empty but still styled.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            int columnsStartIndex = numberOfGroupDescriptors;
            // 60 points converts to a height of 80. AddDataRows runs afterwards and sets a height
            // for every row up to items.Count + 2, so with at least one item this row 3 height is
            // replaced by the data-row height.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            CellStyle headerCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerCellStyle);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[2, columnsStartIndex + columnIndex].SetValue((columns[columnIndex].Header as TextBlock).Text);
                }
                else
                {
                    if (columns[columnIndex].Header != null)
                    {
                        worksheet.Cells[2, columnsStartIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                    }
                }

                worksheet.Cells[2, columnsStartIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// The loop goes 3 rows past the item count because data row i is written at startRowIndex
        /// + i + 2. With a header, for 5 items the data fills rows 3–7, and heights are set for
        /// rows 0–7. Row 2 is 30 points, which converts to 40, and the rest are 20 points, which
        /// converts to about 26.67. Iterations at or past items.Count only set a height.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle dataCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataCellStyle = SpreadsheetHelper.SetGridDataRowStyle(dataCellStyle);

            // The title is merged across the first two rows and every exported column. Its
            // formatting is applied to the top-left cell, which holds the merged value.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"SALES INVOICES  -  {_coyIdShortName}");
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            for (int rowIndex = 0; rowIndex < items.Count + 3; rowIndex++)
            {
                if (rowIndex == 2)
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                if (rowIndex >= items.Count)
                {
                    continue;
                }

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    // Dates are written as short-date text in the current culture, not as
                    // spreadsheet date values, so the time part is dropped.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }

                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }

                    int columnRowShift = startRowIndex + rowIndex + 2;
                    int columnIndexShift = startColumnIndex + columnIndex;

                    if (cellValue != null && cellValue is decimal)
                    {
                        double doubleValue = 0.0;
                        doubleValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[columnRowShift, columnIndexShift].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[columnRowShift, columnIndexShift].SetValue(doubleValue);
                    }
                    else
                    {
                        // All other values, including nulls, are written as text. A null value
                        // leaves the cell empty, but it still gets the data-row style.
                        worksheet.Cells[columnRowShift, columnIndexShift].SetValue(cellValue != null ? cellValue.ToString() : null);
                    }
                    worksheet.Cells[columnRowShift, columnIndexShift].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Divides by 0.75, the ratio of points to pixels at 96 DPI. For example, 8 becomes about
        /// 10.67 and 30 becomes 40.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            double pixel = point / 0.75;
            return pixel;
        }
        #endregion

        #endregion
        /// <summary>
        /// Releases the invoice collection and drops both commands. If the commands are read again,
        /// their getters build new instances lazily.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectesInvoices != null)
            {
                _selectesInvoices.Cleanup();
                _selectesInvoices = null;
            }

            _removeCommand = null;
            _exportCommand = null;

            base.Cleanup();
        }
    }
}
