/*
 * Handles saving of a non-PO invoice edited in this dialog, along with uploading, downloading and
 * checking its attached document. Save checks that the chosen upload file is free and that no
 * detail row is being edited, and may ask for confirmation first. SaveConfirmation then runs
 * header, dialog and line validation and the duplicate invoice number check before
 * SaveNonPOInvoice posts the entity. After a successful save, UploadDocument sends the chosen file
 * to cloud storage, and SendSaveResult notifies listeners through the default messenger. Save and
 * the duplicate check each replace the shared current cancellation token, and server calls are
 * wrapped in AddIsBusy/RemoveIsBusy pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Methods

        /// <summary>
        /// Entry point of the save flow. A non-empty strMessage (the file-in-use text) stops the
        /// save and is shown to the user; otherwise the flow goes through the edit-mode and
        /// master-invoice checks before SaveConfirmation.
        /// </summary>
        private void Save()
        {
            string strMessage = string.Empty;
            // The in-use check runs only when a file was chosen for upload; with no file,
            // strMessage stays empty and the save goes ahead.
            if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
            {
                string strExtensionFilter = "";
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    foreach (CloudEntityExtensionDetail extdetail in _cloudEntityExtensionDetails)
                    {

                        // Builds file-dialog filter pairs, e.g. entries ("PDF", ".pdf") and
                        // ("Images", ".png") give "PDF|*.pdf|Images|*.png|", and the trailing
                        // separator is trimmed below.
                        strExtensionFilter += extdetail.DetName + "|*" + extdetail.DetExtension + "|";
                    }
                    strExtensionFilter = strExtensionFilter.Trim('|');
                }
                var dlgOpenFile = new FileDialogParameters(true)
                {
                    Filter = strExtensionFilter,
                    Title = "Open",
                    Multiselect = false
                };
                if (dlgOpenFile != null)
                {
                    dlgOpenFile.FileName = _uploadInvoiceFileName;
                    // IsFileinUse returns a message when the file can't be used, or an empty value
                    // when it can, which is what the check below relies on.
                    strMessage = dlgOpenFile.IsFileinUse();
                    dlgOpenFile = null;
                }
            }
            if (string.IsNullOrEmpty(strMessage))
            {
                // An uncommitted detail row would not be in the posted data, so the save is
                // refused until the row is committed.
                if (InvoiceHeader.InvoiceDetails.IsInEditMode)
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Commit invoice detail row before save.");
                else if ((_groupApprovalStatus == InvoiceApprovalStatus.Confirmed || _groupApprovalStatus == InvoiceApprovalStatus.PartiallyConfirmed) && _originalRecordsCount != InvoiceHeader.InvoiceDetails.Count)
                    VMService.DialogService.Confirm("The invoice you are changing is a master invoice. If it is changed, its entire group of invoices will have to be coded individually. Do you wish to proceed?", SaveConfirmation);
                else
                    SaveConfirmation(true);
            }
            else
            {
                VMService.DialogService.Alert(strMessage);
            }
        }

        /// <summary>
        /// Continuation of Save, called directly or as the confirm dialog's callback; a null or
        /// false reply (dialog dismissed or "No") does nothing.
        /// </summary>
        private async void SaveConfirmation(bool? reply)
        {
            if (reply.HasValue && reply.Value)
            {
                // Validation rules are added once, on the first save attempt, and the flag stops
                // them being added again on later attempts.
                if (this._addValidationRules)
                {
                    this.AddValidationRules();
                    this._addValidationRules = false;
                }

                if (this.InvoiceHeader != null)
                {
                    var linelevelValid = true;
                    if (IsGenerateCashInvoice)
                    {
                        if (InvoiceHeader.InvoiceDetails.Any())
                        {
                            // Every line is validated, not just up to the first failure, because
                            // Validate() is called before the && so each line shows its own
                            // errors.
                            foreach (EditInvoiceDetailViewModel line in InvoiceHeader.InvoiceDetails)
                            {
                                linelevelValid = line.Validate() && linelevelValid;
                            }
                        }
                    }
                    // The single & makes both the header's and the dialog's Validate run, so
                    // errors from both appear at once.
                    if (InvoiceHeader.Validate() & Validate())
                    { 
                        if (IsGenerateCashInvoice == true && InvoiceHeader.InvoiceDetails.Any())
                        {
                            if(linelevelValid == false)
                            {
                                // For cash invoices, any invalid detail line stops the save here,
                                // after header and dialog errors have been shown.
                                return; 
                            }
                        }
                        #region Validation

                        if (!InvoiceHeader.InvoiceDetails.Any())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "{0} detail line(s) is missing.");
                            return;
                        }

                        // A non-empty message means the number already exists for this company and
                        // supplier; it is shown on the header and the invoice number is cleared so
                        // the user must enter another.
                        var duplicateInvoiceNumberErrorMessage = await ValidateForDuplicateInvoiceNumber();
                        if (!string.IsNullOrWhiteSpace(duplicateInvoiceNumberErrorMessage))
                        {
                            InvoiceHeader.DuplicateInvoiceMessage = duplicateInvoiceNumberErrorMessage;
                            InvoiceHeader.InhSupInv = null;
                            return;
                        }

                        if (!string.IsNullOrWhiteSpace(InvoiceHeader.DuplicateInvoiceMessage))
                        {
                            // Clears a message left over from an earlier failed attempt once the
                            // number passes the check.
                            InvoiceHeader.DuplicateInvoiceMessage = null;
                        }

                        #endregion Validation

                        await SaveNonPOInvoice();
                    }
                }
            }
        }
        /// <summary>
        /// Posts the invoice entity after setting its source type, line texts, project code and
        /// trimmed text fields, then reports the result. The method returns at once when an order
        /// number is set.
        /// </summary>
        private async Task SaveNonPOInvoice()
        {
            if (!string.IsNullOrEmpty(OrderNumber))
                return;

            if (IsGenerateCashInvoice)
            {
                // The source type follows the dialog mode: cash invoice, multi-invoice non-PO, or
                // a new upload. An existing invoice in neither mode keeps the AstId it already
                // has.
                InvoiceHeader.AstId = EnumsHelper.GetKeyValue(AccountsSourceType.UploadCashInvoice);
            }
            else if (IsMultiInvoiceNonPo)
            {
                InvoiceHeader.AstId = EnumsHelper.GetKeyValue(AccountsSourceType.MultiInvoiceNonPo);
                if (InvoiceHeader != null && InvoiceHeader.InvoiceDetails != null && InvoiceHeader.InvoiceDetails.Any())
                {
                    foreach (var invoiceDet in InvoiceHeader.InvoiceDetails)
                    {
                        if (invoiceDet.IsNew)
                        {
                            // New lines in multi-invoice mode get their line company id prefixed
                            // to IndText1. From 506 characters up, the last 5 characters are
                            // dropped first, e.g. a 510-character text with id "AB" becomes "AB "
                            // plus 505 characters.
                            var originalText = invoiceDet.IndText1;
                            var firstCoyId = invoiceDet.IndLineCoyId;
                            var trimmedText = string.Empty;
                            if (!string.IsNullOrEmpty(originalText) && !string.IsNullOrEmpty(firstCoyId))
                            {
                                // Check if originalText length is 506 or more to trim the last 5 characters
                                if (originalText.Length >= 500 + 3 + 3)
                                { 
                                    trimmedText = originalText.Substring(0, originalText.Length - 5);
                                    invoiceDet.IndText1 = firstCoyId + " " + trimmedText;
                                }
                                else
                                {
                                    trimmedText = firstCoyId + " " + originalText;
                                    invoiceDet.IndText1 = trimmedText;
                                }
                            }
                           
                        }
                        // Edited existing lines get the same prefix rule, but only when the text
                        // doesn't already start with the company id, so saving again doesn't add
                        // the prefix a second time.
                        if (invoiceDet.IsDirty && !invoiceDet.IsNew)
                        {
                            var originalText = invoiceDet.IndText1;
                            var firstCoyId = invoiceDet.IndLineCoyId;
                            var trimmedText = string.Empty;
                            if (!string.IsNullOrEmpty(originalText) && !string.IsNullOrEmpty(firstCoyId))
                            {
                                var newText = string.Empty;
                                // Check if originalText length is 506 or more to trim the last 5 characters
                                if (originalText.Length >= 500 + 3 + 3)
                                {
                                    trimmedText = originalText.Substring(0, originalText.Length - 5);
                                    newText = firstCoyId + " " + trimmedText;
                                }
                                else
                                {
                                    newText = firstCoyId + " " + originalText;
                                }
                                if (newText != originalText)
                                {
                                    if(!originalText.StartsWith(firstCoyId))
                                    {
                                        invoiceDet.IndText1 = newText;
                                    }
                                       
                                }
                            }
                        }
                    }
                }
            }
            else if (InvoiceHeader.IsNew)
            {
                InvoiceHeader.AstId = EnumsHelper.GetKeyValue(AccountsSourceType.UploadNonPoInvoice);
            }
            // With a project chosen, an existing first extra-info entry is updated only when it
            // already has both a company id and a voucher; when there are no entries, one is added
            // carrying just the project id.
            if (ProjectCode != null)
            {
                // If entries exist but the project id is blank, neither branch applies and the
                // extra info stays as it is.
                if (InvoiceHeader.Entity.InvoiceHDRExtraInfos.Any() && !string.IsNullOrWhiteSpace(ProjectCode.ProjectId))
                {
                    var extraInfoEntity = InvoiceHeader.Entity.InvoiceHDRExtraInfos.Select(l => l).FirstOrDefault();
                    if (extraInfoEntity.IheCoyId != null && extraInfoEntity.IheVoucher != null)
                    {
                        extraInfoEntity.PrjId = ProjectCode.ProjectId;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(ProjectCode.ProjectId))
                {
                    InvoiceHeader.Entity.InvoiceHDRExtraInfos.Add(new Contracts.Custom.Accounts.InvoiceHDRExtraInfoEntityDetail
                    {
                        PrjId = ProjectCode.ProjectId
                    });
                }
            }
            else if (InvoiceHeader.Entity.InvoiceHDRExtraInfos.Any())
            {
                var extraInfoEntity = InvoiceHeader.Entity.InvoiceHDRExtraInfos.Select(l => l).FirstOrDefault();
                if (extraInfoEntity.IheCoyId != null && extraInfoEntity.IheVoucher != null)
                {
                    extraInfoEntity.PrjId = null;
                }
            }
            var invoiceHeader = InvoiceHeader.Entity;
            // Copying to a credit note posts a new entity from CopyEntityForCreateCreditNote. The
            // project id is taken from the current extra infos before the copy (the last entry
            // wins when there are several) and attached to the copy as a new entry.
            if (_isCopyToCreditNote)
            {
                var InvoiceHDRCopyExtraInfos = new Contracts.Custom.Accounts.InvoiceHDRExtraInfoEntityDetail();
                foreach (var item in invoiceHeader.InvoiceHDRExtraInfos)
                {
                    InvoiceHDRCopyExtraInfos.PrjId = item.PrjId;
                }               
                invoiceHeader = InvoiceHeader.CopyEntityForCreateCreditNote();
                invoiceHeader.InvoiceHDRExtraInfos.Add(InvoiceHDRCopyExtraInfos);
            }
            // Trimming is applied to the entity actually posted, which is the credit-note copy
            // when copying.
            if(invoiceHeader.InhSupInv != null)
            {
                invoiceHeader.InhSupInv = invoiceHeader.InhSupInv.Trim();
            }
            if (invoiceHeader.InhText != null)
            {
                invoiceHeader.InhText = invoiceHeader.InhText.Trim();
            }

            // Any request still running on the previous token is released before a new token is
            // created for this save; ValidateForDuplicateInvoiceNumber uses the same shared token.
            base.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            PostingResult saveResult = null;
            var accCompRateApplicable =
            await IsAccountingCompanyRateApplicable(new List<string>() { InvoiceHeader.CoyId }, token);
            // The company-rate flag is true when any returned entry for the header's company is
            // applicable; a null result gives false.
            var isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(l => l.IsAccRateApplicable);
            try
            {
                // A cancelled save is caught and leaves saveResult null, so none of the result
                // handling below runs.
                saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveInvoice(new Contracts.Custom.Accounts.SaveInvoiceReq()
                {
                    EditedInvoice = invoiceHeader,
                    IsNewDocumentAttached = !string.IsNullOrWhiteSpace(_uploadInvoiceFileName),
                    IsApplicableForAccCompanyRate = isAccRateApplicable
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so the busy indicator is released whether the save succeeds,
                // throws or is cancelled.
                RemoveIsBusy();
            }
            // For cash invoices the voucher is written to the VCA line whenever a voucher number
            // comes back, before the validation errors are looked at.
            if (saveResult != null && !string.IsNullOrWhiteSpace(saveResult.VoucherNumber) && IsGenerateCashInvoice)
            {
                await SaveVoucherToVcaLine(saveResult.VoucherNumber);
            }
            // Success means the result carries an empty, non-null error list; a null list leads to
            // neither success nor error handling.
            if (saveResult != null && saveResult.ValidationErrors != null && !saveResult.ValidationErrors.Any())
            {
                if (!string.IsNullOrWhiteSpace(saveResult.InvoiceDocumentId) && !string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
                {
                    // The document is uploaded only when the server returned a document id and a
                    // file was chosen. UploadDocument is async void, so the messages below don't
                    // wait for it.
                    UploadDocument(saveResult.InvoiceDocumentId, invoiceHeader.CoyId, saveResult.VoucherNumber);
                }
                // New invoices are checked first, so a new cash invoice or credit-note copy gets
                // this "add another" prompt instead of the messages below.
                if (InvoiceHeader != null && InvoiceHeader.IsNew)
                {
                    var dialogParameters = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = string.Format("Invoice '{0}' created successfully. \nVoucher No: {1} \n\nDo you want to add another invoice?", InvoiceHeader.InhSupInv, saveResult.VoucherNumber),
                        Closed = result =>
                        {
                            // Only an explicit "No" closes the dialog; "Yes" keeps it open for
                            // another invoice.
                            if (result.HasValue && !result.Value)
                            {
                                CloseAfterSave();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else if (IsGenerateCashInvoice)
                {
                    VMService.DialogService.Alert(string.Format("{3} created successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.", InvoiceHeader.CoyId, InvoiceHeader.InhSupInv, saveResult.VoucherNumber, "Invoice"));
                    if (_refreshParent != null)
                    {
                        _refreshParent();
                    }
                    CloseAfterSave();
                }
                else if (_isCopyToCreditNote)
                {

                    // The label shown is "Credit note" or "Invoice" according to IsCreditNote, and
                    // fills every {3} placeholder in the message.
                    VMService.DialogService.Alert(string.Format("{3} created successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.", InvoiceHeader.CoyId, InvoiceHeader.InhSupInv, saveResult.VoucherNumber, IsCreditNote == true ? "Credit note" : "Invoice"));
                    SendSaveResult(saveResult);
                    CloseAfterSave();
                }
                else if (!InvoiceHeader.IsNew)
                {
                    VMService.DialogService.Alert(string.Format("{3} updated successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.", InvoiceHeader.CoyId, InvoiceHeader.InhSupInv, saveResult.VoucherNumber, IsCreditNote == true? "Credit note" : "Invoice"));
                    SendSaveResult(saveResult);
                    CloseAfterSave();
                }
                else
                {
                    CloseAfterSave();
                }
            }
            else if (saveResult != null && saveResult.ValidationErrors != null)
            {
                // Server validation errors are joined with spaces into one warning, and the dialog
                // stays open for corrections.
                var errorsToDisplay = string.Join(" ", saveResult.ValidationErrors);
                VMService.DialogService.AlertOnUI(MessageType.Warning, errorsToDisplay);
            }
        }       

        /// <summary>
        /// Asks the accounts service whether the supplier invoice number is already used for this
        /// company and supplier. Returns null when there is no header, the number is blank or the
        /// call is cancelled.
        /// </summary>
        public async Task<string> ValidateForDuplicateInvoiceNumber()
        {
            string duplicateInvoiceNumberErrorMessage = null;
            if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InhSupInv))
            {
                // The header's own id goes with the request; when copying to a credit note it is
                // null, since the copy is a new record.
                var invoiceHeaderId = this._isCopyToCreditNote ? null : this.InvoiceHeader.InhId;
                // Replaces the shared current token, so an earlier request still running on the
                // old token is released.
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();
                base.AddIsBusy();
                try
                {
                    duplicateInvoiceNumberErrorMessage = await VMService.DataService.AccountsServiceCoreAPI.CheckDuplicateInvoiceNumber(new CheckDuplicateInvoiceNumberRequest()
                    {
                        InvoiceHeaderId = invoiceHeaderId,
                        AccountingCompanyId = InvoiceHeader.CoyId,
                        SupplierId = InvoiceHeader.CmpId,
                        InvoiceNumber = InvoiceHeader.InhSupInv
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    base.RemoveIsBusy();
                }

            }
            return duplicateInvoiceNumberErrorMessage;
        }
        /// <summary>
        /// Tells other views the invoice changed by sending an Updated message wrapping an
        /// approval-list view model built from the voucher, company and department.
        /// </summary>
        private void SendSaveResult(PostingResult saveResult)
        {
            var messenger = Messenger.Default;
            var eiIdHeader = new NonPOInvoiceForApprovalViewModel(new Contracts.Custom.Accounts.InvoiceForApproval
            {
                InvoiceVoucherNumber = saveResult.VoucherNumber,
                AccountingCompanyId = InvoiceHeader.CoyId,
                DepartmentName = InvoiceHeader.DepId
            }, NavigationContext.ParentNavigationContext, null, null, IsForEntityAccountingCompany, null);
            // The message is tagged with the parent navigation context id, or an empty string when
            // there is no navigation context.
            messenger.Send(new EntityChangedMessage<NonPOInvoiceForApprovalViewModel>(eiIdHeader, ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty));
        }

        /// <summary>
        /// Uploads the chosen file as the invoice's cloud document. On success it records the cloud
        /// status and an audit-log entry, then deletes the local files. A failure message is shown
        /// whenever the upload didn't succeed, including when the document id or file name is
        /// missing.
        /// </summary>
        private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
        {
            bool result = false;
            bool response = false;
            CloudEntityExtensionDetail extDetail = null;
            // The description is the file name after the last backslash, e.g. "C:\Temp\inv.pdf"
            // gives "inv.pdf".
            var documentDescription = !string.IsNullOrEmpty(_uploadInvoiceFileName) ? _uploadInvoiceFileName.Split(new[] { '\\' }).Last() : null;
            var cloudRequest = new CloudDocumentDetailsSearchRequest
            {
                MatchedIdentifiers = new List<string> { invoiceDocumentId },
                DocumentCategories = new List<string> { DocumentCategory.Invoice.GetKeyValue() }
            };
            if (!string.IsNullOrEmpty(invoiceDocumentId) && !string.IsNullOrEmpty(_uploadInvoiceFileName))
            {
                CreateProgess();
                var cancellationToken = default(CancellationToken);
                try
                {
                    // The extension entry is matched case-insensitively against the file's
                    // extension including its dot; when none matches, extDetail stays null.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower());
                    }
                    // Looks up an existing invoice-category cloud document matched to this
                    // document id; its identifier, or null when none is found, is passed as EttId
                    // to the upload.
                    _cloudSearchRes = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, cancellationToken);
                    var cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew
                    {
                        CoyId = coyId,
                        EttId = _cloudSearchRes?.CloudDocumentIdentifier
                    },                   
                    invoiceDocumentId,
                    _uploadInvoiceFileName,
                    documentDescription,
                    false,
                    extDetail,
                    cancellationToken);
                    // Counts as success only when the upload returned a result with
                    // OperationSuccess set; the status update and audit log depend on this.
                    result = cloudDocument != null && cloudDocument.OperationSuccess;
                    if (result)
                    {
                        CloudStatusForInvoiceDocumentRequest request = new CloudStatusForInvoiceDocumentRequest
                        {
                            IndId = invoiceDocumentId,
                            CloudStatus = 2,
                            FileType = extDetail?.DetExtension ?? new FileInfo(_uploadInvoiceFileName).Extension
                        };
                        // Status 2 is sent once the upload has succeeded; FileType reads
                        // extDetail, or the file's own extension when no matching entry was found.
                        response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, cancellationToken);
                    }
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                }
                if (result == true)
                {
                    // The audit-log entry needs the voucher, company and description, and is
                    // skipped when any of them is null.
                    if (inhVoucher != null && coyId != null && documentDescription != null)
                    {
                        try
                        {
                            var success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(new GetDocumentDataForInvoiceAuditLogRequest
                            {
                                CoyId = coyId,
                                InvoiceVoucherId = inhVoucher,
                                DocumentDescription = documentDescription
                            }, cancellationToken);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    }
                }
                // Runs whether or not the upload succeeded, and before the local files are
                // deleted.
                CleanupProgess();
                try
                {
                    // Deletes the uploaded file and any earlier file path. Errors while deleting
                    // are ignored so they can't hide the upload outcome.
                    if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName) && System.IO.File.Exists(UploadInvoiceFileName))
                    {
                        System.IO.File.Delete(UploadInvoiceFileName);
                    }
                    if (!string.IsNullOrWhiteSpace(_oldFilePath) && System.IO.File.Exists(_oldFilePath))
                    {
                        System.IO.File.Delete(_oldFilePath);
                    }
                }
                catch (Exception)
                {
                }
            }
            if (result == false)
            {
                VMService.DialogService.Alert("Failed to upload the invoice document.");
            }
        }

        /// <summary>
        /// Loads the allowed upload extensions into the field that Save uses for its file filter
        /// and UploadDocument uses for extension matching. It reads the current token rather than
        /// replacing it; a cancel leaves the field unchanged.
        /// </summary>
        private async Task GetAllowedExtension()
        {
            var token = base.GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Creates the progress indicator only once and subscribes its completion handler;
        /// CleanupProgess undoes both.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the reference so the handler can't run against a discarded
        /// indicator; calling it twice does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        /// <summary>
        /// Completion of the progress indicator releases it through the same cleanup used after an
        /// upload.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }
        /// <summary>
        /// Entry and payment-invoice journal types clear IsCreditNote, and the two credit-note
        /// types set it; any other type leaves it unchanged.
        /// </summary>
        private void InvoiceTypeToggled(string journalType)
        {
            if (journalType == JournalType.EntryInvoice.GetKeyValue() || journalType == JournalType.EntryPaymentInvoice.GetKeyValue())
            {
                IsCreditNote = false;
            }
            else if (journalType == JournalType.EntryCreditNote.GetKeyValue() || journalType == JournalType.EntryPaymentCreditNote.GetKeyValue())
            {
                IsCreditNote = true;
            }
        }

        /// <summary>
        /// Download is enabled only when the header has a document id in InhIndid.
        /// </summary>
        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !String.IsNullOrEmpty(InvoiceHeader.InhIndid);
        }
        /// <summary>
        /// Starts the download without awaiting it, using the stored document entity id.
        /// </summary>
        private void DownloadDocument()
        {
            var task = GetInvoiceDocument(_docEttId);
        }

        /// <summary>
        /// Downloads the invoice document for the header's company and voucher on a fresh current
        /// token, then opens the returned path with the shell's default program; an empty path
        /// opens nothing.
        /// </summary>
        private async Task GetInvoiceDocument(string doctEttId)
        {
            if (InvoiceHeader != null)
            {
                AddIsBusy();
                try
                {
                    base.ReleaseCurrentCancelationToken();
                    var cancelToken = base.CreateCurrentCancelationToken();
                    var path = string.Empty;
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { EttId = doctEttId, CoyId = InvoiceHeader.CoyId, InhVoucher = InvoiceHeader.InhVoucher }, null, cancelToken);
                    if (!string.IsNullOrWhiteSpace(path))
                        System.Diagnostics.Process.Start(path);
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
            };
        }
        #endregion
    }
}
