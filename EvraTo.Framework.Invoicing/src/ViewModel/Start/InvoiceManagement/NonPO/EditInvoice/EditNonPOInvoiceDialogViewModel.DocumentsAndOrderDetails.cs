/*
 * Turns selected documents or dropped files into an upload file for the invoice, and checks a
 * purchase order number when it changes. MergeDocument merges the selected files into one PDF in
 * the user's application data folder, checks the result for lock, extension and size, and stores
 * its path in UploadInvoiceFileName. DropFile checks each dropped file against per-extension size
 * limits and passes the files that pass to OpenFileWithDrag through _draggedFiles. GetOrderDetails
 * rejects orders by status and then either opens comparator navigation after a confirmation or
 * checks currency before creating a PO invoice. Every AddIsBusy call is matched by a RemoveIsBusy
 * in a finally block, so the busy indicator is released even when a step fails.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using EvraTo.Framework.Common.Model;
using System.IO;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Handles the selected documents: Identifier is used as a source file path for the merge,
        /// and Description gives the merged file its base name.
        /// </summary>
        async void MergeDocument(List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> selectedItems)
        {
            // _documentPath is rebuilt from scratch on every call, so earlier selections never
            // carry over into a new merge.
            if (_documentPath == null)
            {
                _documentPath = new List<DataServices.Shared.Contracts.Common.Lookup>();
            }
            if (_documentPath.Any())
            {
                _documentPath.Clear();
            }
            if (selectedItems != null && selectedItems.Any())
            {
                // Copies each selected item into a new Lookup, so later clearing of _documentPath
                // leaves the caller's list untouched.
                _documentPath.AddRange(selectedItems.Select(x => new DataServices.Shared.Contracts.Common.Lookup() { Identifier = x.Identifier, Description = x.Description }).ToList());
            }
            // With a null or empty selection nothing further happens and _documentPath stays
            // empty.
            if (_documentPath != null && _documentPath.Any())
            {
                string encryptedFilePath = "";
                // This outer busy count is released by the finally block after the background
                // work; the inner one is released inside the task.
                AddIsBusy();
                try
                {
                    // The delete, merge and save run on a thread-pool thread, and errors are
                    // reported with AlertOnUI from there.
                    await Task.Run(() =>
                    {
                        string appData = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

                        try
                        {
                            // Removes the previous upload file before producing a new merged one;
                            // any error while deleting is ignored and the merge goes ahead.
                            if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && File.Exists(UploadInvoiceFileName))
                            {
                                File.Delete(UploadInvoiceFileName);
                            }
                        }
                        catch (Exception)
                        {

                        }

                        string mergedFileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // Names the output after the first document, for example Description
                            // "Inv1" gives "Inv1_MergedVessel.pdf".
                            mergedFileName = _documentPath.FirstOrDefault().Description + "_MergedVessel.pdf";
                        }

                        // The name may gain a numeric suffix if a file with that name already
                        // exists; see GetNextFileName.
                        string documentName = GetNextFileName(mergedFileName);
                        encryptedFilePath = Path.Combine(appData, documentName);
                        AddIsBusy();
                        try
                        {
                            try
                            {
                                {
                                    // Merges the files in selection order, using each Identifier
                                    // as a path.
                                    PdfDocumentBase doc = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                                    // create file                                        
                                    doc.Save(encryptedFilePath, FileFormat.PDF);
                                    // The document is closed and then disposed after saving.
                                    doc.Close();
                                    doc.Dispose();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Clearing the path sends control to the else branch below after
                                // the await, which clears UploadInvoiceFileName and the selection.
                                encryptedFilePath = "";
                                VMService.DialogService.AlertOnUI(MessageType.Error, EvraTo.Framework.Common.Module.Model.SharedFunctions.GetSpirePdfMergeExceptionMessage(ex));
                            }
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception ex)
                {
                }
                finally
                {

                    RemoveIsBusy();
                }
                // Validation only runs when the merge produced a file that exists on disk.
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    string attachmentUploadFilefilter = "";
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                    {
                        foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                        {
                            // Builds a file-dialog filter; entries "PDF"/".pdf" and "Image"/".png"
                            // give "PDF|*.pdf|Image|*.png|", and the trim removes the trailing
                            // pipe.
                            attachmentUploadFilefilter += item.DetName + "|*" + item.DetExtension + "|";
                        }
                        attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                    }
                    FileDialogParameters parameters = new FileDialogParameters(true)
                    {
                        Filter = attachmentUploadFilefilter,
                        Title = "Open",
                        Multiselect = true
                    };
                    var invalidReason = string.Empty;
                    var validFileNames = new List<string>();
                    var isValid = true;
                    // FileName is pointed at the merged file so IsFileinUse and
                    // ValidateSelectedFileForExtension are called for it.
                    parameters.FileName = encryptedFilePath;
                    // A non-empty message from IsFileinUse becomes the whole error, and the
                    // extension and size checks are skipped.
                    var fileValidateMessage = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        var extension = Path.GetExtension(parameters.FileName);
                        if (string.IsNullOrEmpty(extension) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason = invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }

                        var fileInfo = new FileInfo(encryptedFilePath);
                        // Bytes are converted to megabytes, for example 5,242,880 bytes gives 5.0;
                        // here the limit is a fixed 10 MB, unlike the per-extension limit used for
                        // dropped files.
                        var size = fileInfo.Length / (1024 * 1024.0);
                        if (size > 10)
                        {
                            invalidReason = invalidReason + string.Format("File {0} is greater than {1} MB!", encryptedFilePath, 10) + Environment.NewLine;
                            isValid = false;
                        }
                        else
                        {
                            if (size <= 0)
                            {
                                invalidReason = invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) + Environment.NewLine;
                                isValid = false;
                            }
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }
                    // The upload file is cleared first and set again only if every check passed,
                    // so a rejected merge never stays selected.
                    UploadInvoiceFileName = null;
                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }
                    if (isValid)
                    {
                        UploadInvoiceFileName = encryptedFilePath;
                    }
                }
                else
                {
                    // Reached when the merge failed or no file was written; both the upload file
                    // and the selection are reset.
                    UploadInvoiceFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }

        }
        /// <summary>
        /// Returns a name not taken on disk by adding or raising a counter before the extension: if
        /// "a.pdf" exists it tries "a(1).pdf", then "a(2).pdf", and so on.
        /// </summary>
        string GetNextFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            int i = 0;
            // Existence is checked for the name exactly as passed in.
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + (++i) + ")" + extension);
                else
                    fileName = fileName.Replace("(" + i + ")" + extension, "(" + (++i) + ")" + extension);
            }
            return fileName;
        }

        /// <summary>
        /// Accepts every drag; filtering happens in DropFile.
        /// </summary>
        public bool CanDropFile(DragEventArgs drag)
        {
            return true;
        }
        /// <summary>
        /// Rebuilds _draggedFiles from the dropped entries that pass the lock, extension and size
        /// checks, then opens them.
        /// </summary>
        private void DropFile(DragEventArgs drgevent)
        {
            if (_draggedFiles == null)
            {
                _draggedFiles = new List<Lookup>();
            }
            if (_draggedFiles != null && _draggedFiles.Any())
            {
                _draggedFiles.Clear();
            }
            // Marks the event handled before any check, so other handlers do not process the drop.
            drgevent.Handled = true;

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only file-drop data is handled; other drag formats leave _draggedFiles empty.
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

                var attachmentUploadFilefilter = string.Empty;
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    foreach (CloudEntityExtensionDetail item in _cloudEntityExtensionDetails)
                    {
                        attachmentUploadFilefilter += item.DetName + "|*" + item.DetExtension + "|";
                    }
                    attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
                }
                FileDialogParameters parameters = new FileDialogParameters(true)
                {
                    Filter = attachmentUploadFilefilter,
                    Title = "Open",
                    Multiselect = true
                };
                // FileNames holds the whole drop, while FileName is reassigned for every entry
                // before IsFileinUse and ValidateSelectedFileForExtension are called.
                parameters.FileNames = files;

                var invalidReason = string.Empty;

                var validFileNames = new List<string>();
                foreach (var fileName in files)
                {
                    var isValidFile = true;
                    parameters.FileName = fileName;
                    var fileValidateMessage = parameters.IsFileinUse();

                    // The size is read before the lock check; an entry that is not an existing
                    // file, such as a folder, is given a size of zero.
                    var fileInfo = new FileInfo(fileName);
                    var size = fileInfo.Exists ? fileInfo.Length / (1024 * 1024.0) : 0;
                    // Default limit in megabytes, used when no extension detail matches the file.
                    double maxUploadSize = 10.0;


                    // Matches the extension without regard to case; FileInfo.Extension includes
                    // the dot, so a detail stored as ".pdf" matches "Scan.PDF".
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()))
                    {
                        var currentEntityExtensionDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower());
                        if (currentEntityExtensionDetail != null)
                        {
                            // CteMaxUploadSize is in bytes, so 2,097,152 gives a limit of 2.0 MB.
                            maxUploadSize = currentEntityExtensionDetail.CteMaxUploadSize / (1024 * 1024.0);
                        }
                    }
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        var extension = Path.GetExtension(parameters.FileName);
                        if (string.IsNullOrEmpty(extension) || !parameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason = invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                            isValidFile = false;
                        }

                        if (size > maxUploadSize)
                        {
                            // The limit is rounded to two decimals for the message, for example
                            // 1.5 MB.
                            invalidReason = invalidReason + string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(maxUploadSize, 2)) + Environment.NewLine;
                            isValidFile = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason = invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
                            isValidFile = false;
                        }
                    }
                    else
                    {
                        // A lock message from IsFileinUse replaces the other checks for this file.
                        invalidReason += fileValidateMessage;
                        isValidFile = false;
                    }

                    if (isValidFile)
                    {
                        validFileNames.Add(fileName);
                    }
                }

                // All problems from the drop are collected and shown in one alert, while valid
                // files still go on.
                if (!string.IsNullOrWhiteSpace(invalidReason))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                }

                if (validFileNames != null && validFileNames.Any())
                {
                    if (_draggedFiles == null)
                    {
                        _draggedFiles = new List<Lookup>();
                    }
                    // Each valid path becomes a Lookup with the full path as Identifier and the
                    // bare name as Description, for example "C:\Docs\inv.pdf" gives "inv".
                    _draggedFiles.AddRange(validFileNames.Select(x => new Lookup() { Identifier = x, Description = Path.GetFileNameWithoutExtension(x) }).ToList());
                    OpenFileWithDrag(true);
                }
            }

        }

        async Task OnPurchaseOrderChanged()
        {
            // The previous token is released without being cancelled, so a lookup for an earlier
            // order number is not cancelled when the number changes again.
            ReleaseCurrentCancelationToken();
            // A new token is created for this lookup and passed to the order-details request.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            await GetOrderDetails(cancelToken);
        }
        /// <summary>
        /// Loads order details for the current company and order number and decides whether a PO
        /// invoice can be created for it.
        /// </summary>
        async Task GetOrderDetails(CancellationToken cancelToken)
        {
            DataServices.Shared.Contracts.Purchasing.CreateInvoiceOrderDetails CreateInvoiceOrderDetails = null;
            AddIsBusy();
            try
            {
            // With no company or no order number nothing is requested; only the busy count is
            // added and removed.
            if (!string.IsNullOrEmpty(InvoiceHeader.CoyId) && !string.IsNullOrEmpty(OrderNumber))
            {
                try
                {
                    CreateInvoiceOrderDetails = await VMService.DataService.PurchasingDataserviceAPI.GetOrderDetailsToCreateInvoice(new Common.Model.Purchasing.GetOrderDetailsToCreateInvoiceRequest()
                    {
                        AccountingCompanyId = InvoiceHeader.CoyId,
                        OrderNumber = OrderNumber
                    }, cancelToken);
                }
                catch (OperationCanceledException ex)
                {
                    // A cancelled request ends the method quietly; the finally block still
                    // releases the busy count.
                    return;
                }
                // Rejects the order when no details came back or its status is OrderIssued,
                // Cancelled or Revised.
                if (!(CreateInvoiceOrderDetails != null && CreateInvoiceOrderDetails.OrderStatus != DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.OrderIssued &&
                                CreateInvoiceOrderDetails.OrderStatus != DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Cancelled)
                              || CreateInvoiceOrderDetails.OrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Revised)
                {
                    VMService.DialogService.Alert(string.Format("Invalid PO Number {0} - {1}.", InvoiceHeader.CoyId, OrderNumber));
                    // Clearing OrderNumber removes the rejected value so the user must enter
                    // another.
                    OrderNumber = null;
                }
                else
                {
                    // The freight flag is forwarded either to the navigation parameters or to
                    // CreatePOInvoiceInComparator.
                    bool isFreightOrder = CreateInvoiceOrderDetails.OrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Freight;
                    // Without an order currency neither branch runs and OrderNumber is left as
                    // entered.
                    if (!string.IsNullOrEmpty(CreateInvoiceOrderDetails.PurchaseOrderCurrency))
                    {
                        // When invoices are created in the approval flow, the user must confirm a
                        // switch to comparator mode before navigating.
                        if (_isInvoiceCreatedInInvoiceApprovalEnabled)
                        {
                            DialogParameters dialogParameters = new DialogParameters
                            {
                                CancelButtonContent = "No",
                                OkButtonContent = "Yes",
                                Content = (InvoiceHeader != null && InvoiceHeader.IsNew) ||
                                                InvoiceHeader.CurId == CreateInvoiceOrderDetails.PurchaseOrderCurrency ? "Data entry will switch to Comparator mode.\nAre you sure you want to continue?" :
                                                $"Data entry will switch to Comparator mode.\nOrder currency \'{CreateInvoiceOrderDetails.PurchaseOrderCurrency}\' is different from invoice currency \'{InvoiceHeader.CurId}\'.\nAre you sure you want to continue?",
                                Closed = (response) =>
                                {
                                    // Used as a sign factor so a credit note sends a negative
                                    // amount, for example a total of 250 becomes -250.
                                    int i = -1;
                                    if (response.HasValue && response.Value)
                                    {
                                        // Registers CloseDialogView for bool messages on this
                                        // navigation context before navigating.
                                        Messenger.Default.Register<bool>(this, NavigationContext.ID, CloseDialogView);
                                        // For a new invoice (empty InhId) every invoice-specific
                                        // value is sent as null.
                                        var navigationParameters = new Dictionary<string, object>()
                                        {
                                            { "CoyId", InvoiceHeader.CoyId },
                                            { "OrderNumber", OrderNumber },
                                            { "IsFromFinanceModule", true },
                                            { "JournalTypeIsCreditInvoice", IsCreditNote },
                                            { "InvoiceId", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.InhId : null },
                                            { "InvoiceDate", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.InhDateSupInv : null },
                                            { "InvoiceVoucher", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.InhVoucher : null },
                                            { "SuuplierReferenceNumber", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.InhSupInv : null },
                                            { "DocumentId", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.InhIndid : null },
                                            { "InvoiceCurrency", !string.IsNullOrEmpty(InvoiceHeader.InhId) ? InvoiceHeader.CurId : null },
                                            { "Amount", string.IsNullOrEmpty(InvoiceHeader.InhId) ? null : !IsCreditNote ? InvoiceHeader.InhTotalCurr : i * InvoiceHeader.InhTotalCurr }
                                        };
                                        // SupplierId and IsFreightOrder are added only for an
                                        // existing invoice, while SupplierName is always present
                                        // and is null for a new one.
                                        if (!string.IsNullOrEmpty(InvoiceHeader.InhId))
                                        {
                                            navigationParameters.Add("SupplierId", !string.IsNullOrEmpty(InvoiceHeader.InhId) && SupplierLookup != null && SupplierLookup.SelectedItem != null && SupplierLookup.SelectedItem.Entity != null && !string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId) ? SupplierLookup.SelectedItem.Entity.CompanyId : null);
                                        }
                                        navigationParameters.Add("SupplierName", !string.IsNullOrEmpty(InvoiceHeader.InhId) && SupplierLookup != null && SupplierLookup.SelectedItem != null && SupplierLookup.SelectedItem.Entity != null && !string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyName) ? SupplierLookup.SelectedItem.Entity.CompanyName : null);
                                        if (!string.IsNullOrEmpty(InvoiceHeader.InhId))
                                        {
                                            navigationParameters.Add("IsFreightOrder", isFreightOrder);
                                        }
                                        VMService.ModuleNavigationService.Common.VesselOrderCreateInvoiceManually(NavigationContext, navigationParameters);
                                    }
                                    // Runs for both answers, so the order number is cleared
                                    // whether or not the user continued.
                                    OrderNumber = null;
                                }
                            };
                            // Shows the confirmation; the Closed callback above runs with the
                            // user's answer.
                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            // Compares the order's SupplierCurrency with the invoice currency; on
                            // a mismatch an error is shown and the order number is cleared.
                            if (CreateInvoiceOrderDetails.SupplierCurrency != InvoiceHeader.CurId)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, $"Order currency \'{CreateInvoiceOrderDetails.PurchaseOrderCurrency} and {(IsCreditNote ? "Credit note" : "Invoice")} currency \'{InvoiceHeader.CurId}\' mismatch.\nCannot create PO invoice.");
                                OrderNumber = null;
                            }
                            else
                            {
                                // Currencies agree, so the PO invoice is created in the
                                // comparator, with the freight flag.
                                CreatePOInvoiceInComparator(isFreightOrder);
                            }
                        }
                    }
                }
            }
            }
            finally
            {
                // Runs on every exit path, including an early return after cancellation.
                RemoveIsBusy();
            }
        }
    }
}
