/*
 * Fills the consolidated data-entry tab from a loaded voucher and its calling context, and decides
 * when the draft and approve actions may run. SetVoucherDetails builds the line view models
 * through SetTransactionLines, resets the number and status for added, copied or undone vouchers,
 * and records the current status. For fund requests, GetFundRequestDetails fetches the request
 * details and converts the outstanding amount into the debit account currency through
 * GetCurrencyRate and CalculateAmounts. It then inserts the record and clears dirty flags. The
 * conversion passes its state through the _totalAmt, _baseCurrId, _debitCurrId and
 * _totalOrignalAmt fields, so these must be set before GetCurrencyRate runs. SaveAsDraft and
 * Approve each set the voucher status and a flag before calling the shared Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region member functions

        /// <summary>
        /// Prepares the inter-vessel lookup and the parent company fields, then works out the loan
        /// label and whether the child-voucher option is offered. When generalLedger is given, the
        /// lookup is preselected from the stored voucher.
        /// </summary>
        private void SetInterVesselDetails(LedgerViewModel parameter, GeneralLedgerVoucher generalLedger)
        {
            if (VesselLookup == null)
            {
                // Created only once, so later calls reuse the same lookup and its selection
                // handler.
                VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged);
            }

            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                ParentCHHId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                // Takes the owner from the first vessel management detail only. It is null when
                // that list is missing or empty.
                ParentWELNERENOwner = parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null && parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any() ? parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Select(x => x.WelnerenOwner).FirstOrDefault() : null;
                ParentCoyCurr = parameter.Entity.AccoutingCompanyDetails.CoyCurr;
                ParentCoyId = parameter.Entity.AccoutingCompanyDetails.CoyId;
                // False while no voucher is loaded.
                IsInterVesselVoucher = _voucher!=null && _voucher.VoucherType == JournalType.InterVessel;

                // A parameter that is itself a child shows the parent label and is never offered
                // the child option.
                if (parameter.Entity.IsChildVoucher)
                {
                    LoanToAndFromVesselLable = "Parent Inter Vessel";
                    IsChildVoucher = false;
                }
                else
                {
                    LoanToAndFromVesselLable = generalLedger != null && generalLedger.IsChildVoucher ? "Parent Inter Vessel" : "Child Inter Vessel";
                    if (!Parameter.Entity.EnableEdit)
                    {
                        IsChildVoucher = false;
                    }
                    else
                    {
                        // Example: an editable draft whose child flag is not set yields true, and
                        // the same voucher once Posted or EXPORTED yields false. A null
                        // generalLedger also yields true.
                        IsChildVoucher = ((generalLedger != null && (generalLedger.IsChildVoucher == true || generalLedger.Status == GLVoucherStatus.Posted || generalLedger.Status == GLVoucherStatus.EXPORTED)) ? false : true);
                    }

                }
            }

            if (generalLedger != null)
            {
                this._flag = true;
                // The wrapper holds only the inter-vessel company id, vessel name and vessel id
                // taken from the stored voucher, not a full vessel record.
                this.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        AccountingCompanyId = generalLedger.CoyIdInterVessel,
                        VesselName = generalLedger.WELNERENVesselName,
                        VesselId = generalLedger.VesselId
                    }),
                };
            }
        }

        /// <summary>
        /// Runs only when the parameter carries a fund request. A cancelled fetch leaves the
        /// response null, so nothing is inserted, and the busy counter is released in every case.
        /// </summary>
        private async Task GetFundRequestDetails(LedgerViewModel parameter, System.Threading.CancellationToken cancelToken)
        {
            if (parameter.Entity.FundRequestDetail != null)
            {
                FRDetailsForVocuherResponse response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSFinanceAPI.GetFRDetailsForVocuher(parameter.Entity.FundRequestDetail.FrmId, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // These fields feed CalculateAmounts: the request currency serves as the base
                    // and the debit account's chart currency as the target.
                    this._debitCurrId = response.DebitAccount.ChartCurrencyId;
                    this._baseCurrId = response.Currency;
                    this._totalAmt = parameter.Entity.FundRequestDetail.OutstandingAmt;
                    this._totalOrignalAmt = null;
                    // With a chart currency the amount is converted. Without one, the outstanding
                    // amount is used as it stands.
                    if (response.DebitAccount.ChartCurrencyId != null)
                    {
                        await GetCurrencyRate(response);
                        // After conversion this is the rounded amount, or zero when either rate is
                        // missing. It stays null when no rate history is held at all.
                        response.Amount = _totalOrignalAmt;
                    }
                    else
                    {
                        response.Amount = parameter.Entity.FundRequestDetail.OutstandingAmt;
                    }
                    response.FundRequestDate = parameter.Entity.FundRequestDetail.ReqFrom.Value;
                    // CleanupIsDirty is passed in as a callback and also run straight after, so
                    // inserting the record does not leave the tab marked dirty.
                    DataEntry.InsertFrRecord(response, CleanupIsDirty);
                    CleanupIsDirty();
                }
            }
        }

        /// <summary>
        /// Fetches effective rates only for currencies not yet cached in CurrHistoryList, then
        /// recomputes the amount from the whole cached list. Example: with request currency A
        /// cached and debit currency B not, only B is requested.
        /// </summary>
        public async Task GetCurrencyRate(FRDetailsForVocuherResponse response)
        {
           

            if (CurrHistoryList == null)
            {
                CurrHistoryList = new List<CurrencyHistoryDetail>();
            }

            List<string> currencyIds = new List<string>();

            if (!String.IsNullOrEmpty(response.Currency))
            {
                currencyIds.Add(response.Currency);
            }
            if (!String.IsNullOrEmpty(response.DebitAccount.ChartCurrencyId))
            {
                currencyIds.Add(response.DebitAccount.ChartCurrencyId);
            }

            // Distinct drops the duplicate when the request and debit currencies are the same.
            currencyIds = currencyIds.Distinct().ToList();
            currencyIds.RemoveAll(x => CurrHistoryList.Any(y => y.CurId == x));

            if (currencyIds.Any())
            {
                try
                {
                    // The fetch uses the tab's own current cancellation token, created after the
                    // previous one is released, rather than a token from the caller.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Rates are requested as effective at this moment, and that time is kept in
                    // _dateTime.
                    _dateTime = DateTime.Now;
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, _dateTime, token);
                    if (result != null)
                    {
                        _currHistoryList.AddRange(result.ToList());
                    }
                }
                catch (OperationCanceledException)
                { }
              
            }
            // Runs even when nothing was fetched, so the cached rates still produce an amount.
            CalculateAmounts(CurrHistoryList);
        }

        /// <summary>
        /// Converts _totalAmt as amount × debit rate ÷ base rate, rounded to two places. Example:
        /// 100 with a base rate of 1 and a debit rate of 3.5 gives 350.00. When either rate is
        /// missing, any earlier value is kept rounded, or zero if it was null. When the list is
        /// null or empty, nothing changes.
        /// </summary>
        public void CalculateAmounts(List<CurrencyHistoryDetail> CurrHisList)
        {
            if (CurrHisList != null && CurrHisList.Any())
            {
                var baseCHD = CurrHisList.Where(x => x.CurId == _baseCurrId).FirstOrDefault();
                var otherCHD = CurrHisList.Where(x => x.CurId == _debitCurrId).FirstOrDefault();

                // The value is cleared before each fund request, so a skipped conversion leaves
                // no amount from an earlier request.
                _totalOrignalAmt = _totalOrignalAmt != null ? Math.Round(_totalOrignalAmt.Value, 2) : _totalOrignalAmt;

                if (baseCHD != null && baseCHD.CrhRate != null && otherCHD != null && otherCHD.CrhRate != null)
                {
                    // Each rate becomes a decimal by formatting it and parsing the text with
                    // NumberStyles.Float, which accepts exponent notation. A null _totalAmt makes
                    // the product null, which the next step turns into zero.
                    this._totalOrignalAmt = ((this._totalAmt * (decimal.Parse(otherCHD.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float))) / decimal.Parse(baseCHD.CrhRate.Value.ToString(), System.Globalization.NumberStyles.Float));
                }
                this._totalOrignalAmt = _totalOrignalAmt != null ? Math.Round(_totalOrignalAmt.Value, 2) : decimal.Zero;
            }
        }

        /// <summary>
        /// Returns null when either argument is empty or the call is cancelled. The busy counter is
        /// touched only when a call is actually made.
        /// </summary>
        private async Task<FrJournalVesDetRes> GetFundDetailByVoucherAndCoy(string coyId, string vouher, System.Threading.CancellationToken cancelToken)
        {
            FrJournalVesDetRes response = null;
            if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(vouher))
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSFinanceAPI.GetFundDetailByVoucherAndCoy(coyId, vouher, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return response;
        }

        /// <summary>
        /// Copies the voucher type to the parameter and builds the lines. For the add, copy and
        /// undo views it also strips the voucher number and forces DRAFT, so the result is saved as
        /// a new voucher.
        /// </summary>
        private async Task SetVoucherDetails(LedgerViewModel parameter, System.Threading.CancellationToken cancelToken)
        {
            parameter.VoucherType = _voucher.VoucherType.GetDescription();
            parameter.Entity.EntryType = _voucher.VoucherType;
            // Lines are built before the number is cleared, so each line view model receives the
            // voucher number as it was loaded.
            await SetTransactionLines(parameter, cancelToken);

            if (parameter.Entity.CallingView == MainGridMenu.GeneralLedgerAdd || parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry)
            {
                _voucher.VoucherNumber = null;
                parameter.Entity.VoucherNo = null;
                parameter.VoucherNumber = "New";
                parameter.VoucherStatus = null;
                _voucher.Entity.Status = GLVoucherStatus.DRAFT;
            }

            if (_voucher != null)
            {
                // Taken after the reset above, so it is DRAFT for added, copied or undone
                // vouchers.
                _currentStatus = _voucher.Status;
            }

        }

        /// <summary>
        /// Wraps each stored line in an editable view model and replaces DataEntry with a new
        /// collection, which is reset and refreshed before it is used.
        /// </summary>
        private async Task SetTransactionLines(LedgerViewModel parameter, System.Threading.CancellationToken cancelToken)
        {
            if (_voucher.LineDetail != null)
            {
                var voucherWrappers = _voucher.LineDetail.Select(vd => new GeneralLedgerAddEditViewModel(NavigationContext, parameter.Entity.AccoutingCompanyDetails, _voucher.VoucherNumber,
                                                                                                                        _voucher.VoucherType, _voucher.Status, null, null, null,
                                                                                                                        vd, parameter.Entity.EnableEdit, RaiseCommandChanges)).ToList();


                DataEntry = new ConsGeneralLedgerAddEditCollectionViewModel(NavigationContext, voucherWrappers, parameter.Entity.AccoutingCompanyDetails, _voucher, RaiseCommandChanges, parameter.Entity.EnableEdit);
                DataEntry.Reset();
                await DataEntry.RefreshItems(cancelToken);

            }

            // Copied and undone vouchers start with every line enabled and with the attachment
            // flags on both accounts cleared and then recomputed.
            if (parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry)
            {
                ShowAddVoucherDocument = true;
                foreach (GeneralLedgerAddEditViewModel item in _dataEntry)
                {
                    item.Enable = true;

                    if (item.DebitAccount != null)
                    {
                        item.DebitAccount.IsDocumentAttached = false;
                    }

                    if (item.CreditAccount != null)
                    {
                        item.CreditAccount.IsDocumentAttached = false;
                    }
                    item.RefreshIsDocumentAttached();
                }
                DataEntry.IsCallingViewCopyVoucher = true;
                // Run with no argument right after the copy flag is set, so the command sees the
                // collection in copy mode.
                DataEntry.EditDateCommand.Execute(null);
            }
        }

        /// <summary>
        /// Clears dirty state from the bottom up: each line with its accounts and auxiliary
        /// lookups, then the collection, then the voucher, then the new-document list. ToList takes
        /// a snapshot of each collection before iterating over it.
        /// </summary>
        private void CleanupIsDirty()
        {
            if (_dataEntry != null)
            {
                if (_dataEntry.Any())
                {
                    _dataEntry.ToList().ForEach(x =>
                    {
                        x.ClearIsDirty();

                        if (x.CreditAccount != null)
                        {
                            x.CreditAccount.ClearIsDirty();
                        }

                        if (x.DebitAccount != null)
                        {
                            x.DebitAccount.ClearIsDirty();
                        }
                        if (x.CreditAuxiliaryLookups != null) { x.CreditAuxiliaryLookups.ClearIsDirty(); }
                        if (x.DebitAuxiliaryLookups != null) { x.DebitAuxiliaryLookups.ClearIsDirty(); }
                    });
                }
                _dataEntry.ClearIsDirty();
            }

            if (_voucher != null)
            {
                _voucher.ClearIsDirty();
            }
            if (_newVoucherDocList != null)
            {
                if (_newVoucherDocList.Any())
                {
                    _newVoucherDocList.ToList().ForEach(x => x.ClearIsDirty());
                }
                _newVoucherDocList.ClearIsDirty();
            }
        }

        /// <summary>
        /// Re-queries CanExecute for the draft, save, cancel and add-document commands and invokes
        /// the status callback, skipping any that are not yet created. Lines receive this method as
        /// a callback, so their edits refresh the buttons.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_saveAsDraftCommand != null)
            {
                _saveAsDraftCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_commandStatusChanges != null)
            {
                _commandStatusChanges();
            }

            if (_addVoucherDocumentCommand != null)
            {
                AddVoucherDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Draft saving needs an editable parameter and a loaded voucher. Fund transfers with
        /// _isDraftSave set may save without being dirty, and inter-vessel vouchers need only to be
        /// dirty, with no lines required. Every other case needs dirty state, at least one line and
        /// no pending new row.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null)
            {
                if (_voucher.VoucherType == JournalType.FUND_TRANSFER && _isDraftSave)
                {
                    return NavigationContext != null && DataEntry != null && DataEntry.Any() && !DataEntry.IsAddnew;
                }
                else if (_voucher.VoucherType == JournalType.FUND_TRANSFER && _isDraftSave == false)
                {
                    return NavigationContext != null && NavigationContext.IsDirty && DataEntry != null && DataEntry.Any() && !DataEntry.IsAddnew;
                }
                else if(_voucher.VoucherType == JournalType.InterVessel)
                {
                    return NavigationContext != null && NavigationContext.IsDirty;
                }
                return NavigationContext != null && NavigationContext.IsDirty && DataEntry != null && DataEntry.Any() && !DataEntry.IsAddnew;

            }
            return false;
        }

        public async Task SaveAsDraft()
        {
            // When validation fails, the status is left unchanged and nothing is saved.
            if (Validate())
            {
                _voucher.Entity.Status = GLVoucherStatus.DRAFT;
                _savingAsDraft = true;
                await Save();
            }
        }

        /// <summary>
        /// Posting is refused with a warning while any line is changed, deleted or newly added, or
        /// while inter-vessel company changes are unsaved. With no lines, nothing happens.
        /// Otherwise the status becomes Posted and Save runs with _savingAsApproved set.
        /// </summary>
        public async Task Approve()
        {
            if (DataEntry!=null && DataEntry.Any())
            {
                if (DataEntry.Where(item => item.IsEntityChanged).Any() || DataEntry.DeletedList.Any() || DataEntry.IsAddnew)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, EvraTo.Framework.Ledger.Model.Messages.SaveVoucherChangesMessage);
                }
                else if (_voucher != null && _voucher.VoucherType == JournalType.InterVessel && _isInterVesselCoyChanges)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, EvraTo.Framework.Ledger.Model.Messages.SaveVoucherChangesMessage);
                }
                else
                {
                    _voucher.Entity.Status = GLVoucherStatus.Posted;
                    _savingAsApproved = true;
                    await Save();
                }
            }
        }

        #endregion
    }
}
