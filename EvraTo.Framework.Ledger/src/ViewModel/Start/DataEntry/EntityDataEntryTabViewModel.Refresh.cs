/*
 * Reloads the ledger data-entry tab from the ledger view model passed in, either opening a stored
 * voucher or starting a new one. For a stored voucher it fetches the voucher and its GL mapping,
 * flags suspense-recovery vouchers opened from the pending-approval or rejected lists, then builds
 * the header and fills its details. For a new voucher it builds an empty header and, when
 * spreadsheet rows were supplied, turns each row into one line with a debit and a credit account.
 * It loads account auxiliary flags and currency rates in parallel and applies them to each line by
 * its transaction date. One cancellation token, created at the start, is shared by every load;
 * unless a stored voucher fails to load, the method ends by refreshing tab visibility and command
 * states, and by validating the journal when bank-file details are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Framework;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region ItemTemplate

        /// <summary>
        /// Declared async void, so callers cannot await it, and any exception other than a caught
        /// cancellation escapes to the synchronization context rather than to the caller.
        /// </summary>
        public override async void Refresh(LedgerViewModel parameter)
        {

            // Dirty state is cleared and the token is replaced before any load starts, so every
            // await below runs under the token created here.
            CleanupIsDirty();
            RaisePropertyChanged(() => IsApproveAndSaveVisible);
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();


            // The stored-voucher path needs a voucher number and a company with a non-empty CoyId.
            // Anything short of that falls to the new-voucher path, or to no loading at all when
            // the company details are missing.
            if (parameter != null && parameter.Entity != null && parameter.Entity.VoucherNo != null && parameter.Entity.AccoutingCompanyDetails != null && !string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyId))
            {
                ShowAddVoucherDocument = false;
                // An inactive accounting company opens the voucher read-only; otherwise EnableEdit
                // keeps whatever value the entity already had.
                if (parameter.Entity.AccCompPreview.IsInactive)
                {
                    parameter.Entity.EnableEdit = false;
                }
                _coyCur = parameter.Entity.AccoutingCompanyDetails.CoyCurr;
                RaisePropertyChanged(() => parameter.Entity.EnableEdit);

                // At this point _voucher still holds the header from any earlier refresh, or null,
                // because it is only replaced after the load below.
                if (_isBusyStatusChanged != null)
                {
                    _isBusyStatusChanged(_voucher, true);
                }

                // The voucher is fetched first and the GL mapping second, one after the other,
                // under the same token.
                var data = await GetVoucherAsync(cancelToken, parameter);

                try
                {

                    var gl = this.VMService.DataService.SSFinanceAPI;
                    var glVoucherParams = new GLVoucherMappingRequest();

                    glVoucherParams.VoucherNo = parameter.Entity.VoucherNo;
                    glVoucherParams.AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId;

                    // If this call is cancelled, the catch below swallows it and _mappingResponse
                    // keeps the value it held before this refresh.
                    _mappingResponse = await gl.GetGLVoucherMapping(glVoucherParams, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }

                // Suspense-recovery marking applies only when the voucher was opened from the
                // pending-approval or rejected-voucher lists, and only when the mapping reports
                // recovery or reverse recovery.
                if (parameter.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers || parameter.Entity.CallingView == MainGridMenu.RejectedVoucher)
                {
                    if (_mappingResponse != null && (_mappingResponse.IsSuspenseRecoveryVoucher || _mappingResponse.IsReverseSuspenseRecoveryVoucher))
                    {
                        Parameter.Entity.IsSuspenseRecoveryVoucher = true;
                    }
                }

                if (data != null)
                {
                    _voucher = new GeneralLedgerVoucherHeaderViewModel(data, NavigationContext);
                    _voucher.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                }
                else
                {
                    // Returning here skips the busy-status reset, the tab-visibility callback,
                    // RaiseCommandChanges and journal validation at the end of the method.
                    return;
                }

                if (_isBusyStatusChanged != null)
                {
                    _isBusyStatusChanged(_voucher, false);
                }
                // _voucher cannot be null here, because a null result already returned above.
                if (_voucher != null)
                {
                    await SetVoucherDetails(parameter, cancelToken);
                }
                // Runs only after SetVoucherDetails has completed, so the loaded details are in
                // place before this call.
                _voucher.SetStartMarkDirty();
            }
            else
            {
                // A new voucher needs only the company details. The number is cleared and shown as
                // "New", and the header is created from the entity's entry type and company id.
                if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
                {
                    _coyCur = parameter.Entity.AccoutingCompanyDetails.CoyCurr;
                    parameter.Entity.VoucherNo = null;
                    parameter.VoucherNumber = "New";
                    this.ShowAddVoucherDocument = true;
                    _voucher = new GeneralLedgerVoucherHeaderViewModel(NavigationContext, parameter.Entity.EntryType, parameter.Entity.AccoutingCompanyDetails.CoyId);
                    _voucher.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                    // The displayed voucher type comes from the new header's JournalType
                    // description, not from the entity.
                    parameter.VoucherType = _voucher.VoucherType.GetDescription<JournalType>();
                    List<GeneralLedgerAddEditViewModel> account = new List<GeneralLedgerAddEditViewModel>();
                    // Rows are imported only when the import flag is set and ExcelRequest holds at
                    // least one row; otherwise account stays empty and the data-entry collection
                    // starts with no lines.
                    if (parameter.HasImportLines && parameter.ExcelRequest != null && parameter.ExcelRequest.Any())
                    {
                        try
                        {

                            // The matching RemoveIsBusy sits in the finally block, so the busy
                            // count is restored on success, on cancellation and on any other
                            // exception.
                            this.AddIsBusy();

                            var accountList = new List<string>();
                            accountList.AddRange(parameter.ExcelRequest.Where(y => !string.IsNullOrEmpty(y.CR_Account)).Select(x => x.CR_Account).ToList());
                            accountList.AddRange(parameter.ExcelRequest.Where(y => !string.IsNullOrEmpty(y.DR_Account)).Select(x => x.DR_Account).ToList());
                            // Credit codes are added before debit codes and blanks are skipped.
                            // For example, rows (DR A, CR B) and (DR B) give [B, A, B], which
                            // Distinct reduces to [B, A] for a single auxiliary lookup.
                            accountList = accountList.Distinct().ToList();
                            // Both tasks are declared outside the WhenAll call so their Result can
                            // be read after it, including inside the per-line currency step.
                            Task<List<ApplicableAccountAuxiliaries>> auxlist = null;
                            Task<List<CurrencyHistoryDetail>> curRateList = null;
                            // Auxiliary flags and currency rates load in parallel. Both helpers
                            // catch their own cancellation and return null or an empty list, so
                            // their Results can be read below.
                            await Task.WhenAll(auxlist = GetApplicableAuxFlags(parameter.Entity.AccoutingCompanyDetails.CoyId, accountList, cancelToken), curRateList = GetCurrencyRate(cancelToken, parameter.ExcelRequest, parameter.Entity.AccoutingCompanyDetails.CoyCurr, parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr)).WithCatchCancellation();
                            // Each row takes the current number for both RecordNumber and
                            // SortOrderNumber, and the post-increment in SortOrderNumber moves it
                            // on. The first row gets 1 and 1, the second 2 and 2.
                            var newLineNumber = 1;
                            foreach (var item in parameter.ExcelRequest)
                            {
                                // The currency type is null when the auxiliary list is missing or
                                // empty, when the account cell is blank, when no entry has that
                                // account code, or when the matched entry has an empty
                                // ChartCurrencyType. The bank-account flag falls back to false in
                                // the same cases.
                                string drCurType = (auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account)) ? (!string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault().ChartCurrencyType : null ) : null;
                                bool drIsBankAcc = (auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account)) ? (auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;
                                
                                string crCurType = (auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account)) ? (!string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault().ChartCurrencyType : null) : null;
                                bool crIsBankAcc = (auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account)) ? (auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;

                                // These matched entries gate each auxiliary id below. An id from
                                // the row is kept only when the account's flag for that auxiliary
                                // is true and the cell is not empty; otherwise it is null.
                                ApplicableAccountAuxiliaries drAux = (auxlist != null && auxlist.Result != null && !string.IsNullOrEmpty(item.DR_Account)) ? auxlist.Result.Where(y => y.AccountCode == item.DR_Account).FirstOrDefault() : null;
                                ApplicableAccountAuxiliaries crAux = (auxlist != null && auxlist.Result != null && !string.IsNullOrEmpty(item.CR_Account)) ? auxlist.Result.Where(y => y.AccountCode == item.CR_Account).FirstOrDefault() : null;

                                // The line is built with the header's number, type and status, and
                                // with the entity's EnableEdit. RaiseCommandChanges and
                                // SetRecoveryTotalAmount are passed in as callbacks.
                                account.Add(new GeneralLedgerAddEditViewModel(NavigationContext, parameter.Entity.AccoutingCompanyDetails, _voucher.VoucherNumber, _voucher.VoucherType, _voucher.Status, null, null, null, new GeneralLedgerVoucherDetailViewModel(new GeneralLedgerVoucherDetail(), NavigationContext) 
                                { 
                                    CurrencyId = item.Curr, 
                                    Amount = item.Orig_Amount, 
                                    TransactionDate = item.Trans_Date,
                                    Reference = item.Ref,
                                    Remarks = item.Text, 
                                    RecordNumber = newLineNumber, 
                                    SortOrderNumber = newLineNumber++,
                                    DebitAccount = string.IsNullOrEmpty(item.DR_Account) ? new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount(), NavigationContext) : 
                                    new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount() { IsBankAccount = drIsBankAcc }, NavigationContext) 
                                    {   
                                        // A blank DR cell yields an empty account view model with
                                        // no id, debit marker or auxiliary. Only the debit side
                                        // sets IsDebit; the credit side below leaves it unset.
                                        AccountId = item.DR_Account, 
                                        IsDebit = true, 
                                        CurrencyType = drCurType,
                                        Auxiliary = new AuxiliaryDetailViewModel(new AuxiliaryDetail() 
                                        {
                                            EntityVesselId = (drAux != null && drAux.Vessel.HasValue && drAux.Vessel.Value && !string.IsNullOrEmpty(item.Vessel)) ? item.Vessel : null,
                                            DepartmentId = (drAux != null && drAux.Department.HasValue && drAux.Department.Value && !string.IsNullOrEmpty(item.Department)) ? item.Department : null,
                                            EmployeeId = (drAux != null && drAux.Employee.HasValue && drAux.Employee.Value && !string.IsNullOrEmpty(item.Employee)) ? item.Employee : null,
                                            ProjectId = (drAux != null && drAux.Project.HasValue && drAux.Project.Value && !string.IsNullOrEmpty(item.Project)) ? item.Project : null,
                                            GroupId = (drAux != null && drAux.Group.HasValue && drAux.Group.Value && !string.IsNullOrEmpty(item.Group)) ? item.Group : null,
                                            ExpenseId = (drAux != null && drAux.Expense.HasValue && drAux.Expense.Value && !string.IsNullOrEmpty(item.Expense)) ? item.Expense : null,
                                            Aux7Id = (drAux != null && drAux.Aux7.HasValue && drAux.Aux7.Value && !string.IsNullOrEmpty(item.Aux7)) ? item.Aux7 : null,
                                            Aux8Id = (drAux != null && drAux.Aux8.HasValue && drAux.Aux8.Value && !string.IsNullOrEmpty(item.Aux8)) ? item.Aux8 : null,
                                            Aux9Id = (drAux != null && drAux.Aux9.HasValue && drAux.Aux9.Value && !string.IsNullOrEmpty(item.Aux9)) ? item.Aux9 : null,
                                            Hfmc1ShortCode = (drAux != null && drAux.Hfmc1.HasValue && drAux.Hfmc1.Value && !string.IsNullOrEmpty(item.Hfmc1)) ? item.Hfmc1 : null,
                                            Hfmc3ShortCode = (drAux != null && drAux.Hfmc3.HasValue && drAux.Hfmc3.Value && !string.IsNullOrEmpty(item.Hfmc3)) ? item.Hfmc3 : null,

                                        }, NavigationContext)
                                    },
                                    CreditAccount = string.IsNullOrEmpty(item.CR_Account) ? new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount(), NavigationContext) : 
                                    new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount() { IsBankAccount = crIsBankAcc }, NavigationContext)
                                    { 
                                        // The credit side mirrors the debit side, using the CR
                                        // account, its own currency type, its bank flag and its
                                        // own auxiliary entry.
                                        AccountId = item.CR_Account,
                                        CurrencyType = crCurType,
                                        Auxiliary = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                                        {
                                            EntityVesselId = (crAux != null && crAux.Vessel.HasValue && crAux.Vessel.Value && !string.IsNullOrEmpty(item.Vessel)) ? item.Vessel : null,
                                            DepartmentId = (crAux != null && crAux.Department.HasValue && crAux.Department.Value && !string.IsNullOrEmpty(item.Department)) ? item.Department : null,
                                            EmployeeId = (crAux != null && crAux.Employee.HasValue && crAux.Employee.Value && !string.IsNullOrEmpty(item.Employee)) ? item.Employee : null,
                                            ProjectId = (crAux != null && crAux.Project.HasValue && crAux.Project.Value && !string.IsNullOrEmpty(item.Project)) ? item.Project : null,
                                            GroupId = (crAux != null && crAux.Group.HasValue && crAux.Group.Value && !string.IsNullOrEmpty(item.Group)) ? item.Group : null,
                                            ExpenseId = (crAux != null && crAux.Expense.HasValue && crAux.Expense.Value && !string.IsNullOrEmpty(item.Expense)) ? item.Expense : null,
                                            Aux7Id = (crAux != null && crAux.Aux7.HasValue && crAux.Aux7.Value && !string.IsNullOrEmpty(item.Aux7)) ? item.Aux7 : null,
                                            Aux8Id = (crAux != null && crAux.Aux8.HasValue && crAux.Aux8.Value && !string.IsNullOrEmpty(item.Aux8)) ? item.Aux8 : null,
                                            Aux9Id = (crAux != null && crAux.Aux9.HasValue && crAux.Aux9.Value && !string.IsNullOrEmpty(item.Aux9)) ? item.Aux9 : null,
                                            Hfmc1ShortCode = (crAux != null && crAux.Hfmc1.HasValue && crAux.Hfmc1.Value && !string.IsNullOrEmpty(item.Hfmc1)) ? item.Hfmc1 : null,
                                            Hfmc3ShortCode = (crAux != null && crAux.Hfmc3.HasValue && crAux.Hfmc3.Value && !string.IsNullOrEmpty(item.Hfmc3)) ? item.Hfmc3 : null,

                                        }, NavigationContext)
                                    }
                                },

                                Parameter.Entity.EnableEdit, 
                                new Action(RaiseCommandChanges),
                                new Action(SetRecoveryTotalAmount),
                                null, false));
                            }


                            // Rates are applied only when the rate task produced a non-empty list.
                            // Otherwise lines keep no rate and UpdateFunctionalAmount is not
                            // called here.
                            if (curRateList != null && curRateList.Result != null && curRateList.Result.Any())
                            {
                                // Sorting newest first makes each FirstOrDefault below pick the
                                // latest rate effective on or before the line's date. With rates
                                // effective on day 1 and day 60, a line dated day 45 takes the
                                // day-1 rate, and a line dated before day 1 gets null.
                                var currencyHistoryEntities = curRateList.Result.OrderByDescending(z => z.CrhDateEffective).ToList();
                                account.ForEach(x =>
                                {
                                    var currHistoryList = new List<CurrencyHistoryDetail>();
                                    if (parameter.Entity.APSBankFileReferenceDetails != null)
                                    {
                                        currencyHistoryEntities.ForEach((curHist) =>
                                        {
                                            if (curHist.CurId == parameter.Entity.AccoutingCompanyDetails.CoyCurr)
                                            {
                                                // For bank-file input, the company-currency entries
                                                // are overwritten in place with the exchange rate
                                                // matched by the line's currency and record number.
                                                // These are the shared objects in
                                                // currencyHistoryEntities, so each line sees the
                                                // value set during its own iteration, and the value
                                                // stays until a later line overwrites it.
                                                curHist.CrhRate = (float)parameter.Entity.APSBankFileExchangeRate.Where(z => z.CurrencyName == x.CurrencyId && z.LineNumber == x.RecordNumber).FirstOrDefault().ExchangeRate;
                                            }
                                        });
                                    }
                                    
                                            // Rates are gathered for the line's currency, AED,
                                            // USD, the company currency and the local currency, in
                                            // that order. Any entry is null when no rate is dated
                                            // on or before the line's date.
                                            currHistoryList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == x.CurrencyId).FirstOrDefault());
                                            currHistoryList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.AED)).FirstOrDefault());
                                            currHistoryList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).FirstOrDefault());

                                            if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyCurr))
                                            {
                                                currHistoryList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == parameter.Entity.AccoutingCompanyDetails.CoyCurr).FirstOrDefault());
                                            }

                                            if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                                            {
                                                currHistoryList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr).FirstOrDefault());
                                            }

                                            // The list always holds at least the first three
                                            // entries, so it is passed as is. The functional
                                            // amount is recalculated only after the rates are set.
                                            x.UpdateCurrRate((currHistoryList != null && currHistoryList.Any()) ? currHistoryList : null);
                                            x.UpdateFunctionalAmount();
                                            // Each line's debit and credit flags come from the
                                            // auxiliary entry matching its account id. A missing
                                            // list gives a new empty ApplicableAccountAuxiliaries,
                                            // while a missing match passes null.
                                            x.DebitAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist != null && auxlist.Result != null ? auxlist.Result.Where(y => y.AccountCode == x.DebitAccountId).FirstOrDefault() : new ApplicableAccountAuxiliaries(), NavigationContext);
                                            x.CreditAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist != null && auxlist.Result != null ? auxlist.Result.Where(y => y.AccountCode == x.CreditAccountId).FirstOrDefault() : new ApplicableAccountAuxiliaries(), NavigationContext);
                                       
                                });

                            }

                            // Clearing the rows after a successful import stops a later refresh
                            // from building them again. A cancellation before this point leaves
                            // them in place.
                            parameter.ExcelRequest.Clear();
                        }
                        catch (OperationCanceledException)
                        {
                            // do nothing
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }
                    }

                    // The collection receives whatever lines were built, which is none when there
                    // was no import or when it was cancelled before the loop.
                    this.DataEntry = new EntityGeneralLedgerAddEditCollectionViewModel(NavigationContext, account, parameter.Entity.AccoutingCompanyDetails, _voucher, new Action(RaiseCommandChanges), new Action(SetRecoveryTotalAmount), true);
                    DataEntry.Reset();
                    // RefreshItems runs under the same token as the rest of this refresh.
                    await DataEntry.RefreshItems(cancelToken);

                    if (_voucher != null)
                    {
                        // Called only after the collection has been reset and refreshed, so the
                        // lines are in place before this call.
                        _voucher.SetStartMarkDirty();
                    }

                }

            }

            // Runs for both paths and also when no company details were given.
            if (_changeTabsVisibility != null)
            {
                _changeTabsVisibility();
            }

            // Command states are raised last, after _voucher and DataEntry have been replaced.
            RaiseCommandChanges();

            // The journal is validated only for bank-file input, after lines and rates have been
            // applied.
            if (parameter != null && parameter.Entity != null && parameter.Entity.APSBankFileReferenceDetails != null)
            {
                ValidateJournal();
            }
        }
        #endregion ItemTemplate
    }
}
