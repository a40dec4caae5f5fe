/*
 * Prepares the ledger data-entry tab for one voucher and handles its draft and approve actions. It
 * sets the inter-vessel parent/child state and the vessel lookup, and prefills a fund-request line
 * whose amount may be converted between currencies. It builds one line view model per voucher line
 * and clears dirty flags after loading. The fund-request path must set _baseCurrId, _debitCurrId,
 * _totalAmt and _totalOrignalAmt before GetCurrencyRate, because CalculateAmounts reads those
 * fields and writes the converted amount back into _totalOrignalAmt. RaiseCommandChanges is handed
 * to every line and to the collection, so edits there refresh the draft, save, cancel and
 * add-document commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.DataServices.Shared.Common;
using System.Windows;
using EvraTo.Framework.Common.Module;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Utilities;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        private void SetInterVesselDetails(LedgerViewModel parameter, GeneralLedgerVoucher generalLedger)
        {
            // The lookup is created only once, with VesselLookup_SelectedItemChanged as its
            // selection callback, and later calls reuse it.
            if (VesselLookup == null)
            {
                VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged);
            }

            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                ParentCHHId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                // Takes the WelnerenOwner of the first vessel management entry, or null when that
                // list is null or empty.
                ParentWELNERENOwner = parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null && parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any() ? parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Select(x => x.WelnerenOwner).FirstOrDefault() : null;
                ParentCoyCurr = parameter.Entity.AccoutingCompanyDetails.CoyCurr;
                ParentCoyId = parameter.Entity.AccoutingCompanyDetails.CoyId;

                // True only when a voucher is loaded and its type is InterVesselVoucher; a null
                // _voucher gives false.
                IsInterVesselVoucher = _voucher != null ? _voucher.VoucherType == JournalType.InterVesselVoucher ? true : false : false;

                // When the navigated entity is itself a child voucher, the label names the parent
                // and IsChildVoucher is false. Otherwise IsChildVoucher is true unless the loaded
                // ledger is a child, Posted or Approved. For example, a draft non-child voucher
                // gives true, and an approved one gives false.
                if (parameter.Entity.IsChildVoucher)
                {
                    LoanToAndFromVesselLable = "Parent Inter Vessel";
                    IsChildVoucher = false;
                }
                else
                {
                    LoanToAndFromVesselLable = (generalLedger != null && generalLedger.IsChildVoucher) ? "Parent Inter Vessel" : "Child Inter Vessel";
                    IsChildVoucher = (generalLedger != null && (generalLedger.IsChildVoucher || generalLedger.Status == GLVoucherStatus.Posted || generalLedger.Status == GLVoucherStatus.Approved)) ? false : true;
                }
                
                // Overrides the result above: with editing disabled, IsChildVoucher is always
                // false.
                if (!Parameter.Entity.EnableEdit)
                {
                    IsChildVoucher = false;
                }
            }

            if (generalLedger != null)
            {
                // _flag is set before SelectedItem is assigned. The selected vessel is rebuilt
                // from the ledger's inter-vessel company id, vessel name and vessel id.
                _flag = true;
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>{ Entity = new VesselLookupWrapper(new ManagementVesselDetail { AccountingCompanyId = generalLedger.CoyIdInterVessel, VesselName = generalLedger.WELNERENVesselName, VesselId = generalLedger.VesselId }) };
            }
        }

        /// <summary>
        /// Does nothing unless navigation carried a fund request. The result is inserted as a
        /// voucher line with its amount set either by conversion or from the outstanding amount.
        /// </summary>
        private async Task GetFundRequestDetails(LedgerViewModel parameter,CancellationToken cancelToken)
        {
            // If a fund request is details are present on navigation, then do the necessary operations to populate the voucher. At DE Tab Open
            if (parameter.Entity.FundRequestDetail != null)
            {
                FRDetailsForVocuherResponse response = null;
                try
                {
                    // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is
                    // released on success, cancellation or any other exception.
                    AddIsBusy();
                    response = await VMService.DataService.SSFinanceAPI.GetFRDetailsForVocuher(parameter.Entity.FundRequestDetail.FrmId,cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled request leaves response null, so no line is inserted and no dirty
                // flags are cleared.
                if (response != null)
                {
                    // These fields are the inputs CalculateAmounts reads during GetCurrencyRate,
                    // so they must be set before that call.
                    _debitCurrId = response.DebitAccount.ChartCurrencyId;
                    _baseCurrId = response.Currency;
                    _totalAmt = parameter.Entity.FundRequestDetail.OutstandingAmt;
                    _totalOrignalAmt = null;
                        
                    // With a chart currency on the debit account the amount is converted. If the
                    // rate cache is still empty after the lookup, the amount stays null; if the
                    // cache has entries but a rate is missing, the amount becomes zero.
                    if (response.DebitAccount.ChartCurrencyId != null)
                    {
                        await GetCurrencyRate(response);
                        response.Amount = _totalOrignalAmt;
                    }
                    else
                    {
                        response.Amount = parameter.Entity.FundRequestDetail.OutstandingAmt;
                    }

                    response.FundRequestDate = parameter.Entity.FundRequestDetail.ReqFrom.Value;
                    // CleanupIsDirty is passed as a callback and is also run right after the
                    // insert, so the prefilled line counts as unchanged.
                    DataEntry.InsertFrRecord(response, CleanupIsDirty);
                    // Cleanup Isdirty flags
                    CleanupIsDirty();
                }
               
            }

           
        }

        /// <summary>
        /// Fetches rates only for currencies not yet in CurrHistoryList, then always runs
        /// CalculateAmounts against the whole cache.
        /// </summary>
        public async Task GetCurrencyRate(FRDetailsForVocuherResponse response)
        {
            if (CurrHistoryList == null)
            {
                CurrHistoryList = new List<CurrencyHistoryDetail>();
            }

            var currencyIds = new List<string>();
            if (!string.IsNullOrEmpty(response.Currency))
            {
                currencyIds.Add(response.Currency);
            }
            if (!string.IsNullOrEmpty(response.DebitAccount.ChartCurrencyId))
            {
                currencyIds.Add(response.DebitAccount.ChartCurrencyId);
            }
            // Example: if Currency and ChartCurrencyId are the same id, Distinct leaves one entry.
            // If that id is already cached, RemoveAll empties the list and no service call is
            // made.
            currencyIds = currencyIds.Distinct().ToList();
            currencyIds.RemoveAll(x => CurrHistoryList.Any(y => y.CurId == x));
            if (currencyIds.Any())
            {
                try
                {
                    // The previous cancellation token is released before a new one is created for
                    // this request.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Rates are taken as effective at the current local time, and that time is
                    // kept in _dateTime.
                    _dateTime = DateTime.Now;
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, _dateTime, cancelToken);

                    if (result != null)
                    {
                        // Fetched rates are appended to the cached list, so later calls skip these
                        // currencies.
                        _currHistoryList.AddRange(result.ToList());
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }

            // Also runs after a cancelled fetch, using whatever rates are already cached.
            CalculateAmounts(CurrHistoryList);
        }

        /// <summary>
        /// A null or empty list leaves _totalOrignalAmt untouched. Otherwise the first rate found
        /// for each currency id is used.
        /// </summary>
        public void CalculateAmounts(List<CurrencyHistoryDetail> CurrHisList)
        {
            if (CurrHisList != null)
            {
                if (CurrHisList.Any())
                {
                    var BaseAmount = CurrHisList.Where(x => x.CurId == _baseCurrId).FirstOrDefault();
                    var DebitAmount = CurrHisList.Where(x => x.CurId == _debitCurrId).FirstOrDefault();

                    // GetFundRequestDetails clears the value before each fund request, so a
                    // missing rate below leaves no amount from an earlier request.
                    _totalOrignalAmt = _totalOrignalAmt != null ? Math.Round((decimal)_totalOrignalAmt, 2) : _totalOrignalAmt;

                    if (BaseAmount != null && BaseAmount.CrhRate != null && DebitAmount != null && DebitAmount.CrhRate != null)
                    {
                        // Converts the outstanding amount from the base currency into the debit
                        // account's currency as amount * debitRate / baseRate. Example: 1000 at a
                        // debit rate of 1.25 and a base rate of 0.5 gives 2500. If either rate is
                        // not found, no amount is set here and it becomes zero below.
                        _totalOrignalAmt = ((_totalAmt * decimal.Parse(DebitAmount.CrhRate.ToString(), System.Globalization.NumberStyles.Float)) / decimal.Parse(BaseAmount.CrhRate.ToString(), System.Globalization.NumberStyles.Float));
                    }

                    // A null amount becomes zero, and the result is rounded to two decimals. For
                    // example, 1234.5678 gives 1234.57.
                    _totalOrignalAmt = Math.Round((decimal)(_totalOrignalAmt != null ? _totalOrignalAmt : decimal.Zero), 2);
                }
            }
        }

        /// <summary>
        /// Returns null when either argument is null or empty, or when the request is cancelled.
        /// </summary>
        private async Task<FrJournalVesDetRes> GetFundDetailByVoucherAndCoy(string coyId, string vouher, CancellationToken cancelToken)
        {
            FrJournalVesDetRes response = null;
            if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(vouher))
            {
                try
                {
                    AddIsBusy();
                    response = await VMService.DataService.SSFinanceAPI.GetFundDetailByVoucherAndCoy(coyId, vouher, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return response;
        }

        private async Task SetVoucherDetails(LedgerViewModel parameter, CancellationToken cancelToken)
        {
            // The voucher type is copied to the parameter both as its description text and as the
            // entry type.
            parameter.VoucherType = _voucher.VoucherType.GetDescription();
            parameter.Entity.EntryType = _voucher.VoucherType;

            // Initialize the GLVoucher Details
            await SetTransactionLines(parameter, cancelToken);

            // A default calling view, a copy or an undo is treated as a new voucher. The number is
            // cleared, "New" is shown and the status is reset to Draft after the lines were built.
            if (parameter.Entity.CallingView == default(MainGridMenu) || parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry)
            {
                _voucher.VoucherNumber = null;
                parameter.Entity.VoucherNo = null;
                parameter.VoucherNumber = "New";
                parameter.VoucherStatus = null;
                _voucher.Entity.Status = GLVoucherStatus.Draft;

            }


            if (_voucher != null)
            {
                // The status is captured only after the reset above, so a copied or undone voucher
                // records Draft.
                _currentStatus = _voucher.Status;
            }
        }

        /// <summary>
        /// Builds one GeneralLedgerAddEditViewModel per voucher line and wraps them in a new
        /// collection, which is reset and then refreshed. No collection is built when LineDetail is
        /// null.
        /// </summary>
        private async Task SetTransactionLines(LedgerViewModel parameter,
                                               CancellationToken cancelToken)
        {
            if (_voucher.LineDetail != null)
            {
                // Each line gets the voucher's number, type and status, the edit flag and
                // RaiseCommandChanges. The consolidated-view flag is false whenever Parameter or
                // its entity is null.
                var voucherWrappers = _voucher.LineDetail.Select(vd => new GeneralLedgerAddEditViewModel(NavigationContext,
                                                                                                         parameter.Entity.AccoutingCompanyDetails, 
                                                                                                         _voucher.VoucherNumber,
                                                                                                         _voucher.VoucherType,
                                                                                                         _voucher.Status,
                                                                                                         null,
                                                                                                         null,
                                                                                                         null,
                                                                                                         vd,
                                                                                                         parameter.Entity.EnableEdit,
                                                                                                         RaiseCommandChanges,
                                                                                                         null,
                                                                                                         _accCompanyCurrencyRateHelper,
                                                                                                         Parameter != null && Parameter.Entity != null ? Parameter.Entity.IsConsolidatedGLView : false)).ToList();
                DataEntry = new GeneralLedgerAddEditCollectionViewModel(NavigationContext, 
                                                                        voucherWrappers, 
                                                                        parameter.Entity.AccoutingCompanyDetails, 
                                                                        _voucher, 
                                                                        RaiseCommandChanges,                                                              
                                                                        _accCompanyCurrencyRateHelper,
                                                                        parameter.Entity.EnableEdit,
                                                                        Parameter != null && Parameter.Entity != null ?  Parameter.Entity.IsConsolidatedGLView : false);
                DataEntry.Reset();

                await DataEntry.RefreshItems(cancelToken);
            }

            // For a copy or undo, every line is enabled and both accounts lose their
            // document-attached flag, so the new voucher starts without attachments. The
            // collection is then marked as a copy and its date-edit command is run.
            if (parameter.Entity.CallingView == MainGridMenu.CopyVoucher || parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry)
            {
                ShowAddVoucherDocument = true;
                foreach (var item in _dataEntry)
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

                DataEntry.EditDateCommand.Execute(null);
                
            }

        }

        /// <summary>
        /// Clears dirty flags from the bottom up: each line, its accounts and auxiliary lookups,
        /// then the line collection, the voucher and the new-document list. ToList takes a snapshot
        /// before ForEach runs.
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

                        if (x.CreditAuxiliaryLookups != null)
                        {
                            x.CreditAuxiliaryLookups.ClearIsDirty();
                        }
                        if(x.DebitAuxiliaryLookups != null)
                        {
                            x.DebitAuxiliaryLookups.ClearIsDirty();
                        }

                    });
                }
                // The collection's own flag is cleared even when it has no lines.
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

        #region Command Related

        /// <summary>
        /// Each command is re-evaluated only if it has already been created, and the extra status
        /// callback runs only when one was supplied.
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
        /// Returns false whenever editing is disabled.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            if(Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                // For Vvjv while _isDraftSave is set, saving needs lines and no pending add, but
                // not a dirty context.
                if (_voucher.VoucherType == JournalType.Vvjv && _isDraftSave)
                {
                    return  NavigationContext != null &&
                       DataEntry != null &&
                       DataEntry.Any() &&
                       !DataEntry.IsAddnew;
                }
                else if (_voucher.VoucherType == JournalType.Vvjv && !_isDraftSave)
                {
                    return  NavigationContext != null &&
                        NavigationContext.IsDirty &&
                        DataEntry != null &&
                        DataEntry.Any() &&
                        !DataEntry.IsAddnew;
                }
                else if (_voucher.VoucherType == JournalType.InterVesselVoucher)
                {
                    return  NavigationContext != null &&
                        NavigationContext.IsDirty;
                }
                else
                {
                    return NavigationContext != null &&
                       NavigationContext.IsDirty &&
                       DataEntry != null &&
                       DataEntry.Any() &&
                       !DataEntry.IsAddnew;
                }
            }
            else
            {
                return false;
            }
        }

        public async Task SaveAsDraft()
        {
            // Nothing changes if validation fails. Otherwise the Draft status and the
            // _savingAsDraft flag are set before Save runs.
            if (Validate())
            {
                _voucher.Entity.Status = GLVoucherStatus.Draft;
                _savingAsDraft = true;
                await Save();
            }
        }

        /// <summary>
        /// With no lines, nothing happens.
        /// </summary>
        public async Task Approve()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                // Initial Check to see if there are changes in the transaction pane and verify that changes exists in deletedItems
                if (DataEntry.Where(item => item.IsEntityChanged ).Any() ||
                    DataEntry.DeletedList.Any() || DataEntry.IsAddnew)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, EvraTo.Framework.Ledger.Model.Messages.SaveVoucherChangesMessage);
                }
                else if(_voucher != null && _voucher.VoucherType == JournalType.InterVesselVoucher && _isInterVesselCoyChanges)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, EvraTo.Framework.Ledger.Model.Messages.SaveVoucherChangesMessage);
                }
                else
                {
                    // The Approved status and the _savingAsApproved flag are set before Save runs.
                    _voucher.Entity.Status = GLVoucherStatus.Approved;
                    _savingAsApproved = true;
                    await Save();
                }
            }


        }

        #endregion
    }
}
