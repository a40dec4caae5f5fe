/*
 * Saves the general ledger voucher edited on the data entry tab. It first checks form validation
 * and that no newly attached file is in use, then rebuilds the voucher's line details from the
 * entry grid. It derives a ledger cutoff date and a latest allowed transaction date from the
 * accounting company and rejects lines dated outside that window. When _savingAsDraft is false the
 * voucher goes to PassVoucherForSaving; otherwise it is sent straight to the accounts service.
 * After that direct save, credit card receipts raised from a fund request are mapped to the new
 * voucher number and get the fund request document attached. The tab's busy count is raised on
 * entry and dropped in a finally block.
 */
#region Region Namespace

using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Utility;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Threading.Tasks;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Resource.Helpers;
using Newtonsoft.Json;

#endregion Reference

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {

    #region Region Methods
        /// <summary>
        /// Runs the whole save pipeline; every failed check ends in an alert or silently, without
        /// throwing, and an OperationCanceledException from any awaited call is swallowed by the
        /// outer catch.
        /// </summary>
        public async Task Save()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count is released even
            // when a dialog path returns early or cancellation is thrown.
            AddIsBusy();
            try
            {
                // When Validate fails nothing else runs and no alert is raised by this method
                // itself.
                if (Validate())
                {
                    // An empty string means no new document is in use; any other value is both the
                    // stop signal for the loop below and the message shown at the end.
                    var fileInUseError = string.Empty;
                    // Carries the prepayment flag from the mapping response onto the voucher
                    // before any save path reads it.
                    if (_voucher != null && _mappingResponse != null)
                    {
                        _voucher.IsPrepaymentVoucher = _mappingResponse.IsPrepaymentVoucher;
                    }
                    // Only documents added in this session are checked, and entries with a blank
                    // file name are skipped.
                    if (_newVoucherDocList != null && _newVoucherDocList.Any())
                    {
                        foreach (var voucherDocument in _newVoucherDocList)
                        {
                            if (!string.IsNullOrWhiteSpace(voucherDocument.FileName))
                            {
                                // The flag passed tells the wrapper whether this is a new voucher,
                                // since _voucher is null in that case.
                                var fileParameters = LedgerCloudDocumentWrapper.GetDialogParameters(_voucher == null);
                                if (fileParameters != null)
                                {
                                    fileParameters.FileName = voucherDocument.FileName;
                                    // The first in-use message ends the loop, so later documents
                                    // are never checked once one is found busy.
                                    fileInUseError = fileParameters.IsFileinUse();
                                    fileParameters = null;
                                    if (!string.IsNullOrEmpty(fileInUseError))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Any in-use message skips the whole save and is shown by the else branch at
                    // the bottom.
                    if (string.IsNullOrEmpty(fileInUseError))
                    {
                        bool? isEntityAccountingCompany = Parameter?.Entity?.AccoutingCompanyDetails == null ? null : Parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
                        // A line still running a background operation blocks the save with an
                        // information alert, so lines are never captured mid-update.
                        if (this.DataEntry != null && this.DataEntry.Any() && this.DataEntry.Any(x => x.IsBusy))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Wait while background process is running.");
                        }
                        else if (_voucher != null && DataEntry != null && DataEntry.Any() && !DataEntry.IsAddnew)
                        {
                            // When LineDetail is null or ValidateJournal fails, this method raises
                            // no alert and saves nothing.
                            if (_voucher.LineDetail != null && ValidateJournal())
                            {
                                // Line details are rebuilt from scratch on each save, so lines
                                // from an earlier attempt are never sent twice.
                                _voucher.LineDetail.Clear();


                                // A changed split line needs both a debit and a credit account id;
                                // either one missing or blank is enough to stop the save.
                                if (DataEntry.Any(item => item.IsEntityChanged && item.IsSplitType && (item.DebitAccount == null || string.IsNullOrWhiteSpace(item.DebitAccount.AccountId) || item.CreditAccount == null || (item.CreditAccount != null && string.IsNullOrWhiteSpace(item.CreditAccount.AccountId)))))
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Warning, Model.Messages.ImproperSplitDetails);
                                }
                                else if (DataEntry.Any(item => item.IsEntityChanged && ((item.DebitAccount == null || ( item.DebitAccount != null && string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))) && (item.CreditAccount == null || (item.CreditAccount != null && string.IsNullOrWhiteSpace(item.CreditAccount.AccountId))))))
                                {
                                    // Reached when a changed line has neither a debit nor a credit
                                    // account id; a line with only one of them passes this check.
                                    VMService.DialogService.AlertOnUI(MessageType.Warning, Model.Messages.ImproperAccountDetails);
                                }
                                else
                                {
                                    DateTime? cutoffDate;
                                    DateTime? allowedDate;

                                    // Refreshes the accounting company details before the cutoff
                                    // fields are read from Parameter.Entity below.
                                    await Parameter.GetAccountCompanyAdditionalInfo(false);

                                    // Every line gets its cutoff and the current status before the
                                    // Validate calls further down, which run against these values.
                                    this.DataEntry.ToList().ForEach(x => { x.SetLedgerCutOff(); x.VoucherStatus = _currentStatus; });
                                    var accCompany = Parameter.Entity.AccoutingCompanyDetails;
                                    cutoffDate = null;
                                    // Vessel-managed companies fall back to vessel dates when no
                                    // general ledger cutoff is set; other companies use the stored
                                    // cutoff as is, possibly null.
                                    if (accCompany.VesselManagementDetail != null && accCompany.VesselManagementDetail.Any())
                                    {
                                        cutoffDate = accCompany.CoyGeneralLedgerCutoffDate;
                                        if (!cutoffDate.HasValue)
                                        {
                                            // Earliest management start across all vessels; a
                                            // missing or future value falls through to the
                                            // purchase start.
                                            cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart);
                                            if (!cutoffDate.HasValue || cutoffDate.Value > DateTime.Today)
                                            {
                                                //If vessel handover date is greater than today and vessel purchase date then we are taking vessel purchase date - 1 day
                                                cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart);
                                                // If the purchase start is also missing or in the
                                                // future, there is no cutoff and the date window
                                                // check is skipped.
                                                if (!cutoffDate.HasValue || cutoffDate.Value > DateTime.Today)
                                                {
                                                    cutoffDate = null;
                                                }
                                                else
                                                {
                                                    // The cutoff is the day before the earliest purchase
                                                    // start, so a purchase starting
                                                    // tomorrow-minus-ten-days makes lines dated from
                                                    // that day onward valid.
                                                    cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenPurchStart).Value.AddDays(-1);
                                                }
                                            }
                                            else
                                            {
                                                // The cutoff is the day before the earliest
                                                // management start; for a start ten days ago the
                                                // cutoff is eleven days ago and the first valid date
                                                // is ten days ago.
                                                cutoffDate = accCompany.VesselManagementDetail.Min(x => x.WelnerenManageStart).Value.AddDays(-1);
                                            }
                                        }
                                        else
                                        {
                                            // Only this branch strips the time part of the stored
                                            // cutoff; the non-vessel branch below keeps it
                                            // unchanged.
                                            cutoffDate = accCompany.CoyGeneralLedgerCutoffDate.Value.Date;
                                        }
                                    }
                                    else
                                    {
                                        cutoffDate = accCompany.CoyGeneralLedgerCutoffDate;
                                    }

                                    // Non-Entity companies use the vessel threshold and Entity
                                    // companies the entity threshold; for example a cutoff on day
                                    // D with 30 threshold days gives D plus 30. With no cutoff the
                                    // result is null.
                                    DateTime? allowedThresholdDaysDate = cutoffDate?.AddDays(Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays : VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);

                                    // current date + 18 months should be max allowed transaction date
                                    allowedDate = null;
                                    // Both dates must exist before a window is formed; otherwise
                                    // allowedDate stays null and every range check below treats
                                    // the window as absent.
                                    if (cutoffDate.HasValue && allowedThresholdDaysDate.HasValue)
                                    {
                                        // The allowed date is the earlier of today plus 18 months
                                        // and the threshold date; a threshold date two years out
                                        // is capped at 18 months.
                                        var dateFor18Months = DateTime.Now.Date.AddMonths(18);
                                        allowedDate = dateFor18Months < allowedThresholdDaysDate ? dateFor18Months : allowedThresholdDaysDate;
                                    }

                                    // These two flags drive separate outcomes: an invalid line
                                    // silences everything, while a date failure shows the cutoff
                                    // dialog.
                                    var isApprovedTransactionDateValid = true;
                                    var isLineDetailInvalid = false;
                                    bool isTransactionDateValid;
                                    // Approved and Authorized vouchers only check new or edited
                                    // lines, so untouched lines keep dates that have since fallen
                                    // outside the window.
                                    if (_currentStatus != null && (_currentStatus == GLVoucherStatus.Approved || _currentStatus == GLVoucherStatus.Authorized))
                                    {
                                        //Approved/Authorized voucher date should be within 18 months period at any time after approval/Authorization by the user.
                                        if (cutoffDate.HasValue && allowedDate.HasValue)
                                            isApprovedTransactionDateValid = this.DataEntry.ToList().Where(x => x.IsDirty || x.IsNew).All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);
                                        // On a date failure these lines are revalidated; their
                                        // results are ignored here, so isLineDetailInvalid stays
                                        // false on this path and the approved-date dialog can
                                        // appear.
                                        if (!isApprovedTransactionDateValid)
                                        {
                                            this.DataEntry.ToList().Where(x => x.IsDirty || x.IsNew).ToList().ForEach(x => x.Validate());
                                        }
                                        // Set true so that on this path only
                                        // isApprovedTransactionDateValid can route to the date
                                        // alert.
                                        isTransactionDateValid = true;
                                    }
                                    else
                                    {
                                        //Transaction date can be before cutoff date if user has selected "Is previous year voucher?"
                                        if (this.DataEntry.IsPreviousYearVoucher)
                                            isTransactionDateValid = true;
                                        else
                                            isTransactionDateValid = !cutoffDate.HasValue || !allowedDate.HasValue || this.DataEntry.ToList().All(x => x.TransactionDate.Value > cutoffDate && x.TransactionDate.Value <= allowedDate);

                                        //GL details transaction date should be greater than cut off date
                                        this.DataEntry.ToList().ForEach(x => { if (!x.Validate()) { isLineDetailInvalid = true; } });
                                    }

                                    // Any line whose Validate returned false ends the save with no
                                    // dialog from this method, even if the dates are also out of
                                    // range.
                                    if (!isLineDetailInvalid)
                                    {
                                        // Notifies bindings of the grid so line validation results
                                        // from above are shown.
                                        RaisePropertyChanged(() => this.DataEntry);
                                        // Both flags must hold: the general window for unapproved
                                        // vouchers and the dirty-line window for Approved or
                                        // Authorized ones.
                                        if (isTransactionDateValid && isApprovedTransactionDateValid)
                                        {
                                            // Changed lines are wrapped in new detail view models;
                                            // AddLineDetailsWithoutIsDirty is used so that adding
                                            // them is not itself counted as an edit.
                                            _voucher.AddLineDetailsWithoutIsDirty(this.DataEntry.Where(item => item.IsEntityChanged).Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, NavigationContext)).ToList());
                                            // Credit card receipts also send their unchanged
                                            // lines, so the saved voucher carries its full line
                                            // set.
                                            if (_voucher.VoucherType == JournalType.CreditCardReceipt)
                                            {
                                                _voucher.AddLineDetailsWithoutIsDirty(this.DataEntry.Where(item => !item.IsEntityChanged).Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, NavigationContext)).ToList());
                                            }

                                            // Inter-vessel receipts send unchanged lines only when
                                            // the tab is dirty.
                                            if (_voucher.VoucherType == JournalType.InterVesselReciept && IsDirty)
                                            {
                                                _voucher.AddLineDetailsWithoutIsDirty(this.DataEntry.Where(item => !item.IsEntityChanged).Select(gl => new GeneralLedgerVoucherDetailViewModel(gl.Entity, NavigationContext)).ToList());
                                            }

                                            //Add Deleted lines
                                            _voucher.AddLineDetailsWithoutIsDirty(new List<GeneralLedgerVoucherDetailViewModel>(this.DataEntry.DeletedList.Select(item => new GeneralLedgerVoucherDetailViewModel(item, NavigationContext))));
                                            //Delete invoices and attachments associated with deleted lines if any
                                            await RemoveDocumentsOfDeletedLines();

                                            // Marked open before either save path takes over.
                                            _voucher.IsOpen = true;
                                            // Deleted lines count here too, so a save that only
                                            // removes lines still goes through.
                                            if (_voucher.LineDetail.Any())
                                            {
                                                if (!_savingAsDraft)
                                                {
                                                    // When _savingAsDraft is false the voucher goes to
                                                    // PassVoucherForSaving rather than being saved
                                                    // directly below.
                                                    PassVoucherForSaving();
                                                }
                                                else
                                                {
                                                    // Starts as an empty response so the check after the
                                                    // call has an object even though the call result
                                                    // replaces it.
                                                    var result = new UpdateResponse<GeneralLedgerVoucher>();
                                                    // The old token is released before
                                                    // CreateCurrentCancelationToken below, so this save
                                                    // gets a fresh token and an earlier one cannot
                                                    // cancel it.
                                                    ReleaseCurrentCancelationToken();
                                                    // Signals the busy state for this voucher; it is
                                                    // cleared on cancellation and on failure, but not on
                                                    // success within this method.
                                                    _isBusyStatusChanged.Invoke(_voucher, true);

                                                    //Changes for owner changed
                                                    _voucher.Entity.Details = _voucher.LineDetail.Select(item => item.Entity).ToList();
                                                    // For inter-vessel receipts the child company id is
                                                    // copied, and IsChildVoucher is set to the opposite
                                                    // of the tab's _isChildVoucher flag.
                                                    if (_voucher.VoucherType == JournalType.InterVesselReciept)
                                                    {
                                                        _voucher.CoyIdInterVessel = ChildCoyId;
                                                        _voucher.IsChildVoucher = !_isChildVoucher;
                                                    }
                                                    // Marks the first approval when the new status is
                                                    // Approved or Authorized and the original status was
                                                    // anything but Approved, such as Draft moving to
                                                    // Authorized.
                                                    if ((_voucher.Status == GLVoucherStatus.Approved || _voucher.Status == GLVoucherStatus.Authorized) && _voucher.OriginalStatus != GLVoucherStatus.Approved) //Condition changed to check when status changed from Draft to Approved/Authorized.
                                                    {
                                                        _voucher.Entity.IsFirstApproval = true;
                                                    }
                                                    // Only cancellation is caught here, to clear the
                                                    // voucher busy signal before rethrowing to the outer
                                                    // catch; other exceptions leave it set.
                                                    try
                                                    {
                                                        result = await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(_voucher.Entity, CreateCurrentCancelationToken());
                                                    }
                                                    catch (OperationCanceledException)
                                                    {
                                                        _isBusyStatusChanged.Invoke(_voucher, false);
                                                        throw;
                                                    }
                                                    // Success needs a response, a result and an empty
                                                    // validation message; anything else goes to the
                                                    // warning branch.
                                                    if (result != null && result.Result != null && string.IsNullOrEmpty(result.Result.ValidationMessage))
                                                    {
                                                        _isInterVesselCoyChanges = false;
                                                        // The fund request calls run only for credit card
                                                        // receipts with fund request details whose server
                                                        // number differs from the temporary one sent.
                                                        if (_voucher.VoucherType == JournalType.CreditCardReceipt && Parameter?.Entity.FundRequestDetail != null && _voucher.Entity.VoucherNumber != result.Result.VoucherNumber) //Conditon to restrict API call when the voucher is not created with FR
                                                        {
                                                            // Stays null unless the attach call returns, so
                                                            // cancellation of either call suppresses the success
                                                            // alert below.
                                                            string request = default;
                                                            try
                                                            {
                                                                // The mapping is saved before the document is
                                                                // attached, both against the number returned by the
                                                                // save.
                                                                await VMService.DataService.SSFinanceAPI.SaveFRVoucherMapping(new FRVoucherMappingRequest
                                                                {
                                                                    CoyId = accCompany.CoyId,
                                                                    FrmId = Parameter.Entity.FundRequestDetail.FrmId,
                                                                    VoucherNo = result.Result.VoucherNumber,
                                                                    TempVoucher = _voucher.Entity.VoucherNumber
                                                                }, GetCurrentCancellationToken());

                                                                // The returned string identifies the queued document
                                                                // request and is forwarded through the messenger
                                                                // below.
                                                                request = await VMService.DataService.SSFinanceAPI.AttachFRDocumentToVoucher(new AttachVoucherDocumentRequest
                                                                {
                                                                    CoyId = accCompany.CoyId,
                                                                    FrdId = Parameter.Entity.FundRequestDetail.FrdId,
                                                                    VoucherNo = result.Result.VoucherNumber
                                                                }, GetCurrentCancellationToken());
                                                            }
                                                            catch(OperationCanceledException oce)
                                                            {
                                                            }
                                                            // A blank or missing request string means nothing
                                                            // was queued, so no alert or message is sent.
                                                            if (!string.IsNullOrWhiteSpace(request))
                                                            {
                                                                VMService.DialogService.AlertOnUI(MessageType.Success, "Document request has been queued for processing.");
                                                                SendRequestMessenger(request);
                                                            }
                                                        }
                                                        // The tab visibility callback is optional and only
                                                        // runs after a successful save.
                                                        if (_changeTabsVisibility != null)
                                                        {
                                                            _changeTabsVisibility();
                                                        }
                                                        // The navigation context is cleared before the
                                                        // success alert, which receives the server-assigned
                                                        // voucher number.
                                                        ClearNavigationContext();                                                       
                                                        DisplayAlertAfterSave(result.Result.VoucherNumber, false, false);                                                        
                                                    }
                                                    else
                                                    {
                                                        // Clears the voucher busy signal on a failed save so
                                                        // the tab can be used again.
                                                        _isBusyStatusChanged.Invoke(_voucher, false);
                                                        // Shows the server's validation message when
                                                        // present; otherwise it falls back to a generic
                                                        // message.
                                                        VMService.DialogService.AlertOnUI(MessageType.Warning, result?.Result != null && !string.IsNullOrEmpty(result.Result.ValidationMessage) ? result.Result.ValidationMessage : "Voucher save cannot be initiated.");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no line details at all, a non-draft save is
                                                // still handed on, while a draft save only reports
                                                // that nothing changed.
                                                if (!_savingAsDraft)
                                                {
                                                    PassVoucherForSaving();
                                                }
                                                else
                                                {
                                                    VMService.DialogService.AlertOnUI(MessageType.Information, Model.Messages.NoChangesMadeMessage);
                                                    // Resets the draft flag so the next save is not
                                                    // treated as a draft by default.
                                                    _savingAsDraft = false;
                                                }
                                            }
                                        }
                                        else
                                        {                                            
                                            //Transaction date should be greater than cutoff date but less than or equal to allowed date
                                            DateTime? cutoffDateValue = cutoffDate?.AddDays(1);
                                            // The dialog is only shown when a cutoff existed;
                                            // without one no date alert appears.
                                            if (cutoffDateValue.HasValue || cutoffDate.HasValue)
                                            {
                                                // Uses the approved-voucher message when only the
                                                // dirty-line check failed on an Approved or
                                                // Authorized voucher; it shows the cutoff itself,
                                                // not the first valid day.
                                                if (!isApprovedTransactionDateValid && isTransactionDateValid && (_currentStatus == GLVoucherStatus.Authorized || _currentStatus == GLVoucherStatus.Approved) && cutoffDate.HasValue)
                                                {
                                                    DialogParameters dialogParameters = new DialogParameters()
                                                    {
                                                        Content = string.Format(Model.Messages.TransactionDateValidationForApprovedMessage, cutoffDate.Value.ToString(Constants.ApplicationDateFormat)),
                                                        Closed = new Action<bool?>((response) =>
                                                        {
                                                            if (response.HasValue && response.Value)
                                                            {
                                                                // A confirmed dialog marks the cutoff as refreshed
                                                                // and passes the response to CancelConfirmed; a
                                                                // cancel or close does nothing.
                                                                _cutoffIsRefreshed = true;
                                                                CancelConfirmed(response);
                                                            }
                                                        })
                                                    };
                                                    // The dialog is non-blocking, so Save continues to
                                                    // its finally block before the user responds.
                                                    VMService.DialogService.Alert(dialogParameters);
                                                }
                                                else
                                                    VMService.DialogService.Alert(string.Format(Model.Messages.TransactionDateValidationMessage, cutoffDateValue.Value.ToString(Constants.ApplicationDateFormat), allowedDate.Value.ToString(Constants.ApplicationDateFormat)));
                                            }                                            
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when there is no voucher, the grid is null or empty, or the
                            // grid is in add-new mode.
                            VMService.DialogService.AlertOnUI(MessageType.Warning, Model.Messages.AddAtLeastOneTransactionLineMessage);
                        }
                    }
                    else
                    {
                        // Shows the in-use message from the first busy document; nothing was
                        // saved.
                        VMService.DialogService.Alert(fileInUseError);
                    }
                }
            }

            catch (OperationCanceledException)
            {

            }

            finally
            {
                // Runs on every exit, including swallowed cancellation and early dialog returns,
                // so each AddIsBusy is matched once.
                RemoveIsBusy();
            }
        }

    #endregion
    }
}
