/*
 * Runs the actions offered for the selected sales invoices: previewing a draft document, queuing a
 * print request, opening summary dialogs, enabling AP invoice creation and exporting the grid to
 * Excel. Most methods read SalesInvoiceList.SelectedItems together with the current search
 * request's Status, and that pair decides which check, dialog or path applies. Service calls sit
 * between AddIsBusy and RemoveIsBusy so the busy indicator is cleared even when the call fails.
 * Changes that alter invoices are followed by Search to reload the list, and RefreshInvoiceList
 * can first record an invoice id to select afterwards. RaiseCommandChanges makes bound commands
 * re-query their can-execute methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Unity;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        #region Methods

        /// <summary>
        /// Builds the preview request from the first selected item only, with the watermark fixed
        /// to "Draft", and passes it to the preview view under the key "DocumentRequest".
        /// </summary>
        private void PreviewDocumentDocument()
        {
            Dictionary<string, dynamic> parameters = new Dictionary<string, dynamic>()
            {
                {
                    "DocumentRequest", new EntityInvoiceDocumentRequest()
                    {
                        CoyId = SalesInvoiceList.SelectedItems.FirstOrDefault().AccountingCompanyId,
                        Watermark = "Draft",
                        InvoiceId = SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceId,
                        ReportFileName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.Invoice),
                       
                    }
                },
            };
            VMService.ModuleNavigationService.SalesInvoicing.SalesInvoicePreviewDocumentView(NavigationContext, parameters);
        }

        /// <summary>
        /// Queues a server-side print of the first selected invoice with the given watermark. The
        /// returned request id is kept in ReportRequestId, and only a non-blank id counts as
        /// success.
        /// </summary>
        private async void PrintReport(string watermark)
        {
            AddIsBusy();
            // The token comes from CreateCurrentCancelationToken, so a cancelled request ends in
            // the catch below with no alert shown.
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var service = VMService.DataService.AccountsServiceCoreAPI;
                var con = new EntityInvoiceDocumentRequest()
                {
                    CoyId = SalesInvoiceList.SelectedItems.FirstOrDefault().AccountingCompanyId,
                    Watermark = watermark,
                    InvoiceId = SalesInvoiceList.SelectedItems.FirstOrDefault().InvoiceId,
                    ReportFileName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ReportMaster.Invoice)
                };
                ReportRequestId = await service.PrintEntitySalesInvoiceRequest(con, token);
            }
            catch (OperationCanceledException)
            {
                // Returning here still runs the finally block, so the busy counter added above is
                // always removed.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the finally block only when the request completed; a cancelled request
            // returns from the catch block above.
            if (!string.IsNullOrWhiteSpace(ReportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                // The id is handed to whichever component handles queued requests, which downloads
                // the document once the queue has generated it.
                SendRequestMessenger(ReportRequestId);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
            }
        }

        /// <summary>
        /// Sending messenger to download document after generation in queue
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            // MvvmLight delivers a message sent with a token only to recipients registered with
            // the same token, so NavigationContext.ID limits this message to listeners in the same
            // navigation context. The flags ask for the file to be opened and for a downloaded
            // message, with the given success text.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest() { RequestId = reportRequestId, OpenDownloadedFile = true, ShowFileDownloadedMessage = true, SuccessMessage = "Report generated successfully." }, ChangeTypes.Update, NavigationContext.ID));
        }

        /// <summary>
        /// True only for exactly one selected invoice; a null list or a null selection collection
        /// gives false.
        /// </summary>
        private bool CanPreviewInvoiceDocument()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Under ToBeApproved a memo needs exactly one selected item, and under any other status
        /// any non-empty selection is enough. For example, three selected items give false under
        /// ToBeApproved and true otherwise.
        /// </summary>
        private bool CanCreateMemo()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null)
            {
                if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.ToBeApproved)
                {
                    return SalesInvoiceList.SelectedItems.Count == 1;
                }

                return SalesInvoiceList.SelectedItems.Any();
            }

            return false;
        }

        private bool CanShowAttachments()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1;
        }

        private bool CanShowInvoiceSummary()
        {
            // Requires SelectedItem as well as a selection count of one, because
            // ShowInvoiceSummary reads its fields.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItem != null && SalesInvoiceList.SelectedItems.Count() == 1;
        }

        /// <summary>
        /// Does nothing while no search request is set. ToBeApproved rows open the AR invoice
        /// dialog keyed by voucher number and AR header id, and other statuses open the sales
        /// invoice detail dialog.
        /// </summary>
        private void ShowInvoiceSummary()
        {
            if (_salesInvoiceSearchRequest != null)
            {
                if (_salesInvoiceSearchRequest.Status == SalesInvoiceStatus.ToBeApproved)
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, SalesInvoiceList.SelectedItem.AccountingCompanyId, SalesInvoiceList.SelectedItem.VoucherNumber, SalesInvoiceList.SelectedItem.ARInvoiceHeaderId);
                }
                else
                {
                    // The final argument is true for every status except ToOmit.
                    VMService.ModuleNavigationService.SalesInvoicing.EntitySalesInvoiceDetailsDialog(NavigationContext, SalesInvoiceList.SelectedItem.InvoiceId, SalesInvoiceList.SelectedItem.AccountingCompanyId, _salesInvoiceSearchRequest.Status !=  SalesInvoiceStatus.ToOmit);
                }
            }
        }

        /// <summary>
        /// Acts only under ToBeApproved with a non-null row, and takes the company id from the
        /// search request rather than from the row.
        /// </summary>
        private void ShowInvoiceSummaryByVoucher(SalesInvoiceSearchDetailViewModel para)
        {
            if (_salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status == SalesInvoiceStatus.ToBeApproved && para != null)
            {
                VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, _salesInvoiceSearchRequest.AccountingCompanyId, para.VoucherNumber, para.ARInvoiceHeaderId);
            }
        }

        /// <summary>
        /// With one selected item, the security key for that item's kind (credit note or invoice)
        /// must grant permission, and the row must be CanEnableAP with a blank PO number. With
        /// several items, only the row conditions are checked here, and permissions are resolved in
        /// EnableCreateAPInvoice.
        /// </summary>
        private bool CanEnableCreateAPInvoice()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
            {
                return (SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice
                            ? VMService.ModuleService.GetSecurityKey("SalesInvoicing",
                                        "5F7F9B14-0372-4B18-9750-4710D0C93FBA")
                                    .Permission
                            : VMService.ModuleService.GetSecurityKey("SalesInvoicing",
                                "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission) &&
                       SalesInvoiceList.SelectedItems.All(x => x.APEnable == APEnableEnum.CanEnableAP && string.IsNullOrWhiteSpace(x.PONumber));
            }
            else if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0)
            {
                // For example, two rows that are both CanEnableAP with empty PONumber give true,
                // while one row with a PO number makes the whole result false.
                return SalesInvoiceList.SelectedItems.All(x => x.APEnable == APEnableEnum.CanEnableAP && string.IsNullOrWhiteSpace(x.PONumber));
            }
            return false;
        }

        /// <summary>
        /// Repeats the can-execute test first, then either updates the attribute directly or asks
        /// whether to keep only the kinds the user is permitted to handle.
        /// </summary>
        private async void EnableCreateAPInvoice()
        {
            if (CanEnableCreateAPInvoice())
            {
                bool creditNotePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
                bool invoicePermission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission;
                // These flags describe the whole selection and are captured by the dialog callback
                // below, so they keep their values from before any selection change.
                bool isAnyInvoice = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice == false);
                bool isAnyCreditNote = SalesInvoiceList.SelectedItems.ToList().Any(x => x.IsCreditInvoice == true);
                // The dialog is only built here; it is shown solely in the else branch at the end.
                DialogParameters dialogParametersForPermissions = new DialogParameters()
                {
                    Content = "The selected items include both invoices and credit notes. You do not have the permission of enabling AP for both. " +
                              "Do you want to attach only what you have permission for?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async returnValue =>
                    {
                        // Only an explicit true result (Yes) continues; No or closing the dialog
                        // leaves the selection and data unchanged.
                        if (Equals(returnValue, true))
                        {
                            List<SalesInvoiceSearchDetailViewModel> salesSelectedItemsList = null;
                            // Invoices win: if the user holds the invoice permission and any
                            // invoices are selected, only invoices are kept, even when credit
                            // notes are also permitted. Credit notes are kept only when that first
                            // case fails.
                            if (isAnyInvoice && invoicePermission) salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice == false).ToList();
                            else if (creditNotePermission && isAnyCreditNote) salesSelectedItemsList = SalesInvoiceList.SelectedItems.Where(x => x.IsCreditInvoice).ToList();

                            // Null means no selected kind is permitted, so the dialog closes
                            // without any update.
                            if (salesSelectedItemsList == null)
                            {
                                return;
                            }

                            // The selection is replaced in place with the permitted items, and
                            // MarkSelectedItems is then applied to the new set before the update
                            // and reload.
                            SalesInvoiceList.SelectedItems.Clear();
                            foreach (SalesInvoiceSearchDetailViewModel item in salesSelectedItemsList)
                            {
                                SalesInvoiceList.SelectedItems.Add(item);
                            }
                            SalesInvoiceList.MarkSelectedItems(SalesInvoiceList.SelectedItems);
                            await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.IsAttachedToAP);
                            Search();
                        }
                    }
                };

                // Goes straight to the update when the selection holds only one kind and the user
                // has that permission, or holds both kinds and the user has both permissions. For
                // example, two invoices plus one credit note with only the invoice permission
                // fails every branch, so the dialog appears, and Yes keeps the two invoices.
                if ((SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null &&
                    SalesInvoiceList.SelectedItems.Count > 0 &&
                    ((invoicePermission && isAnyInvoice && !isAnyCreditNote) ||
                    (creditNotePermission && isAnyCreditNote && !isAnyInvoice))) ||
                    (creditNotePermission && isAnyCreditNote && invoicePermission && isAnyInvoice))
                {
                    await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.IsAttachedToAP);
                    Search();
                }
                else
                {
                    // This branch is also reached when the selection holds a single kind the user
                    // lacks permission for; Yes then finds nothing to keep and returns.
                    VMService.DialogService.Confirm(dialogParametersForPermissions);
                }
            }
        }

        /// <summary>
        /// Exporting all DATA to Excel.
        /// </summary>
        private async void ExportSalesInvoice()
        {
            // Export runs only when a search request exists and Parameter is the
            // accounting-company preview model, whose company id goes into the file name.
            if (_salesInvoiceSearchRequest != null && Parameter is SalesInvoicingAccountingCompanyPreviewViewModel)
            {
                // Waits for paging to finish so every row is exported; an empty list may be
                // exported at once. A busy or partly loaded list gets a warning instead.
                if (SalesInvoiceList != null && !SalesInvoiceList.IsBusy && (SalesInvoiceList.IsAllPagesLoaded || !SalesInvoiceList.Any()))
                {
                    await ExportSalesInvoicesListAsync();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please wait for all data to be loaded for Export.");
                    return;
                }
            }
        }

        private async Task ExportSalesInvoicesListAsync()
        {
            // The XLSX provider also supplies the file extension, taken from the first entry of
            // SupportedExtensions.
            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            // Example name: "SalesInvoice(s)_12_(Draft)_01-02-2024 9-5-7". Hour, minute and second
            // are not zero-padded, and the short date follows the current culture, with '/' and
            // '\' turned into '-'.
            string fileName = string.Format("SalesInvoice(s)_{0}_({1})_{2} {3}-{4}-{5}", (Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId, EnumsHelper.GetDescription(_salesInvoiceSearchRequest.Status),
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The workbook is written to memory and the stream is rewound to the start before
            // download, so the reader gets the whole file.
            Stream stream = new MemoryStream();
            // Only bound columns take part in the export; other column types are left out.
            IList<GridViewBoundColumnBase> columns = _dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (_salesInvoiceSearchRequest.Status == SalesInvoiceStatus.ToBeApproved)
            {
                // Under ToBeApproved the first bound column is dropped from the export.
                columns.Remove(columns.First());
            }

            // The sheet title combines the company short name with the status description.
            Workbook workbook = Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(_dataGrid, string.Format("SALES INVOICES  -  {0} - {1}", _coyIdShortName, EnumsHelper.GetDescription(_salesInvoiceSearchRequest.Status)), columns);

            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = $"{fileName}{formatProvider.SupportedExtensions.First()}"
            };
            // The busy indicator covers only the download call.
            AddIsBusy();
            string path = null;
            try
            {
                // Any exception from the download leaves path null, so neither the success alert
                // nor the file opening below runs.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                // The downloaded file path is passed to Process.Start.
                Process.Start(path);
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// Raises CanExecuteChanged on each command that has been created; null commands are
        /// skipped, so this can be called before all of them exist.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ShowAttachmentsCommand != null)
            {
                ShowAttachmentsCommand.RaiseCanExecuteChanged();
            }

            if (EditInvoiceCommand != null)
            {
                EditInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (ScheduleInvoiceCommand != null)
            {
                ScheduleInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (DeleteInvoiceCommand != null)
            {
                DeleteInvoiceCommand.RaiseCanExecuteChanged();
            }


            if (RequestApprovalCommand != null)
            {
                RequestApprovalCommand.RaiseCanExecuteChanged();
            }

            if (IssueCommand != null)
            {
                IssueCommand.RaiseCanExecuteChanged();
            }

            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }

            if (DisapproveInvoiceCommand != null)
            {
                DisapproveInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (CopyInvoiceCommand != null)
            {
                CopyInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (AttachToEmailCommand != null)
            {
                AttachToEmailCommand.RaiseCanExecuteChanged();
            }

            if (DownloadInvoiceDocumentCommand != null)
            {
                DownloadInvoiceDocumentCommand.RaiseCanExecuteChanged();
            }

            if (PreviewInvoiceCommand != null)
            {
                PreviewInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (InvoiceSummaryCommand != null)
            {
                InvoiceSummaryCommand.RaiseCanExecuteChanged();
            }

            if (CreateMemoCommand != null)
            {
                // The null test uses the CreateMemoCommand property while the raise goes through
                // the _createMemoCommand field.
                _createMemoCommand.RaiseCanExecuteChanged();
            }

            if (EnableCreateAPInvoiceCommand != null)
            {
                EnableCreateAPInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (ExportInvoicesCommand != null)
            {
                ExportInvoicesCommand.RaiseCanExecuteChanged();
            } 
            if (ReverseAndCreditNoteCommand != null)
            {
                ReverseAndCreditNoteCommand.RaiseCanExecuteChanged();
            }
            // These last three commands are reached through their backing fields rather than
            // through properties.
            if (_downloadDocumentsCommand != null)
            {
                _downloadDocumentsCommand.RaiseCanExecuteChanged();
            }
            if (_previewDocumentCommand != null)
            {
                _previewDocumentCommand.RaiseCanExecuteChanged();
            }
            if (_regenerateDocCommand != null)
            {
                _regenerateDocCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Records the invoice to reselect, and whether to show its attachments, only when the
        /// invoice has an id, asks for selection and the list exists. Search runs in every case,
        /// including a null invoice, so the list always reloads.
        /// </summary>
        public void RefreshInvoiceList(SalesInvoiceHeaderWrapperViewModel invoice)
        {
            if (invoice != null && !string.IsNullOrWhiteSpace(invoice.InvoiceId) && invoice.SetSelectedItem && SalesInvoiceList != null)
            {
                _invoiceIdToBeSelected = invoice.InvoiceId;
                _showAttachments = invoice.ShowAttachments;
            }
            Search();
        }
        #endregion

    }
}
