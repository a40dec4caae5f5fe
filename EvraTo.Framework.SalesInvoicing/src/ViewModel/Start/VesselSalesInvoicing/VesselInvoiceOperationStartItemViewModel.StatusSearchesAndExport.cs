/*
 * Runs the status filter, period filter, document actions and Excel export for the vessel sales
 * invoice start view. The status searches uncheck the other invoicing menu items and record
 * whether the master status was chosen. They then write the status description into the shared
 * search request, clear its credit-note flag and call Search. The export switches the thread
 * culture to the grid's language and builds a Telerik workbook from the grid's bound columns. It
 * streams the workbook as xlsx to the document service and restores the culture in a finally
 * block. RefreshList stores an invoice id that SetSelectedItem later uses to reselect that row
 * after a search.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels;
using EvraTo.Contracts.Custom.Document;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Functions

        /// <summary>
        /// Unchecks every invoicing action whose label differs from the chosen status's
        /// description, matching on label text. The matching item keeps whatever check state it
        /// already has.
        /// </summary>
        private void ResetNotRequiredMenuItem(SalesInvoiceStatus requiredMenuItem)
        {
            InvoicingActions.Items.Where(x => x.Label != requiredMenuItem.GetDescription()).ToList().ForEach(x =>
                                                        x.IsChecked = false);
        }

        /// <summary>
        /// The status searches other than master clear _isMasterSearch. They pass null for
        /// GetCreditNote, so a credit-note filter left on the request by an earlier search is
        /// removed.
        /// </summary>
        private void AwaitingApprovalSearch()
        {
            _isMasterSearch = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.AwaitingApproval);
            SetSearch(SalesInvoiceStatus.AwaitingApproval.GetDescription(), null);
        }

        private void ApprovedSearch()
        {
            _isMasterSearch = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Approved);
            SetSearch(SalesInvoiceStatus.Approved.GetDescription(), null);
        }

        private void DraftSearch()
        {
            _isMasterSearch = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Draft);
            SetSearch(SalesInvoiceStatus.Draft.GetDescription(), null);
        }

        private void IssuedSearch()
        {
            _isMasterSearch = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Issued);
            SetSearch(SalesInvoiceStatus.Issued.GetDescription(), null);
        }

        /// <summary>
        /// The only status search that sets _isMasterSearch to true.
        /// </summary>
        private void MasterSearch()
        {
            _isMasterSearch = true;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Master);
            SetSearch(SalesInvoiceStatus.Master.GetDescription(), null);
        }

        private void RejectedSearch()
        {
            _isMasterSearch = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Rejected);
            SetSearch(SalesInvoiceStatus.Rejected.GetDescription(), null);
        }

        /// <summary>
        /// Unlike the two-argument overload, this one leaves GetCreditNote at its previous value.
        /// </summary>
        private void SetSearch(string invStatus)
        {
            SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription = invStatus;
            Search();
        }

        private void SetSearch(string invStatus, bool? getCreditNote)
        {
            SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription = invStatus;
            SalesInvoiceSearchRequest.GetCreditNote = getCreditNote;

            Search();
        }

        /// <summary>
        /// Toggles the side panel; does nothing while SideDetailsView is unset.
        /// </summary>
        private void ShowAttachments()
        {
            if (SideDetailsView != null)
            {
                SideDetailsView.IsVisible = !SideDetailsView.IsVisible;
            }
        }

        private void CreateMemo()
        {
            // Exactly one selected invoice is required; with zero or several selected, no memo
            // dialog opens.
            if (SalesInvoiceList == null || SalesInvoiceList.SelectedItems == null || SalesInvoiceList.SelectedItemCount != 1)
            {
                return;
            }

            // FirstOrDefault picks the single selected item for both the invoice id and its status
            // description.
            VMService.ModuleNavigationService.SalesInvoicing.CreateVesselMemoDialog(NavigationContext, SalesInvoiceList.SelectedItems.Select(x => x.InvoiceId).FirstOrDefault(), null, false, SalesInvoiceList.SelectedItems.Select(x => x.InvoiceStatusDescription).FirstOrDefault());

        }

        /// <summary>
        /// Only OperationCanceledException is caught around the download. Other exceptions leave
        /// this async void method, although the busy indicator is still removed.
        /// </summary>
        private async void ShowIssuedDocument(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            if (salesInvoiceSelected != null && !string.IsNullOrEmpty(salesInvoiceSelected.InvoiceDocumentId))
            {
                AddIsBusy();
                // The current token is released before a new one is created, so this download runs
                // with its own token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // Path stays empty when the download is cancelled, so the check below skips
                // opening anything.
                var path = string.Empty;
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest() { EttId = salesInvoiceSelected.InvoiceDocumentId }, null, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //operation cancel
                }
                finally
                {
                    // Decrements the busy indicator in finally, so it is also removed on
                    // cancellation or failure.
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Opens the downloaded file with the shell's default handler for its file
                    // type.
                    System.Diagnostics.Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Selects the given row and shows the detail area; the argument is not null-checked.
        /// </summary>
        private void ShowDocumentList(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            SalesInvoiceList.SelectedItem = salesInvoiceSelected;
            IsDetailVisible = true;
        }

        /// <summary>
        /// Same single-selection rule that CreateMemo enforces.
        /// </summary>
        private bool CanShowAttachments()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItemCount == 1;
        }

        /// <summary>
        /// Loads the attribute definitions of the "InvHeader" table into
        /// _attributeDefinitionsForInvoiceHeader. On cancellation, the field keeps its previous
        /// value.
        /// </summary>
        private async void GetAttributeValue()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                _attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("InvHeader", token);
            }
            catch (OperationCanceledException)
            {
                //operation cancel
            }
        }

        /// <summary>
        /// Relabels the period dropdown, switches the date range to invoice dates and re-runs the
        /// search. Relies on SetupPeriodFilter having created PeriodFilter.
        /// </summary>
        private void OnInvoiceTypeSelection()
        {
            if (SalesInvoiceSearchRequest != null)
            {
                PeriodFilter.Items.FirstOrDefault().Label = "Invoice Date";
                IsSearchByInvoiceDate = true;
                Search();
            }
        }

        /// <summary>
        /// Mirror of OnInvoiceTypeSelection for due dates; IsSearchByInvoiceDate becomes false.
        /// </summary>
        private void OnDueDateTypeSelection()
        {
            if (SalesInvoiceSearchRequest != null)
            {
                PeriodFilter.Items.FirstOrDefault().Label = "Due Date";
                IsSearchByInvoiceDate = false;
                Search();
            }
        }

        /// <summary>
        /// Builds one large dropdown with two toggle buttons. Invoice Date starts checked, which
        /// matches the label set below.
        /// </summary>
        private void SetupPeriodFilter()
        {
            var exportToPeriodItems = new List<MenuItemToggleButton>
            {
                new MenuItemToggleButton("Invoice Date", "Invoice Date", OnInvoiceDateSearchCommand){IsChecked = true},
                new MenuItemToggleButton("Due Date", "Due Date", OnDueDateSearchCommand)
            };

            // The dropdown is created with an empty label, and the next line gives it the initial
            // "Invoice Date" text.
            PeriodFilter = new MenuItemGroup("Filter") { Items = { new MenuItemDropDownButton("", "FilterGeometry", exportToPeriodItems.ToArray()) { DisplaySize = DisplaySize.Large } } };
            PeriodFilter.Items.FirstOrDefault().Label = "Invoice Date";
        }

        /// <summary>
        /// A null or blank InvId leaves any earlier stored id in place, so SetSelectedItem can
        /// still reselect that invoice.
        /// </summary>
        private void RefreshList(VesselSalesInvoiceHeaderWrapperViewModel param)
        {
            if (param != null && !string.IsNullOrWhiteSpace(param.InvId))
            {
                _previousSelectedItemInvoiceId = param.InvId;
            }

            Search();
        }

        /// <summary>
        /// Queue responses trigger a new search only while the request's status is Approved or
        /// Issued; other statuses ignore them.
        /// </summary>
        private void OnQueueResponseReceived(object sender, CustomQueueResponse queueResponse)
        {
            if (SalesInvoiceSearchRequest != null && (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Approved || SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued))
            {
                Search();
            }
        }

        /// <summary>
        /// Enabled when at least one selected invoice has a document id and the parameter entity
        /// exists and is not inactive.
        /// </summary>
        private bool CanDownloadDocuments()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null
                     && SalesInvoiceList.SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId))
                     && _parameterValue != null && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive;
        }

        private void DownloadDocuments()
        {
            // Re-checks the enable rule, because the command can run without its CanExecute being
            // re-evaluated.
            if (!CanDownloadDocuments())
            {
                return;
            }

            // Only selected invoices with a document id count toward the limit and are downloaded.
            var countDocs = SalesInvoiceList.SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId));

            // The limit is inclusive: 2000 documents proceed, while 2001 show the alert instead.
            if (countDocs <= 2000)
            {
                var folderBrowserDialog = new FolderBrowserDialog();
                var helper = new DownloadMultipleDocumentInBackgroundHelper();

                // Cancelling the folder dialog returns without queuing anything.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // Each document gets the name company id + "_" + invoice number; company "C1"
                    // and invoice "INV7" give "C1_INV7". The queue request hides downloaded
                    // documents on the UI and does not open them.
                    helper.DownloadDocumentsFromCloud(new DocumentDownloadParameters()
                    {
                        Parameters = SalesInvoiceList.SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId)).Select(y => new VoucherDocumentCount()
                        {
                            AccountingCompanyId = _parameterValue.AccountingCompanyId,
                            InvoiceDocumentId = y.InvoiceDocumentId,
                            VoucherNo = y.VoucherNumber,
                            UserDefinedFileName = _parameterValue.AccountingCompanyId + "_" + y.InvoiceNumber,
                            InvoiceDocumentEttId = y.InvoiceDocumentId,
                            DocumentEtxId = "SYST00000001"
                        }).ToList(),
                        QueueRequest = new CustomQueueRequest() { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false },
                        SelectedPath = folderBrowserDialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.Cloud,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "Vessel Sales Invoice"
                    });

                }
            }
            else
            {
                VMService.DialogService.Alert(String.Format("cannot download more than {0} documents at a time.", 2000.ToString()));
            }
        }

        public void SetSelectedItem()
        {
            // The id is compared against the list before the empty check, and both must pass. A
            // panel must also exist before the row is reselected.
            if (SalesInvoiceList != null && SalesInvoiceList.Any(x => x.InvoiceId == _previousSelectedItemInvoiceId) && !string.IsNullOrEmpty(_previousSelectedItemInvoiceId) && SideDetailsView != null)
            {
                SalesInvoiceList.SelectedItem = SalesInvoiceList.Where(x => x.InvoiceId == _previousSelectedItemInvoiceId).First();
                SideDetailsView.IsVisible = true;
                // Clearing the id stops a later, unrelated search from jumping back to this
                // invoice.
                _previousSelectedItemInvoiceId = string.Empty;
            }

            // Raised on every call, whether or not a row was reselected.
            RaiseCommandChanges();
        }

        #region ExportToExcel (Standard)

        /// <summary>
        /// Export is enabled once the invoice list holds at least one row.
        /// </summary>
        public bool CanExport(VGridView input)
        {
            return SalesInvoiceList != null && SalesInvoiceList.Any();
        }

        private async void ExportVesselSalesInvoiceList(VGridView grid)
        {
            // Stores the grid in _dataGrid, which SetCulture and the workbook build read during
            // the export.
            _dataGrid = grid;
            await ExportVesselSalesInvoiceListAsync();
        }

        private async System.Threading.Tasks.Task ExportVesselSalesInvoiceListAsync()
        {
            #region Data Processing
            // The culture is switched before the workbook is built so dates and numbers are
            // formatted in the grid's language; it is restored after the download step, also when
            // that step throws.
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Reset so the status from a previous export does not stay in the file name when no
            // status is selected now.
            _searchedStatus = string.Empty;

            if (SalesInvoiceSearchRequest != null && !string.IsNullOrWhiteSpace(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription))
            {
                _searchedStatus = SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription;
            }

            // Slashes and backslashes from the short date are replaced because they are not
            // allowed in file names. Hour, minute and second are not zero-padded, so 9:05:07 ends
            // the name with "9-5-7".
            string fileName = string.Format("VesselSalesInvoice(s)_{0}_({1})_{2} {3}-{4}-{5}",
                                            _coy_Id, _searchedStatus, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);

            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the document service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the provider's first supported extension and is appended to
            // the base name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            #endregion

            AddIsBusy();

            string path = null;
            try
            {
                // Any failure shows the error alert. Path then stays null, so neither the success
                // message nor the file open happens.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Data could not be exported.");
            }
            finally
            {
                RemoveIsBusy();

                RestoreCulture();
            }

            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Switches culture only when the grid respects its localization language and that culture
        /// differs by name from the current one. Otherwise _cultureToRestore stays null and
        /// RestoreCulture does nothing.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo newCulture = null;
                newCulture = _dataGrid.Language.GetSpecificCulture();
                if (!Thread.CurrentThread.CurrentCulture.Name.Equals(newCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = newCulture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Clearing the field after restoring means a second call does not reapply an old
            // culture.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(Telerik.Windows.Controls.RadGridView grid)
        {
            var workbook = new Workbook();
            var workSheet = workbook.Worksheets.Add();

            // Building thousands of cells would otherwise fill the undo stack to no use.
            workbook.History.IsEnabled = false; //disable undo redo stack

            // Only bound columns are exported, in their on-screen order by DisplayIndex rather
            // than declaration order.
            var columns = grid.Columns.OfType<Telerik.Windows.Controls.GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            workSheet = SpreadsheetHelper.SetWidthOfColumns(workSheet, grid.GroupDescriptors.Count, columns);

            SetFormatForColumn(workSheet, columns);

            // The data start row passed to AddDataRows is 1 when column headers are shown, and 0
            // otherwise.
            var rowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, workSheet, grid.GroupDescriptors.Count, columns);
                rowIndex = 1;
            }

            AddDataRows(workbook, workSheet, rowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Every column gets Arial, 8 pt converted by PointToPixelConverter, wrapping and a hidden
        /// state that mirrors the grid column's visibility.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
        {
            var themeFont = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themeFont);

                // The "ACCOUNT CODE" column uses the text format "@". This keeps codes such as
                // "00123" from being turned into numbers and losing leading zeros.
                if (columns[i].Header != null && columns[i].Header.ToString() == "ACCOUNT CODE")
                {
                    worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                }

                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));

                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

                var horizontalAlignment = columns[i].TextAlignment;

                // Left and Right map directly. Every other TextAlignment, such as Center or
                // Justify, becomes centered.
                if (horizontalAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (horizontalAlignment == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
        {
            // The incoming group count is overwritten with 0, so the column offset is always 0 and
            // headers start in the first column.
            numberOfGroupDescriptors = 0;
            int columnOffset = numberOfGroupDescriptors;

            // Row index 3 gets a fixed height of 60 pt.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            // The style is registered on the workbook by name, and the loop below applies it to
            // cells through that same name.
            CellStyle headerCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            headerCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerCellStyle);

            for (int x = 0; x < columns.Count; x++)
            {
                // TextBlock headers contribute their Text, other non-null headers their
                // ToString(). A null header leaves its cell empty, but the cell still gets the
                // header style.
                if (columns[x].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, columnOffset + x].SetValue((columns[x].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[x].Header != null)
                {
                    worksheet.Cells[2, columnOffset + x].SetValue(columns[x].Header.ToString());
                }

                worksheet.Cells[2, columnOffset + x].SetStyleName("GridHeaderRowStyle");
            }
        }
        #endregion ExportToExcel (Standard)
        #endregion Functions
    }
}
