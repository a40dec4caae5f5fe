/*
 * Saves the voucher being edited in the consolidated data-entry tab. Save runs a chain of guards
 * before anything is written: overall validation, a check that no newly attached voucher document
 * file is in use, a check that no line is still busy, and account completeness checks on changed
 * lines. It then works out a ledger cut-off date and a latest allowed date, checks line
 * transaction dates against that window, and rebuilds the voucher's line details from the
 * data-entry collection. Non-draft saves are handed to PassVoucherForSaving. Draft saves call the
 * accounts service directly and then handle fund-request mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Helpers;
namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Public Methods

        /// <summary>
        /// Save the edited document.
        /// </summary>
        public async Task Save()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy counter drops again
            // whichever branch ends the method, including a swallowed cancellation.
            AddIsBusy();
            try
            {
                // When Validate returns false the method does nothing more and raises no alert of
                // its own.
                if (Validate())
                {
                    // An empty string means no conflict. It stays empty when there are no new
                    // documents or none has a file name, and the save then goes ahead.
                    string fileInUseError = string.Empty;
                    if (_newVoucherDocList != null && _newVoucherDocList.Any())
                    {
                        foreach (LedgerCloudDocumentWrapper voucherDocument in _newVoucherDocList)
                        {
                            if (!string.IsNullOrWhiteSpace(voucherDocument.FileName))
                            {
                                // The dialog parameters depend on whether _voucher is null. A null
                                // result skips the in-use check for that document.
                                FileDialogParameters fileParameters =
                                    LedgerCloudDocumentWrapper.GetDialogParameters(_voucher == null);
                                if (fileParameters != null)
                                {
                                    fileParameters.FileName = voucherDocument.FileName;
                                    // IsFileinUse returns a message rather than a flag. The loop
                                    // stops at the first non-empty message, so only that one file
                                    // is reported to the user further down.
                                    fileInUseError = fileParameters.IsFileinUse();

                                    if (!string.IsNullOrEmpty(fileInUseError))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(fileInUseError))
                    {
                        bool? isEntityAccountingCompany =
                            Parameter?.Entity?.AccoutingCompanyDetails?.CoyCoyType ==
                            DataServices.Shared.Enumerations.Accounts.AccountingCompanyType.Entity;
                        // A single busy line blocks the whole save with a warning, and nothing on
                        // the voucher is touched.
                        if (DataEntry != null && DataEntry.Any() &&
                            DataEntry.Any(x => x.IsBusy))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Wait while background process is running.");
                        }
                        else if (_voucher != null && DataEntry != null && DataEntry.Any() &&
                                 !DataEntry.IsAddnew)
                        {
                            if (_voucher.LineDetail != null &&
                              ValidateJournal())
                            {
                                // Line details are rebuilt from scratch on each save. The clear
                                // runs before the account checks below, so when one of those
                                // alerts fires the list stays empty until a later save refills it.
                                _voucher.LineDetail.Clear();

                                // A changed split-type line needs both a debit and a credit
                                // account with a non-blank AccountId. For example, a split line
                                // with debit id "A" and no credit account fails here with
                                // ImproperSplitDetails.
                                if (DataEntry.Any(item =>
                                       item.IsEntityChanged && item.IsSplitType &&
                                       (item.DebitAccount == null ||
                                        (item.DebitAccount != null &&
                                         string.IsNullOrWhiteSpace(item.DebitAccount.AccountId)) ||
                                        item.CreditAccount == null ||
                                        (item.CreditAccount != null &&
                                         string.IsNullOrWhiteSpace(item.CreditAccount.AccountId)))))
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error,
                                        Model.Messages.ImproperSplitDetails);
                                }
                                else if (DataEntry.Any(item =>
                                             item.IsEntityChanged &&
                                             (item.DebitAccount == null ||
                                              (item.DebitAccount != null &&
                                               string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))) &&
                                             (item.CreditAccount == null ||
                                              (item.CreditAccount != null &&
                                               string.IsNullOrWhiteSpace(item.CreditAccount.AccountId)))))
                                {
                                    // Reached when a changed line has neither a usable debit nor a
                                    // usable credit account id. Unlike split lines, a line with
                                    // just one side set passes this rule.
                                    VMService.DialogService.AlertOnUI(MessageType.Error,
                                        Model.Messages.ImproperAccountDetails);
                                }
                                else
                                {

                                    DateTime? cutoffDate;
                                    DateTime? allowedDate;

                                    // Awaited before each line's ledger cut-off is set and before
                                    // AccoutingCompanyDetails is read for the cut-off calculation
                                    // below.
                                    await Parameter.GetAccountCompanyAdditionalInfo(false);

                                    // Each line gets its ledger cut-off and the status chosen for
                                    // this save before any line Validate call further down, so
                                    // that validation works with both values.
                                    DataEntry.ToList().ForEach(x =>
                                    {
                                        x.SetLedgerCutOff();
                                        x.VoucherStatus = _currentStatus;
                                    });
                                    var accCompany = Parameter.Entity.AccoutingCompanyDetails;
                                    cutoffDate = null;
                                    // With vessel management rows and no explicit ledger cut-off,
                                    // the cut-off is the day before the earliest management start.
                                    // If that start is still in the future, the earliest purchase
                                    // start is used instead. If neither is on or before today,
                                    // there is no cut-off. For example, an earliest WelnerenManageStart
                                    // of 10 March gives a cut-off of 9 March.
                                    if (accCompany.VesselManagementDetail != null &&
                                        accCompany.VesselManagementDetail.Any())
                                    {

                                        // An explicit general-ledger cut-off date always overrides
                                        // the one derived from vessel management rows.
                                        if (!accCompany.CoyGeneralLedgerCutoffDate.HasValue)
                                        {
                                            // Min over a nullable date skips null entries and
                                            // yields null only when every row is null, which is
                                            // why the result is null-checked before it is compared
                                            // with today.
                                            if (accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart) != null &&
                                                accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart)
                                                    .GetValueOrDefault() <= DateTime.Today)
                                            {
                                                cutoffDate = accCompany.VesselManagementDetail
                                                    .Min(x => x.WelnerenManageStart).Value.AddDays(-1);
                                            }
                                            else if (accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart) !=
                                                     null && accCompany.VesselManagementDetail
                                                         .Min(x => x.WelnerenPurchStart)
                                                         .GetValueOrDefault() <= DateTime.Today)
                                            {
                                                cutoffDate = accCompany.VesselManagementDetail
                                                    .Min(x => x.WelnerenPurchStart).Value.AddDays(-1);
                                            }
                                            else
                                            {
                                                cutoffDate = null;
                                            }
                                        }
                                        else
                                        {
                                            // Date drops the time of day, so a stored 31 Dec 14:00
                                            // becomes 31 Dec 00:00. Without vessel rows, the
                                            // stored value is used as is, including its time.
                                            cutoffDate = accCompany.CoyGeneralLedgerCutoffDate.Value.Date;
                                        }
                                    }
                                    else
                                    {
                                        cutoffDate = accCompany.CoyGeneralLedgerCutoffDate;
                                    }

                                    // The threshold date is the cut-off plus a configured number
                                    // of days, taken from the entity setting or the vessel setting
                                    // depending on the company type. It is null when there is no
                                    // cut-off. For example, a cut-off of 9 March with 30 threshold
                                    // days gives 8 April.
                                    DateTime? allowedThresholdDaysDate =
                                        cutoffDate?.AddDays(
                                            Parameter.Entity.AccoutingCompanyDetails.CoyCoyType ==
                                            DataServices.Shared.Enumerations.Accounts.AccountingCompanyType.Entity
                                                ? VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays
                                                : VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays);

                                    allowedDate = null;
                                    // allowedDate is the earlier of today plus 18 months and the
                                    // threshold date. For example, with today at 1 January and a
                                    // threshold of 8 April, it is 8 April. With a threshold ten
                                    // years ahead, it is 1 July of the next year.
                                    if (cutoffDate.HasValue && allowedThresholdDaysDate.HasValue)
                                    {
                                        var tmpDate = DateTime.Now.Date;
                                        DateTime dateFor18Months = tmpDate.AddMonths(18);
                                        tmpDate = dateFor18Months;
                                        allowedDate = tmpDate < allowedThresholdDaysDate ? dateFor18Months : allowedThresholdDaysDate;
                                    }

                                    // Both flags start in the passing state, and only the branches
                                    // below change them.
                                    bool isApprovedTransactionDateValid = true,
                                        isLineDetailInvalid = false;

                                    // _currentStatus is the status this save targets, not the
                                    // status the voucher was loaded with.
                                    var isSaveAsApprovedOrFinalized = _currentStatus == DataServices.Shared.Enumerations.Accounts.GLVoucherStatus.Approved ||
                                                              _currentStatus == DataServices.Shared.Enumerations.Accounts.GLVoucherStatus.Finalized;
                                    bool isTransactionDateValid;
                                    if (isSaveAsApprovedOrFinalized)
                                    {
                                        // Only dirty or new lines are checked here. The window
                                        // excludes the cut-off itself and includes allowedDate.
                                        // With a cut-off of 9 March and an allowed date of 8
                                        // April, a line dated 9 March fails, while lines dated 10
                                        // March and 8 April pass.
                                        if (cutoffDate.HasValue && allowedDate.HasValue)
                                            isApprovedTransactionDateValid = DataEntry.Where(x => x.IsDirty || x.IsNew).ToList().All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);
                                        if (!isApprovedTransactionDateValid)
                                        {
                                            // The return value of Validate is ignored here. The
                                            // calls only let each changed line record its own
                                            // errors, and the save is stopped by
                                            // isApprovedTransactionDateValid instead.
                                            DataEntry.Where(x => x.IsDirty || x.IsNew).ToList().ForEach(x => x.Validate());
                                        }
                                        // In this branch the date outcome is carried only by
                                        // isApprovedTransactionDateValid, and isLineDetailInvalid
                                        // stays false.
                                        isTransactionDateValid = true;
                                    }
                                    else
                                    {
                                        // Vouchers flagged as previous-year skip the date window
                                        // entirely.
                                        if (this.DataEntry.IsPreviousYearVoucher)
                                        {
                                            isTransactionDateValid = true;
                                        }
                                        else
                                        {
                                            // Every line is checked in this branch, not only the
                                            // changed ones. If either date is missing, the check
                                            // is skipped, as in the Approved or Finalized branch.
                                            isTransactionDateValid = !cutoffDate.HasValue || !allowedDate.HasValue || DataEntry.ToList().All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);
                                        }
                                        // ForEach does not stop at the first failure, so every
                                        // line runs Validate and can show its own errors, while
                                        // the flag records that at least one line failed.
                                        DataEntry.ToList().ForEach(x =>
                                        {
                                            if (!x.Validate())
                                            {
                                                isLineDetailInvalid = true;
                                            }
                                        });
                                    }

                                    // When any line failed validation, nothing further happens.
                                    // The errors stay on the lines themselves.
                                    if (!isLineDetailInvalid)
                                    {
                                        // Raised after validation so that bindings on the
                                        // collection pick up the line state set above.
                                        RaisePropertyChanged(() => DataEntry);


                                        // Both operands are plain booleans that are already
                                        // computed, so the non-short-circuit & gives the same
                                        // result as &&.
                                        if (isTransactionDateValid & isApprovedTransactionDateValid)
                                        {
                                            // Changed lines are always added, each wrapped in a
                                            // new detail view model around its Entity. Unchanged
                                            // lines are added too for Funding vouchers, and for
                                            // Required vouchers only when the tab is dirty.
                                            _voucher.AddLineDetailsWithoutIsDirty(DataEntry.Where(item => item.IsEntityChanged)
                                                .Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, this.NavigationContext)).ToList());
                                            if (_voucher.VoucherType == JournalType.Funding)
                                            {
                                                _voucher.AddLineDetailsWithoutIsDirty(DataEntry.Where(item => !item.IsEntityChanged)
                                                .Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, this.NavigationContext)).ToList());
                                            }
                                            if (_voucher.VoucherType == JournalType.Required && IsDirty)
                                            {
                                                _voucher.AddLineDetailsWithoutIsDirty(DataEntry.Where(item => !item.IsEntityChanged)
                                                .Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, this.NavigationContext)).ToList());

                                            }

                                            // Lines in DeletedList are wrapped and appended as
                                            // well, and documents belonging to deleted lines are
                                            // removed afterwards.
                                            _voucher.AddLineDetailsWithoutIsDirty(
                                                new List<GeneralLedgerVoucherDetailViewModel>(DataEntry.DeletedList.Select(item =>
                                                    new GeneralLedgerVoucherDetailViewModel(item, this.NavigationContext))));
                                            await RemoveDocumentsOfDeletedLines();
                                            _voucher.IsOpen = true;

                                            // The list is empty only when no line was changed, no
                                            // unchanged line qualified, and nothing was deleted.
                                            if (_voucher.LineDetail.Any())
                                            {
                                                // Non-draft saves are delegated. Only a draft save
                                                // talks to the accounts service from this method.
                                                if (!_savingAsDraft)
                                                {
                                                    PassVoucherForSaving();
                                                }
                                                else
                                                {
                                                    UpdateResponse<GeneralLedgerVoucher> result = new UpdateResponse<GeneralLedgerVoucher>();

                                                    // The previous cancellation token is released before
                                                    // a new one is created for the save call. The
                                                    // fund-request calls later read that same token
                                                    // through GetCurrentCancellationToken.
                                                    ReleaseCurrentCancelationToken();
                                                    _isBusyStatusChanged(_voucher, true);

                                                    // The service receives the raw entity, so its
                                                    // Details must be synced from the rebuilt LineDetail
                                                    // first.
                                                    _voucher.Entity.Details = _voucher.LineDetail.Select(item => item.Entity).ToList();

                                                    if (this._voucher.VoucherType == JournalType.Required)
                                                    {
                                                        this._voucher.CoyIdInterVessel = ChildCoyId;
                                                        this._voucher.IsChildVoucher = !_isChildVoucher;
                                                    }

                                                    // IsFirstApproval is set when the voucher is now
                                                    // Approved or Finalized and was not originally
                                                    // Approved. For example, Draft to Approved sets it,
                                                    // Approved to Finalized does not, and Finalized to
                                                    // Finalized does.
                                                    if ((_voucher.Status == GLVoucherStatus.Approved || _voucher.Status == GLVoucherStatus.Finalized) && _voucher.OriginalStatus != GLVoucherStatus.Approved)
                                                    {
                                                        _voucher.Entity.IsFirstApproval = true;
                                                    }

                                                    result = await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(_voucher.Entity, CreateCurrentCancelationToken());

                                                    // A null response or a null Result clears the
                                                    // voucher's busy status and shows an error. The
                                                    // voucher is not marked as saved.
                                                    if (result != null && result.Result != null)
                                                    {
                                                        _isInterVesselCoyChanges = false;

                                                        // Runs only for Funding vouchers that have a fund
                                                        // request and whose server-returned number differs
                                                        // from the number that was sent. The mapping links
                                                        // the temporary number to the final one, and the
                                                        // fund-request document is then attached to the
                                                        // final voucher.
                                                        if (_voucher.VoucherType == JournalType.Funding && Parameter.Entity.FundRequestDetail != null && _voucher.Entity.VoucherNumber != result.Result.VoucherNumber)
                                                        {
                                                            await VMService.DataService.SSFinanceAPI.SaveFRVoucherMapping(new FRVoucherMappingRequest
                                                            {
                                                                CoyId = accCompany.CoyId,
                                                                FrmId = Parameter.Entity.FundRequestDetail.FrmId,
                                                                VoucherNo = result.Result.VoucherNumber,
                                                                TempVoucher = _voucher.Entity.VoucherNumber,
                                                            }, GetCurrentCancellationToken());

                                                            var response = await VMService.DataService.SSFinanceAPI.AttachFRDocumentToVoucher(new AttachVoucherDocumentRequest
                                                            {
                                                                CoyId = accCompany.CoyId,
                                                                FrdId = Parameter.Entity.FundRequestDetail.FrdId,
                                                                VoucherNo = result.Result.VoucherNumber,
                                                            }, GetCurrentCancellationToken());

                                                            // A non-blank response is treated as a queued
                                                            // request, and it is passed on through
                                                            // SendRequestMessenger after the success notice.
                                                            if (!string.IsNullOrWhiteSpace(response))
                                                            {
                                                                VMService.DialogService.AlertOnUI(MessageType.Success, "Document request has been queued for processing.");
                                                                SendRequestMessenger(response);
                                                            }
                                                        }

                                                        // The tab-visibility callback is optional and is
                                                        // invoked only after a successful draft save.
                                                        if (_changeTabsVisibility != null)
                                                        {
                                                            _changeTabsVisibility();
                                                        }

                                                        ClearNavigationContext();
                                                        // The navigation context is cleared before the
                                                        // success alert, which shows the number the server
                                                        // returned.
                                                        DisplayAlertAfterSave(result.Result.VoucherNumber, false, false);
                                                    }
                                                    else
                                                    {
                                                        _isBusyStatusChanged(_voucher, false);
                                                        VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher save cannot be initiated.");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Even with no line details, a non-draft save still
                                                // goes to PassVoucherForSaving. A draft save instead
                                                // warns that nothing changed and clears
                                                // _savingAsDraft.
                                                if (!_savingAsDraft)
                                                {
                                                    PassVoucherForSaving();
                                                }
                                                else
                                                {
                                                    VMService.DialogService.AlertOnUI(MessageType.Warning,
                                                      Model.Messages.NoChangesMadeMessage);
                                                    _savingAsDraft = false;
                                                }
                                            }
                                        }
                                        else if (!isTransactionDateValid || !isApprovedTransactionDateValid)
                                        {

                                            // The first valid transaction date is the day after
                                            // the cut-off. For example, a 9 March cut-off gives 10
                                            // March in the message.
                                            DateTime? cutoffDateValue =
                                                cutoffDate?.AddDays(1);


                                            if ((cutoffDateValue.HasValue || cutoffDate.HasValue))
                                            {
                                                // For Approved or Finalized saves,
                                                // isTransactionDateValid is always true, so a
                                                // failing date window there reaches this
                                                // confirmation dialog. The dialog shows the cut-off
                                                // date itself rather than the day after.
                                                if (!isApprovedTransactionDateValid & isTransactionDateValid &&
                                                    (_currentStatus == GLVoucherStatus.Finalized || _currentStatus == GLVoucherStatus.Approved) &&
                                                    cutoffDate.HasValue)
                                                {
                                                    DialogParameters dialogParameters = new DialogParameters
                                                    {
                                                        Content =
                                                            String.Format(EvraTo.Framework.Ledger.Model.Messages.TransactionDateValidationForApprovedMessage,
                                                            cutoffDate.Value.ToString(Constants.ApplicationDateFormat)),
                                                        Closed = (response) =>
                                                        {
                                                            // Only an explicit positive answer marks the cut-off
                                                            // as refreshed and calls CancelConfirmed. Closing
                                                            // the dialog or declining leaves both untouched.
                                                            if (response.HasValue && response.Value)
                                                            {
                                                                _cutoffIsRefreshed = true;
                                                                CancelConfirmed(response.Value);
                                                            }
                                                        }
                                                    };

                                                    VMService.DialogService.Alert(dialogParameters);
                                                }
                                                else
                                                {
                                                    // The other failures show the valid window, from the
                                                    // day after the cut-off up to allowedDate.
                                                    VMService.DialogService.Alert(string.Format(Model.Messages.TransactionDateValidationMessage,
                                                        cutoffDateValue.Value.ToString(Constants.ApplicationDateFormat),
                                                        allowedDate.Value.ToString(Constants.ApplicationDateFormat)));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when there is no loaded voucher, DataEntry is null or empty,
                            // or DataEntry.IsAddnew is set.
                            VMService.DialogService.AlertOnUI(MessageType.Error,
                                EvraTo.Framework.Ledger.Model.Messages.AddAtLeastOneTransactionLineMessage);
                        }
                    }
                    else
                    {
                        // Shows the first in-use message found for a new voucher document, and
                        // nothing is saved.
                        VMService.DialogService.Alert(fileInUseError);
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on every exit path, including an early return from a guard and a swallowed
                // OperationCanceledException.
                RemoveIsBusy();
            }
        }
        #endregion
    }
}
