/*
 * Loads the consolidated data-entry tab for the voucher described by the ledger parameter, either
 * by reading an existing voucher or by starting a new one. When the parameter names a voucher
 * number and a company, the header is fetched and then its details are loaded. Otherwise a blank
 * header is built, and any spreadsheet import lines become prefilled entry lines with auxiliary
 * flags and dated currency rates before being wrapped in the DataEntry collection. Every branch
 * shares the `_voucher` field, the busy and tab-visibility callbacks, and one cancellation token
 * created at the start of each refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel :TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Each call resets state and rebuilds `_voucher` and DataEntry. The method is async void,
        /// so callers cannot await it and only see its effects through the callbacks and raised
        /// property changes.
        /// </summary>
        public override async void Refresh(LedgerViewModel parameter)
        {
            RaiseCommandChanges();
            CleanupIsDirty();

            // Releases the token held from any earlier refresh before creating a new one, so every
            // async call below receives this refresh's token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Draft saving is on only when the tab was opened from the CreateJournalEntry menu. A
            // null parameter or entity leaves it off.
            if (parameter != null && parameter.Entity != null && parameter.Entity.CallingView == MainGridMenu.CreateJournalEntry)
            {
                _isDraftSave = true;
            }
            else
            {
                _isDraftSave = false;
            }
            // The existing-voucher path needs both a voucher number and a non-empty company id.
            // Anything less falls through to the new-voucher path.
            if (parameter != null && parameter.Entity != null && parameter.Entity.VoucherNo != null
                && parameter.Entity.AccoutingCompanyDetails != null && !string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyId))
            {
                ShowAddVoucherDocument = false;
                // An inactive company forces the entry to read-only. Nothing here sets EnableEdit
                // back to true.
                if (parameter.Entity.AccCompPreview.IsInactive)
                {
                    parameter.Entity.EnableEdit = false;
                }
                RaisePropertyChanged(() => parameter.Entity.EnableEdit);
                // Signals busy before the load. The matching false call is made either after the
                // details load or in the null-result branch.
                if (_isBusyStatusChanged != null) _isBusyStatusChanged(_voucher, true);
                // A GeneralLedger voucher always comes back null and loads through
                // OnPagedListLoaded, which resets the busy callback; for any other company a null
                // result resets it, refreshes tab visibility and returns at once.
                GeneralLedgerVoucher data = await GetVoucherAsync(cancelToken, parameter);
                if (data != null)
                {
                    // Wraps the loaded voucher and carries the company's chart header id onto it.
                    _voucher = new GeneralLedgerVoucherHeaderViewModel(data, NavigationContext)
                    {
                        ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId
                    };

                    //Code for taking Inter vessel data in case of "Inter Vessel Transfer"
                    if (_voucher.VoucherType == JournalType.InterVesselTransfer)
                    {
                        SetInterVesselDetails(parameter, data);
                    }
                    //Code to gwt Fund request data in case of "Fund transfer" AP transaction from FR screen.
                    if (_voucher.VoucherType == JournalType.FundTransfer && parameter.Entity.FundRequestDetail == null)
                    {
                        var result = await GetFundDetailByVoucherAndCoy(parameter.Entity.AccoutingCompanyDetails.CoyId, parameter.Entity.VoucherNo, cancelToken);
                        if (result != null)
                        {
                            // The fund request detail is filled in only when the entity had none
                            // and the lookup returned a value.
                            Parameter.Entity.FundRequestDetail = result;
                        }
                    }
                    // Called after the inter-vessel and fund-request details are applied, so it
                    // runs on the fully prepared header.
                    _voucher.SetStartMarkDirty();
                }
                else
                {
                    if (parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.GeneralLedger)
                    {
                        if (_isBusyStatusChanged != null) _isBusyStatusChanged(_voucher, false);
                        if (_changeTabsVisibility != null)
                            _changeTabsVisibility();
                    }
                    // Returning here skips SetVoucherDetails and the RaiseCommandChanges call at
                    // the end of the method.
                    return;
                }

                if (_voucher != null)
                {
                    // SetVoucherDetails gets a token created here rather than the cancelToken used
                    // for the header load.
                    CancellationToken cancellationToken = CreateCurrentCancelationToken();
                    await SetVoucherDetails(parameter, cancellationToken);
                }
                if (_isBusyStatusChanged != null) _isBusyStatusChanged(_voucher, false);
            }

            else
            {
                // Without company details there is nothing to build, so the method goes straight
                // to the closing tab refresh.
                if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
                {
                    parameter.Entity.VoucherNo = null;
                    // A new voucher has no number yet, so the number is cleared and the display
                    // label reads "New".
                    parameter.VoucherNumber = "New";
                    ShowAddVoucherDocument = true;
                    // The header is built from the entry type and company id. Its VoucherType is
                    // then turned into the parameter's display description.
                    _voucher = new GeneralLedgerVoucherHeaderViewModel(NavigationContext, parameter.Entity.EntryType, parameter.Entity.AccoutingCompanyDetails.CoyId)
                    {
                        ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId
                    };
                    parameter.VoucherType = EnumsHelper.GetDescription(_voucher.VoucherType);

                    if (_voucher.VoucherType == JournalType.InterVesselTransfer)
                    {
                        // Passes null because no voucher has been loaded for a new entry.
                        SetInterVesselDetails(parameter, null);
                    }

                    // The list stays empty unless import lines are present, so a manual new entry
                    // starts DataEntry with no lines.
                    var account = new List<GeneralLedgerAddEditViewModel>(); ;

                    // HasImportLines is compared with true so that a null value counts as no
                    // import.
                    if (parameter.HasImportLines == true && parameter.VesselVoucherLineExcelRequest != null
                        && parameter.VesselVoucherLineExcelRequest.Any())
                    {
                        try
                        {
                            Task<List<ApplicableAccountAuxiliaries>> auxlist = null;
                            Task<List<CurrencyHistoryDetail>> curRateList = null;
                            // Busy is added here and removed in the finally block, so the count
                            // drops again after cancellation or any exception.
                            AddIsBusy();
                            var accountList = new List<string>();
                            // Collects every account code used on either side, credit codes first.
                            // For example, rows (CR "A", DR "B") and (CR empty, DR "A") give A, B,
                            // A, which Distinct reduces to A, B.
                            accountList.AddRange(parameter.VesselVoucherLineExcelRequest.Where(y => !string.IsNullOrEmpty(y.CR_Account)).Select(x => x.CR_Account).ToList());
                            accountList.AddRange(parameter.VesselVoucherLineExcelRequest.Where(y => !string.IsNullOrEmpty(y.DR_Account)).Select(x => x.DR_Account).ToList());
                            accountList = accountList.Distinct().ToList();

                            // The auxiliary-flag lookup and the bulk currency-rate lookup run at
                            // the same time and are awaited together before any line is built.
                            Task[] tasks = new Task[2];
                            tasks[0] = auxlist = GetApplicableAuxFlags(parameter.Entity.AccoutingCompanyDetails.CoyId, accountList, cancelToken);
                            tasks[1] = curRateList = GetBulkCurrencyRate(cancelToken, parameter.VesselVoucherLineExcelRequest, parameter.Entity.AccoutingCompanyDetails.CoyCurr, parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr);
                            await Task.WhenAll(tasks).WithCatchCancellation();

                            int newLineNumber = 1;

                            foreach (var item in parameter.VesselVoucherLineExcelRequest)
                            {
                                // The debit currency type is null when the account is empty, no
                                // flags came back, no flag row matches the code, or the match has
                                // an empty ChartCurrencyType.
                                var drCurType = auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account) ? !string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault().ChartCurrencyType : null : null;
                                var drIsBankAcc = auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account) ? (auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;
                                var crCurType = auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account) ? !string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault().ChartCurrencyType : null : null;
                                var crIsBankAcc = auxlist != null && auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account) ? (auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;
                                // drAux and crAux are the first flag rows for each side's account
                                // code, or null. Each auxiliary id below is copied only when the
                                // matching flag is true and the spreadsheet cell is non-empty.
                                var drAux = auxlist != null && auxlist.Result != null && !string.IsNullOrEmpty(item.DR_Account) ? auxlist.Result.Where(y => y.AccountCode == item.DR_Account).FirstOrDefault() : null;
                                var crAux = auxlist != null && auxlist.Result != null && !string.IsNullOrEmpty(item.CR_Account) ? auxlist.Result.Where(y => y.AccountCode == item.CR_Account).FirstOrDefault() : null;

                                // For each spreadsheet row, the line is built with RecordNumber
                                // and SortOrderNumber taken from the same counter. The first row
                                // gets 1 for both, then the counter moves to 2.
                                account.Add(new GeneralLedgerAddEditViewModel(NavigationContext, parameter.Entity.AccoutingCompanyDetails, _voucher.VoucherNumber, _voucher.VoucherType, _voucher.Status, null, null, null, new GeneralLedgerVoucherDetailViewModel(new GeneralLedgerVoucherDetail(), NavigationContext)
                                {
                                    CurrencyId = item.Curr,
                                    Amount = item.Orig_Amount,
                                    TransactionDate = item.Trans_Date,
                                    Reference = item.Ref,
                                    Remarks = item.Text,
                                    RecordNumber = newLineNumber,
                                    SortOrderNumber = newLineNumber++,
                                    DebitAccount = string.IsNullOrEmpty(item.DR_Account) ? new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount(), NavigationContext) : new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount()
                                    {
                                        IsBankAccount = drIsBankAcc
                                    }, NavigationContext)
                                    {
                                        // A side with an empty account code gets a blank account
                                        // model with no auxiliary. For example, with AuxVessel
                                        // true and AuxRank false, a row with Vessel V1 and Rank R2
                                        // gives VesselManagementId V1 and CrewRankId null.
                                        AccountId = item.DR_Account,
                                        IsDebit = true,
                                        CurrencyType = drCurType,
                                        Auxiliary = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                                        {
                                            VesselManagementId = drAux != null && drAux.AuxVessel == true && !string.IsNullOrEmpty(item.Vessel) ? item.Vessel : null,
                                            CrewRankId = drAux != null && drAux.AuxRank == true && !string.IsNullOrEmpty(item.Rank) ? item.Rank : null,
                                            ClaimsId = drAux != null && drAux.AuxClaims == true && !string.IsNullOrEmpty(item.Claims) ? item.Claims : null,
                                            SeasonalId = drAux != null && drAux.AuxSeasonal == true && !string.IsNullOrEmpty(item.Seasonal) ? item.Seasonal : null,
                                            NationalityId = drAux != null && drAux.AuxNationality == true && !string.IsNullOrEmpty(item.Nationality) ? item.Nationality : null,
                                            General1Id = drAux != null && drAux.AuxGeneral1 == true && !string.IsNullOrEmpty(item.General1) ? item.General1 : null,
                                            General3Id = drAux != null && drAux.AuxGeneral3 == true && !string.IsNullOrEmpty(item.General3) ? item.General3 : null
                                        }, NavigationContext)
                                    },
                                    CreditAccount = string.IsNullOrEmpty(item.CR_Account) ? new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount(), NavigationContext) : new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount()
                                    {
                                        IsBankAccount = crIsBankAcc
                                    }, NavigationContext)
                                    {
                                        // The credit side mirrors the debit side but leaves
                                        // IsDebit unset.
                                        AccountId = item.CR_Account,
                                        CurrencyType = crCurType,
                                        Auxiliary = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                                        {
                                            VesselManagementId = crAux != null && crAux.AuxVessel == true && !string.IsNullOrEmpty(item.Vessel) ? item.Vessel : null,
                                            CrewRankId = crAux != null && crAux.AuxRank == true && !string.IsNullOrEmpty(item.Rank) ? item.Rank : null,
                                            ClaimsId = crAux != null && crAux.AuxClaims == true && !string.IsNullOrEmpty(item.Claims) ? item.Claims : null,
                                            SeasonalId = crAux != null && crAux.AuxSeasonal == true && !string.IsNullOrEmpty(item.Seasonal) ? item.Seasonal : null,
                                            NationalityId = crAux != null && crAux.AuxNationality == true && !string.IsNullOrEmpty(item.Nationality) ? item.Nationality : null,
                                            General1Id = crAux != null && crAux.AuxGeneral1 == true && !string.IsNullOrEmpty(item.General1) ? item.General1 : null,
                                            General3Id = crAux != null && crAux.AuxGeneral3 == true && !string.IsNullOrEmpty(item.General3) ? item.General3 : null
                                        }, NavigationContext)
                                    }
                                }, Parameter.Entity.EnableEdit, () => RaiseCommandChanges(), () => { SetRecoveryTotalAmount(); }));
                            }

                            // Rates, and the debit and credit flag models, are applied only when
                            // the rate lookup returned rows. With no rates, the lines keep
                            // neither.
                            if (curRateList != null && curRateList.Result != null && curRateList.Result.Any())
                            {
                                // Sorting newest first makes each FirstOrDefault below pick the
                                // latest rate effective on or before the line's date. For example,
                                // with rates effective on day 10 and day 20, a line dated day 15
                                // gets the day-10 rate.
                                var currencyHistoryEntities = curRateList.Result.OrderByDescending(z => z.CrhDateEffective).ToList();
                                account.ForEach(x =>
                                {
                                    var tempList = new List<CurrencyHistoryDetail>();

                                    if (parameter.Entity.APSBankFileReferenceDetails != null)
                                    {
                                        // The history entries are shared across all lines. The
                                        // company-currency rate is overwritten with this line's
                                        // bank-file rate, matched on currency and record number,
                                        // just before this line's lookups, and the next line
                                        // overwrites it again.
                                        currencyHistoryEntities.ForEach(curHist =>
                                        {
                                            if (curHist.CurId == parameter.Entity.AccoutingCompanyDetails.CoyCurr)
                                            {
                                                curHist.CrhRate = (float?)(parameter.Entity.APSBankFileExchangeRate.Where(z => z.CurrencyName == x.CurrencyId && z.LineNumber == x.RecordNumber).FirstOrDefault().ExchangeRate);
                                            }
                                        });
                                    }
                                    // Looks up rates for the line currency, USD and EUR, plus the
                                    // company and local currencies when those are set. Entries
                                    // with no match are added as null.
                                    tempList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == x.CurrencyId).FirstOrDefault());
                                    tempList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.USD)).FirstOrDefault());
                                    tempList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.EUR)).FirstOrDefault());
                                    if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyCurr))
                                    {
                                        tempList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == parameter.Entity.AccoutingCompanyDetails.CoyCurr).FirstOrDefault());
                                    }
                                    if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                                    {
                                        tempList.Add(currencyHistoryEntities.Where(y => y.CrhDateEffective <= x.TransactionDate && y.CurId == parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr).FirstOrDefault());
                                    }
                                    // tempList always holds at least three entries, possibly null,
                                    // so it is always passed on. The functional amount is updated
                                    // after the rates are set.
                                    x.UpdateCurrRate(tempList != null && tempList.Any() ? tempList : null);
                                    x.UpdateFunctionalAmount();
                                    // When flags were fetched, this is the first row matching the
                                    // line's account, or null if none matches. When they were not,
                                    // an empty flags object is used.
                                    x.DebitAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist != null && auxlist.Result != null ? auxlist.Result.Where(y => y.AccountCode == x.DebitAccountId).FirstOrDefault() : new ApplicableAccountAuxiliaries(), NavigationContext);
                                    x.CreditAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist != null && auxlist.Result != null ? auxlist.Result.Where(y => y.AccountCode == x.CreditAccountId).FirstOrDefault() : new ApplicableAccountAuxiliaries(), NavigationContext);
                                });
                            }

                            // Clearing the import rows means a later refresh fails the check above
                            // and does not import them again. A cancellation skips this step.
                            parameter.VesselVoucherLineExcelRequest.Clear();
                        }
                        catch (OperationCanceledException)
                        { }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }

                    // The collection is built from the prepared lines, which are empty for a
                    // manual entry, and bound to the new header and company.
                    DataEntry = new ConsGeneralLedgerAddEditCollectionViewModel(NavigationContext, account, parameter.Entity.AccoutingCompanyDetails, _voucher, () => RaiseCommandChanges(), true);

                    // The collection is reset and then its items are refreshed with this refresh's
                    // token.
                    DataEntry.Reset();
                    await DataEntry.RefreshItems(cancelToken);
                    if (_voucher != null && _voucher.VoucherType == JournalType.FundTransfer)
                    {
                        // Fund request details are fetched only for fund-transfer vouchers.
                        await GetFundRequestDetails(parameter, cancelToken);
                    }
                    // Runs after the lines and fund details are in place.
                    if (_voucher != null) _voucher.SetStartMarkDirty();
                }
            }
            // Runs for both the open and new paths; an existing voucher that comes back null
            // refreshes tab visibility before returning, or in OnPagedListLoaded.
            if (_changeTabsVisibility != null)
                _changeTabsVisibility();
            // Refreshes command state once more after all loading, in addition to the call at the
            // start.
            RaiseCommandChanges();
        }
    }
}
