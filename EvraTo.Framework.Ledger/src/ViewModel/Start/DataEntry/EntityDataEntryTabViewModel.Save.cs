/*
 * Saves the voucher being edited in the data entry tab: it copies the mapping flags onto the
 * voucher, checks that attached files are free, and applies line-count, account, bank and
 * transaction-date checks. If they pass, the changed and deleted lines are rebuilt into the
 * voucher's line detail. A non-draft save is handed to PassVoucherForSaving. A draft save is sent
 * straight to the accounts service: vouchers of up to 500 lines go as one entity, larger ones as a
 * compressed JSON batch. The busy indicator is raised on entry and always cleared in the finally
 * block, including on early returns and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using System.Threading.Tasks;
using EvraTo.Framework.Resource.Helpers;
using Newtonsoft.Json;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// Tab to enter the transactions - Data Entry Tab
    /// </summary>
    public partial class EntityDataEntryTabViewModel
        : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Method to save the Voucher and General Ledger VoucherDetail details
        /// </summary>
        public async Task Save()
        {
            // Paired with RemoveIsBusy in the finally block, so every exit path, including the
            // early returns below, clears the busy state.
            AddIsBusy();

            try
            {
                #region Update flags In GeneralLedgerVoucher Entity

                // An empty string means no attached file is in use; any other value is the message
                // shown at the end instead of saving.
                string fileInUseError = string.Empty;

                // The prepayment and suspense-recovery flags come from the mapping response and
                // must be on the voucher before its entity is saved or handed on.
                if (this._voucher != null && _mappingResponse != null)
                {
                    _voucher.IsPrepaymentVoucher = _mappingResponse.IsPrepaymentVoucher;
                    _voucher.IsSuspenseRecoveryVoucher = _mappingResponse.IsSuspenseRecoveryVoucher;
                    _voucher.IsReverseSuspenseRecoveryVoucher = _mappingResponse.IsReverseSuspenseRecoveryVoucher;
                }

                // Attachments are checked only when the voucher has between 1 and 500 lines; above
                // 500 the next branch stops the save instead.
                if (this._newVoucherDocList != null && this._newVoucherDocList.Any() 
                    && this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Count() <= 500)
                {
                    // The loop stops at the first file reported in use, so only that file's
                    // message is kept and shown.
                    foreach (LedgerCloudDocumentWrapper voucherDocument in this._newVoucherDocList)
                    {
                        if (!string.IsNullOrWhiteSpace(voucherDocument.FileName))
                        {
                            // Whether the voucher is null is passed in, so new and existing
                            // vouchers can get different dialog parameters.
                            FileDialogParameters fileParameters = LedgerCloudDocumentWrapper.GetDialogParameters(this._voucher == null);
                            if (fileParameters != null)
                            {
                                fileParameters.FileName = voucherDocument.FileName;

                                // IsFileinUse returns a non-empty message when the named file
                                // cannot be accessed, which ends the loop below.
                                fileInUseError = fileParameters.IsFileinUse();

                                if (!string.IsNullOrEmpty(fileInUseError))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (this._newVoucherDocList != null && this._newVoucherDocList.Any() 
                    && this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Count() > 500)
                {
                    // Attachments on a voucher of more than 500 lines are refused: the user is
                    // told to remove them, save as a draft, and attach the documents afterwards.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "As there are more than 500 lines in the voucher, please remove the attached document, save voucher as a draft then attach supporting document to the draft voucher.");

                    // The draft flag is reset so a later save does not start as a draft.
                    if (_savingAsDraft)
                    {
                        _savingAsDraft = false;
                    }
                    
                    RemoveIsBusy();
                    return;
                }

                #endregion

                // The checks below run in order and only the first match acts: lines still busy,
                // more than 1800 lines, then more than 500 lines on a voucher with no status that
                // is not being saved as a draft.
                if (string.IsNullOrEmpty(fileInUseError))
                {
                    // A line still running background work blocks the save until it finishes.
                    if (this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Any(x => x.IsBusy))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Wait while background process is running.");
                    }
                    else if (this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Count() > 1800)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher can not have more than 1800 lines.");
                    }
                    else if (!_currentStatus.HasValue && !_savingAsDraft
                        && this.DataEntry.Any() && this.DataEntry.Count() > 500)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save the voucher as draft first as lines are above 500.");
                    }
                    else if (this._voucher != null && this.DataEntry != null 
                        && this.DataEntry.Any() && !this.DataEntry.IsAddnew)
                    {
                        // If LineDetail is null or ValidateJournal fails, nothing in this branch
                        // runs and no alert is raised here.
                        if (this._voucher.LineDetail != null && ValidateJournal())
                        {
                            // LineDetail is cleared before the account checks, so it stays empty
                            // when either of the next two alerts stops the save.
                            this._voucher.LineDetail.Clear();

                            // A changed split line needs both a debit and a credit account with a
                            // non-blank AccountId; one missing side is enough to stop the save.
                            if (this.DataEntry.Any(item => item.IsEntityChanged && item.IsSplitType && ((item.DebitAccount == null || (item.DebitAccount != null &&
                                            string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))) || (item.CreditAccount == null || (item.CreditAccount != null &&
                                            string.IsNullOrWhiteSpace(item.CreditAccount.AccountId))))))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.ImproperSplitDetails);
                            }
                            else if (this.DataEntry.Any(item => item.IsEntityChanged && (item.DebitAccount == null || (item.DebitAccount != null &&
                                            string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))) && (item.CreditAccount == null || (item.CreditAccount != null &&
                                            string.IsNullOrWhiteSpace(item.CreditAccount.AccountId)))))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.ImproperAccountDetails);
                            }
                            else
                            {
                                // A bank-type voucher is rejected unless IsBankVoucherValid
                                // passes; the return still runs the finally block.
                                if (this._voucher.VoucherType == JournalType.B)
                                {
                                    if (!(this.IsBankVoucherValid()))
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Bank voucher must have atleast 1 bank account.");

                                        return;
                                    }
                                }

                                // Company details are refreshed before the cutoff date is read
                                // from Parameter.Entity below.
                                await Parameter.GetAccountCompanyAdditionalInfo(false);

                                // Every line gets its ledger cutoff set and the current voucher
                                // status stamped on it before validation.
                                this.DataEntry.ToList().ForEach(x =>
                                {
                                    x.SetLedgerCutOff();
                                    x.VoucherStatus = _currentStatus;
                                });

                                //Ledger cutoff date from Accounting Parameter
                                DateTime? cutoffDate = Parameter.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate?.Date ??
                                    Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart?.AddDays(-1) ??
                                    Parameter.Entity.AccoutingCompanyDetails.CoyMgmtStart?.AddDays(-1) ??
                                    null;

                                //Add the User Selected Transaction Threshold to the date
                                DateTime? allowedThresholdDaysDate = cutoffDate?.AddDays(base.VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);

                                // allowedDate stays null unless both a cutoff and a threshold date
                                // exist. Otherwise it is the earlier of today plus 18 months and
                                // the cutoff plus the threshold days. With a 30-day threshold and
                                // a cutoff less than about 17 months ago, the cutoff plus 30 days
                                // is used.
                                DateTime? allowedDate = null;

                                //Compare absolute 18 months against allowed transaction threshold date and set validation date as minimum of both 

                                if (cutoffDate != null && allowedThresholdDaysDate != null)
                                {
                                    DateTime dateFor18Months = DateTime.Now.Date.AddMonths(18);
                                    allowedDate = dateFor18Months < allowedThresholdDaysDate ? dateFor18Months : allowedThresholdDaysDate;
                                }

                                // Starts true so the approval date check passes when no cutoff or
                                // allowed date is known.
                                bool isApprovedTransactionDateValid = true;
                                bool isLineDetailInvalid = false;
                                bool isTransactionDateValid;

                                // For Open or Approved vouchers only new or dirty lines are
                                // date-checked. Failure is carried by
                                // isApprovedTransactionDateValid, so isTransactionDateValid is set
                                // true and isLineDetailInvalid stays false.
                                if (this._currentStatus == GLVoucherStatus.Approved ||
                                    this._currentStatus == GLVoucherStatus.Open)
                                {
                                    //Date validation for both first time approvals and open approvals 
                                    if (cutoffDate != null && allowedDate != null)
                                        isApprovedTransactionDateValid = this.DataEntry.ToList().
                                            Where(x => x.IsDirty || x.IsNew).
                                            All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);

                                    // Validate is run on those lines only to flag their errors;
                                    // its result is not used here.
                                    if (!isApprovedTransactionDateValid)
                                    {
                                        this.DataEntry.ToList().
                                            Where(x => x.IsDirty || x.IsNew).
                                            ToList().ForEach(x => x.Validate());
                                    }

                                    isTransactionDateValid = true;

                                }
                                else
                                {
                                    //If voucher is in read only mode dont check for any date validation 
                                    if (this.DataEntry.IsPreviousYearVoucher)
                                    {
                                        // A previous-year voucher opens read-only, so its dates
                                        // are not checked.
                                        isTransactionDateValid = true;
                                    }
                                    else
                                    {
                                        // With no cut-off or allowed date the check is skipped, as
                                        // in the approved branch above. TransactionDate.Value
                                        // throws if a line has no date.
                                        isTransactionDateValid = cutoffDate == null || allowedDate == null || DataEntry.ToList().
                                                                      All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);
                                    }

                                    // Every line is validated, not only changed ones, and a single
                                    // failure blocks the save through isLineDetailInvalid.
                                    DataEntry.ToList().ForEach(x =>
                                    {
                                        if (!x.Validate())
                                        {
                                            isLineDetailInvalid = true;
                                        }
                                    });
                                }

                                // Line validation failure ends the save silently here; the errors
                                // are left on the lines.
                                if (!isLineDetailInvalid)
                                {
                                    // The collection change is raised so the view refreshes any
                                    // validation state set above.
                                    this.RaisePropertyChanged(() => DataEntry);

                                    //Do transaction date Validations                                                                   

                                    if (isTransactionDateValid && isApprovedTransactionDateValid)
                                    {
                                        // The trimmed cheque number is copied as PaynoteNumber to
                                        // every line, whether it changed or not.
                                        DataEntry.ToList().ForEach(x => x.PaynoteNumber = ChequeNumber?.Trim());

                                        // Only changed lines are wrapped into detail view models
                                        // and added to the voucher without marking it dirty.
                                        this._voucher.AddLineDetailsWithoutIsDirty(this.DataEntry.Where(item => item.IsEntityChanged)
                                           .Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, this.NavigationContext)).ToList<GeneralLedgerVoucherDetailViewModel>());

                                        // Deleted lines are added as well, so the line detail also
                                        // carries the removals.
                                        this._voucher.AddLineDetailsWithoutIsDirty(new List<GeneralLedgerVoucherDetailViewModel>((from item in this.DataEntry.DeletedList
                                                                                                                                  select new GeneralLedgerVoucherDetailViewModel(item, this.NavigationContext))));

                                        // Documents tied to deleted lines are removed before the
                                        // voucher is saved.
                                        await this.RemoveDocumentsOfDeletedLines();

                                        this._voucher.IsOpen = true;

                                        // An empty LineDetail means no line was changed or
                                        // deleted; that case is handled in the else branch below.
                                        if (this._voucher.LineDetail.Any())
                                        {
                                            if (!this._savingAsDraft)
                                            {
                                                // A non-draft save is handed off here, and the rest
                                                // of this branch applies only to drafts.
                                                PassVoucherForSaving();
                                            }
                                            else
                                            {
                                                UpdateResponse<GeneralLedgerVoucher> result = new UpdateResponse<GeneralLedgerVoucher>();
                                                // Any earlier cancellation token is released before
                                                // the service calls below create new ones.
                                                base.ReleaseCurrentCancelationToken();

                                                // The busy callback is set for the voucher here and
                                                // reset to false on each failure path below, but not
                                                // after a successful save.
                                                this._isBusyStatusChanged(this._voucher, true);

                                                // The entity's Details are rebuilt from LineDetail
                                                // so the saved entity matches the lines collected
                                                // above.
                                                this._voucher.Entity.Details = this._voucher.LineDetail.Select(item => item.Entity).ToList();

                                                // A first approval is a move into Approved or Open
                                                // from an original status other than Approved.
                                                if ((_voucher.Status == GLVoucherStatus.Approved ||
                                                   _voucher.Status == GLVoucherStatus.Open) &&
                                                   _voucher.OriginalStatus != GLVoucherStatus.Approved)
                                                {
                                                    _voucher.Entity.IsFirstApproval = true;
                                                }

                                                // An empty or up-to-500-line voucher is saved as one
                                                // entity. For example, 500 lines take this path,
                                                // while 501 lines take the compressed batch path in
                                                // the else branch.
                                                if ((_voucher.Entity.Details != null && !_voucher.Entity.Details.Any()) || (_voucher.Entity.Details.Any() && _voucher.Entity.Details.Count <= 500))
                                                {
                                                    // Journal types J and H go to the entity save
                                                    // endpoint; every other type uses the general ledger
                                                    // save.
                                                    if (_voucher.Entity.VoucherType == JournalType.J || _voucher.Entity.VoucherType == JournalType.H)
                                                    {
                                                        if (this._voucher != null && this._voucher.Entity != null && this._voucher.Entity.Details != null &&
                                                            this._voucher.Entity.Details.Any())
                                                        {
                                                            // UseLineLevelOpen is turned off on both accounts of
                                                            // every detail before the entity save.
                                                            foreach (var item in this._voucher.Entity.Details)
                                                            {
                                                                if (item.DebitAccount != null)
                                                                {
                                                                    item.DebitAccount.UseLineLevelOpen = false;
                                                                }
                                                                if (item.CreditAccount != null)
                                                                {
                                                                    item.CreditAccount.UseLineLevelOpen = false;
                                                                }
                                                            }
                                                        }

                                                        result = await this.VMService.DataService.AccountsServiceCoreAPI.SaveEntityGeneralLedgerVoucher(
                                                                    this._voucher.Entity, base.CreateCurrentCancelationToken());
                                                    }
                                                    else
                                                    {
                                                        result = await this.VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(
                                                                        this._voucher.Entity, base.CreateCurrentCancelationToken());
                                                    }

                                                    // Success requires a response with a Result and an
                                                    // empty ValidationMessage; anything else counts as
                                                    // failure.
                                                    if (result != null && result.Result != null && string.IsNullOrEmpty(result.Result.ValidationMessage))
                                                    {
                                                        // The tab-visibility callback is optional and runs
                                                        // only when it was supplied.
                                                        if (this._changeTabsVisibility != null)
                                                        {
                                                            this._changeTabsVisibility();
                                                        }

                                                        ClearNavigationContext();

                                                        // The returned voucher number is shown; both flags
                                                        // are false on this direct-save path.
                                                        DisplayAlertAfterSave(result.Result.VoucherNumber, false, false);
                                                    }
                                                    else
                                                    {
                                                        this._isBusyStatusChanged(this._voucher, false);
                                                        // The server's validation message is shown when
                                                        // there is one; otherwise a generic message is used.
                                                        this.VMService.DialogService.AlertOnUI(MessageType.Warning,
                                                               result?.Result != null && !string.IsNullOrEmpty(result.Result.ValidationMessage) ? result.Result.ValidationMessage : "Voucher save cannot be initiated.");
                                                    }
                                                }
                                                else
                                                {
                                                    List<LedgerUploadDocRequest> docList = new List<LedgerUploadDocRequest>();

                                                    //Serialize Voucher record and send it in a batch request
                                                    string serializeJSON = JsonConvert.SerializeObject(
                                                        this._voucher.Entity,
                                                        Formatting.Indented,
                                                        new JsonSerializerSettings
                                                        {
                                                            NullValueHandling = NullValueHandling.Ignore
                                                        }
                                                    );

                                                    string compressString = CompressToMemoryStream(serializeJSON);

                                                    string batchResult = await this.VMService.DataService.AccountsServiceCoreAPI.SaveLedgerVoucherBatch(
                                                        new SaveLedgerVoucherBatchRequest()
                                                        {
                                                            //Compress String
                                                            VoucherToSave = compressString,
                                                            DocsToUpload = docList
                                                        },
                                                        base.CreateCurrentCancelationToken()
                                                        );

                                                    // Any non-empty reply means the batch started, so no
                                                    // voucher number exists yet and the alert is shown
                                                    // with a null number and the batch flag set.
                                                    if (!string.IsNullOrEmpty(batchResult))
                                                    {
                                                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Voucher creation started.");
                                                        DisplayAlertAfterSave(null, false, true);
                                                    }
                                                    else
                                                    {
                                                        _isBusyStatusChanged(_voucher, false);
                                                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher save cannot be initiated.");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With nothing changed, a non-draft save still goes
                                            // through PassVoucherForSaving, but a draft save only
                                            // reports that there are no changes and clears the
                                            // draft flag.
                                            if (!this._savingAsDraft)
                                            {
                                                PassVoucherForSaving();
                                            }
                                            else
                                            {
                                                this.VMService.DialogService.AlertOnUI(MessageType.Information,
                                                           Messages.NoChangesMadeMessage);

                                                this._savingAsDraft = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Remove Cutoff if Exists to revert Cutoff date from Company Cutoff date
                                        DateTime? cutoffDateValue = Parameter.Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue
                                            ? cutoffDate.Value.AddDays(1)
                                            : Parameter.Entity.AccoutingCompanyDetails.CoyMgmtStart ?? cutoffDate?.AddDays(1);

                                        if (cutoffDateValue != null || cutoffDate != null)
                                        {
                                            // The confirmation dialog is used only when the
                                            // approved-voucher date check failed, the general
                                            // check passed, the voucher is Open or Approved and a
                                            // cutoff exists.
                                            if (!isApprovedTransactionDateValid && isTransactionDateValid &&
                                                (this._currentStatus == GLVoucherStatus.Open || this._currentStatus == GLVoucherStatus.Approved) &&
                                                cutoffDate != null)
                                            {
                                                DialogParameters dialogParameters = new DialogParameters()
                                                {
                                                    Content = String.Format(Messages.TransactionDateValidationForApprovedMessage, cutoffDate.Value.ToString(Constants.ApplicationDateFormat)),
                                                    Closed = (response) =>
                                                    {
                                                        // Only a positive answer marks the cutoff as
                                                        // refreshed and confirms cancelling the edit;
                                                        // closing without one changes nothing.
                                                        if (response != null && response.Value)
                                                        {
                                                            this._cutoffIsRefreshed = true;
                                                            this.CancelConfirmed(response.Value);
                                                        }
                                                    }
                                                };

                                                this.VMService.DialogService.Alert(dialogParameters);
                                            }
                                            else
                                            {
                                                // Any other date failure shows the first allowed
                                                // date and the latest allowed date as the valid
                                                // range.
                                                this.VMService.DialogService.Alert(string.Format(Messages.TransactionDateValidationMessage, cutoffDateValue.Value.ToString(Constants.ApplicationDateFormat), allowedDate.Value.ToString(Constants.ApplicationDateFormat)));
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the voucher is null, there are no lines, or the collection
                        // is still adding a new line.
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning,
                               Messages.AddAtLeastOneTransactionLineMessage);
                    }
                }
                else
                {
                    // The message from the attachment check names the file in use, and nothing is
                    // saved.
                    this.VMService.DialogService.Alert(fileInUseError);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Cancelling the token ends the save silently, and this still clears the busy
                // state.
                RemoveIsBusy();
            }
        }
    }
}
