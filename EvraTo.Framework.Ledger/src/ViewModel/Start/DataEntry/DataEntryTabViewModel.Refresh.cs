/*
 * Loads the data-entry tab either for an existing voucher or for a new journal, then refreshes tab
 * visibility and command state. For an existing voucher it loads the header and the consolidated
 * GL mapping, wraps the header in a view model, adds inter-vessel or fund-request data by journal
 * type, and then loads the accounting details. For a new journal it builds an empty header and can
 * turn imported spreadsheet rows into voucher lines. To fill each line it looks up auxiliary flags
 * and bulk currency rates together. A busy callback and AddIsBusy/RemoveIsBusy report progress,
 * and a cancellation token created at the start is passed to the service calls.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using BaseParameter=EvraTo.Framework.Ledger.Model.LedgerCustomEntity;
using EnumsHelper=EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {        
       
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions; progress goes
        /// out through the busy callbacks instead. When the parameter, its entity or the company
        /// details are null, neither branch runs and only the tab-visibility and command refresh at
        /// the end take place.
        /// </summary>
        public override async void Refresh(LedgerViewModel parameter)
        {            
            this.CleanupIsDirty();
            // The previous token is released before a new one is created, and the new one is
            // passed to the header, mapping, import and collection calls below.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // A null parameter or entity is not a draft save and falls through to the checks below.
            if(parameter != null && parameter.Entity != null && parameter.Entity.CallingView == MainGridMenu.CreateJournalEntry)
            {
                // The draft flag is set only when the caller is the create-journal-entry menu,
                // whichever branch runs next.
                _isDraftSave = true; 
            }
            else
            {
                // Always assigned, because the field would otherwise keep the value from an
                // earlier refresh.
                _isDraftSave = false; 
            }
           
            // The existing-voucher branch needs a voucher number, company details and a non-empty
            // company id. For example, a voucher number with an empty CoyId goes to the create
            // branch, which then clears that voucher number.
            if (parameter != null && parameter.Entity != null && parameter.Entity.VoucherNo != null
                && parameter.Entity.AccoutingCompanyDetails != null
                && !string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyId))
            {                
                // An opened voucher hides the add-document option; the create branch turns it back
                // on.
                this.ShowAddVoucherDocument = false;                

                // An inactive company forces the entry read-only. An active one leaves EnableEdit
                // as the caller set it.
                if(parameter.Entity.AccCompPreview.IsInactive)
                {
                    parameter.Entity.EnableEdit = false;
                }

                RaisePropertyChanged(()=>  parameter.Entity.EnableEdit); 

                // At this point _voucher still holds the header from an earlier refresh, or null,
                // because the new header is built only after the load below.
                if (_isBusyStatusChanged != null)
                    _isBusyStatusChanged(_voucher, true);

                // The header is loaded before the mapping. A Company voucher always comes back
                // null and loads through OnPagedListLoaded, which clears the busy flag; for any
                // other company a null voucher clears the busy flag raised above, refreshes tab
                // visibility and returns early.
                var data = await GetVoucherAsync(cancelToken, parameter);                

                 //get voucher mapping

                try
                {
                    // The mapping request is keyed by the same voucher number and company id used
                    // for the header load.
                    var service = VMService.DataService.SSFinanceAPI;
                    var request = new ConsolidatedGLVoucherMappingRequest();
                    request.VoucherNo = parameter.Entity.VoucherNo;
                    request.AccountingCompanyId= parameter.Entity.AccoutingCompanyDetails.CoyId;

                    // If this call is cancelled, the exception is caught, _mappingResponse keeps
                    // whatever it held before, and execution continues with the header check
                    // below.
                    _mappingResponse =
                        await
                            service.GetConsolidatedGLVoucherMapping(request,
                                cancelToken);
                }
                catch (OperationCanceledException exception)
                {

                    
                }

                // Only a non-null header goes on to build the view model and load the details.
                if (data != null)
                {
                    

                    // The view model is built from the loaded data together with the navigation
                    // context.
                    this._voucher = new GeneralLedgerVoucherHeaderViewModel(data, NavigationContext);
                    // The chart header id comes from the company details, not from the loaded
                    // voucher.
                    this._voucher.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                    if (_voucher.VoucherType == JournalType.InterVessel)
                    {
                        // On this path inter-vessel setup receives the loaded data; on the create
                        // path it receives null.
                        this.SetInterVesselDetails(parameter, data); 
                    }
                    // Fund-request details are fetched only when the entity does not already carry
                    // them.
                    if (_voucher.VoucherType == JournalType.FundRequest && parameter.Entity.FundRequestDetail == null)
                    {
                        var details = await this.GetFundDetailByVoucherAndCoy(parameter.Entity.AccoutingCompanyDetails.CoyId, parameter.Entity.VoucherNo, cancelToken);

                        if (details != null)
                        {
                            Parameter.Entity.FundRequestDetail = details; 
                        }
                    }
                    // Called only after the header fields, inter-vessel data and fund details have
                    // been set.
                    this._voucher.SetStartMarkDirty();
                }
                else
                {
                    if (parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Company)
                    {
                        if (_isBusyStatusChanged != null)
                            _isBusyStatusChanged(_voucher, false);
                        if (_changeTabsVisibility != null)
                        {
                            _changeTabsVisibility();
                        }
                    }
                    // This return also skips the RaiseCommandChanges call at the end, for Company
                    // vouchers as well as the rest.
                    return;
                }

                //Get Accounting Details
                if (_voucher!=null)
                {
                    // The details load gets its token from a second CreateCurrentCancelationToken
                    // call, not the one used for the header and the mapping.
                    var cancellationToken = CreateCurrentCancelationToken();
                    await this.SetVoucherDetails(parameter, cancellationToken);
                }

                // The busy flag is cleared only after the details load has finished.
                if (_isBusyStatusChanged != null)
                    _isBusyStatusChanged(_voucher, false);
            }
            else
            {

                //creatig new journal
                if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
                {
                    // The voucher number is cleared and the display number set to "New", so a
                    // later refresh of this parameter takes the create branch again.
                    parameter.Entity.VoucherNo = null;
                    parameter.VoucherNumber = "New";

                    this.ShowAddVoucherDocument = true;

                    // The header is built from the entry type and company id alone, with no loaded
                    // data.
                    this._voucher = new GeneralLedgerVoucherHeaderViewModel(NavigationContext,
                                                                              parameter.Entity.EntryType,
                                                                              parameter.Entity.AccoutingCompanyDetails.
                                                                                  CoyId);
                    this._voucher.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                    // The description of the header's journal type is written back to the
                    // parameter.
                    parameter.VoucherType = EnumsHelper.GetDescription(_voucher.VoucherType);
                    if (this._voucher.VoucherType == JournalType.InterVessel)
                    {
                        this.SetInterVesselDetails(parameter, null);
                    }
                    // When there are no import rows this list stays empty, and the line collection
                    // below is still created from it.
                    List<GeneralLedgerAddEditViewModel> account = new List<GeneralLedgerAddEditViewModel>();
                    // Import needs the flag and at least one row. Both are checked because the
                    // rows are cleared once they have been imported.
                    if (parameter.HasImportLines && parameter.VesselVoucherLineExcelRequest!=null && parameter.VesselVoucherLineExcelRequest.Any())
                    {
                        try
                        {
                            // Paired with RemoveIsBusy in the finally block, which runs on
                            // success, cancellation or any exception.
                            AddIsBusy();

                            // Credit accounts come first, then debit accounts, with blanks
                            // skipped. Distinct keeps the first occurrence. For example, rows (CR
                            // "A", DR "B") and (CR "A", DR "") give ["A", "B"].
                            var accountList = new List<string>(); 
                            accountList.AddRange(
                               parameter.VesselVoucherLineExcelRequest.Where(y=>!string.IsNullOrEmpty(y.CR_Account)).Select(x => x.CR_Account).ToList()); 
                            accountList.AddRange(
                              parameter.VesselVoucherLineExcelRequest.Where(y => !string.IsNullOrEmpty(y.DR_Account)).Select(x => x.DR_Account).ToList());
                            accountList = accountList.Distinct().ToList(); 

                            // Neither task is awaited when it starts, so the auxiliary-flag and
                            // currency-rate lookups run at the same time.
                            var auxlist =
                                GetApplicableAuxFlags(parameter.Entity.AccoutingCompanyDetails.CoyId, accountList,
                                    cancelToken);
                            var curRateList =
                                GetBulkCurrencyRate(cancelToken, parameter.VesselVoucherLineExcelRequest,
                                                    parameter.Entity.AccoutingCompanyDetails.CoyCurr,
                                                    parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr);

                            // The loop below reads .Result from both tasks, so it depends on this
                            // combined await having completed them.
                            await
                                Task.WhenAll(
                                    auxlist,
                                    curRateList).WithCatchCancellation();


                            // Each line's record number and sort order share the counter. The
                            // postfix increment runs after SortOrderNumber reads it, so the first
                            // row gets 1 and 1, the second 2 and 2.
                            int newLineNumber = 1; 




                            // One voucher line is built for each spreadsheet row, in row order.
                            foreach (var item in parameter.VesselVoucherLineExcelRequest)
                            {
                                // Currency type and bank-account flag come from the first
                                // auxiliary entry whose AccountCode matches the line's account.
                                // With no matching entry the currency type is null and the
                                // flag false.
                                var drCurType = auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account) && !string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault().ChartCurrencyType : null;
                                // The bank-account flag is false when there is no auxiliary list,
                                // when it is empty, when the account is blank, or when no entry
                                // matches.
                                var drIsBankAcc = auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.DR_Account) ? (auxlist.Result.Where(x => x.AccountCode == item.DR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;
                                        

                                // The credit side applies the same lookup rules to the row's
                                // CR_Account.
                                var crCurType = auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account) && !string.IsNullOrEmpty(auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.ChartCurrencyType) ? auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault().ChartCurrencyType : null;
                                var crIsBankAcc = auxlist.Result != null && auxlist.Result.Any() && !string.IsNullOrEmpty(item.CR_Account) ? (auxlist.Result.Where(x => x.AccountCode == item.CR_Account).FirstOrDefault()?.IsBankAccount ?? false) : false;


                                // The whole matching entry is kept, so the auxiliary ids below can
                                // be gated on its flags; it is null when nothing matches.
                                var drAux = auxlist.Result != null && !string.IsNullOrEmpty(item.DR_Account) ? auxlist.Result.Where(y=>y.AccountCode== item.DR_Account).FirstOrDefault() : null;
                                var crAux = auxlist.Result != null && !string.IsNullOrEmpty(item.CR_Account) ? auxlist.Result.Where(y => y.AccountCode == item.CR_Account).FirstOrDefault() : null;

                                // A blank account on either side yields a bare account view model
                                // with no account id, currency type or auxiliary. Each line also
                                // gets the entity's EnableEdit, the command and recovery-total
                                // callbacks, and the rate helper.
                                account.Add(new GeneralLedgerAddEditViewModel(NavigationContext,
                                           parameter.Entity.AccoutingCompanyDetails,
                                    _voucher.VoucherNumber,
                                    _voucher.VoucherType,
                                    _voucher.Status,
                                    null, null, null,
                                    new GeneralLedgerVoucherDetailViewModel(new GeneralLedgerVoucherDetail(), NavigationContext)
                                    {
                                        CurrencyId = item.Curr,
                                        Amount = item.Orig_Amount,
                                        TransactionDate = item.Trans_Date,
                                        Reference = item.Ref,
                                        Remarks = item.Text,
                                        RecordNumber = newLineNumber,
                                        SortOrderNumber = newLineNumber++,                                                
                                        DebitAccount =
                                            string.IsNullOrEmpty(item.DR_Account)
                                                ? new GeneralLedgerVoucherAccountViewModel(
                                                      new GeneralLedgerVoucherAccount(), NavigationContext)
                                                : new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount()
                                                {
                                                    IsBankAccount = drIsBankAcc
                                                }, NavigationContext)
                                                {                                                    
                                                    // Each auxiliary id is copied only when the entry's
                                                    // matching flag is true and the row has a value. For
                                                    // example, AuxVessel true with Vessel "V1" gives
                                                    // "V1", while AuxVessel null or false gives null.
                                                    AccountId = item.DR_Account,
                                                    IsDebit = true,
                                                    CurrencyType = drCurType,
                                                    Auxiliary =
                                                        new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                                                        {
                                                           
                                                            VesselManagementId = drAux != null && drAux.AuxVessel.HasValue && drAux.AuxVessel.Value && !string.IsNullOrEmpty(item.Vessel) ? item.Vessel : null,
                                                            CrewRankId = drAux!=null && drAux.AuxRank.HasValue && drAux.AuxRank.Value && !string.IsNullOrEmpty(item.Rank) ? item.Rank : null,
                                                            ClaimsId = drAux != null && drAux.AuxClaims.HasValue && drAux.AuxClaims.Value && !string.IsNullOrEmpty(item.Claims) ? item.Claims : null,
                                                            SeasonalId = drAux != null && drAux.AuxSeasonal.HasValue && drAux.AuxSeasonal.Value && !string.IsNullOrEmpty(item.Seasonal) ? item.Seasonal : null,
                                                            NationalityId = drAux != null && drAux.AuxNationality.HasValue && drAux.AuxNationality.Value && !string.IsNullOrEmpty(item.Nationality) ? item.Nationality : null,
                                                            General1Id = drAux != null && drAux.AuxGeneral1.HasValue && drAux.AuxGeneral1.Value && !string.IsNullOrEmpty(item.General1) ? item.General1 : null,
                                                            General3Id = drAux != null && drAux.AuxGeneral3.HasValue && drAux.AuxGeneral3.Value && !string.IsNullOrEmpty(item.General3) ? item.General3 : null
                                                        }, NavigationContext)
                                                },
                                CreditAccount =
                                    string.IsNullOrEmpty(item.CR_Account)
                                        ? new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount(),
                                                                                   NavigationContext)
                                        : new GeneralLedgerVoucherAccountViewModel(new GeneralLedgerVoucherAccount()
                                        {
                                            IsBankAccount = crIsBankAcc
                                        }, NavigationContext)
                                        {                                            
                                            // The credit account's auxiliary ids use the same
                                            // flag-and-value rule, checked against the credit
                                            // entry.
                                            AccountId = item.CR_Account,
                                            CurrencyType = crCurType,
                                            Auxiliary =
                                                new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                                                {
                                                    VesselManagementId = crAux!=null && crAux.AuxVessel.HasValue && crAux.AuxVessel.Value && !string.IsNullOrEmpty(item.Vessel) ? item.Vessel : null,
                                                    CrewRankId = crAux!=null && crAux.AuxRank.HasValue && crAux.AuxRank.Value && !string.IsNullOrEmpty(item.Rank) ? item.Rank : null,
                                                    ClaimsId = crAux!=null && crAux.AuxClaims.HasValue && crAux.AuxClaims.Value && !string.IsNullOrEmpty(item.Claims) ? item.Claims : null,
                                                    SeasonalId = crAux!=null && crAux.AuxSeasonal.HasValue && crAux.AuxSeasonal.Value && !string.IsNullOrEmpty(item.Seasonal) ? item.Seasonal : null,
                                                     NationalityId = crAux!=null && crAux.AuxNationality.HasValue && crAux.AuxNationality.Value && !string.IsNullOrEmpty(item.Nationality) ? item.Nationality : null,
                                                    General1Id = crAux!=null && crAux.AuxGeneral1.HasValue && crAux.AuxGeneral1.Value && !string.IsNullOrEmpty(item.General1) ? item.General1 : null,
                                                    General3Id = crAux!=null && crAux.AuxGeneral3.HasValue && crAux.AuxGeneral3.Value && !string.IsNullOrEmpty(item.General3) ? item.General3 : null
                                                }, NavigationContext)
                                        }
                                    }, Parameter.Entity.EnableEdit, new System.Action(RaiseCommandChanges),
                                        new System.Action(SetRecoveryTotalAmount),
                                        _accCompanyCurrencyRateHelper,
                                        Parameter != null && Parameter.Entity != null ? Parameter.Entity.IsConsolidatedGLView : false));

                                                    
                            }
                            //Derive Currency History

                            if (curRateList != null && curRateList.Result !=null && curRateList.Result.Any())
                            {
                                // Sorted newest first, so FirstOrDefault with "effective date <=
                                // transaction date" picks the latest rate on or before that date.
                                // For example, with rates effective on the 1st and the 10th, a
                                // transaction on the 5th gets the rate from the 1st.
                                var currencyHistoryEntities =
                                    curRateList.Result.OrderByDescending(z => z.CrhDateEffective).ToList();

                                account.ForEach(x =>
                                {
                                    var rates = new List<CurrencyHistoryDetail>();
                                    // With a bank file reference present, the rate is written onto
                                    // the history entries for the company currency before this
                                    // line's rates are picked. That exchange rate is the one
                                    // matching the line's currency and record number.
                                    if (parameter.Entity.APSBankFileReferenceDetails != null)
                                    {
                                        currencyHistoryEntities.ForEach(curHist =>
                                        {
                                            if (curHist.CurId ==
                                                parameter.Entity.AccoutingCompanyDetails.CoyCurr)
                                            {
                                                // The bank file exchange rate is cast to float to
                                                // fit CrhRate.
                                                curHist.CrhRate = (float)parameter.Entity.APSBankFileExchangeRate.Where(z => z.CurrencyName == x.CurrencyId && z.LineNumber == x.RecordNumber).FirstOrDefault().ExchangeRate; 
                                            }
                                        });
                                    }
                                    // Rates are added in this order: the line's own currency,
                                    // Euro, Dollar, then the company currency and local currency
                                    // when those are set. That gives three to five entries, and
                                    // any entry is null when no history matches.
                                    rates.Add(currencyHistoryEntities
                                                  .Where(y => y.CrhDateEffective <= x.TransactionDate &&
                                                              y.CurId == x.CurrencyId).FirstOrDefault());

                                    rates.Add(currencyHistoryEntities
                                                  .Where(y => y.CrhDateEffective <= x.TransactionDate &&
                                                              y.CurId ==
                                                              EnumsHelper.GetKeyValue(
                                                                  CurrencyConstants.Euro)).
                                                  FirstOrDefault());


                                    rates.Add(currencyHistoryEntities
                                                  .Where(y => y.CrhDateEffective <= x.TransactionDate &&
                                                              y.CurId ==
                                                              EnumsHelper.GetKeyValue(
                                                                  CurrencyConstants.Dollar)).FirstOrDefault());


                                    if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyCurr))
                                    {
                                        rates.Add(
                                            currencyHistoryEntities.Where(
                                                y => y.CrhDateEffective <= x.TransactionDate &&
                                                     y.CurId == parameter.Entity.AccoutingCompanyDetails.CoyCurr).
                                                FirstOrDefault());
                                    }

                                    if (!string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr))
                                    {
                                        rates.Add(
                                            currencyHistoryEntities.Where(
                                                y => y.CrhDateEffective <= x.TransactionDate &&
                                                     y.CurId ==
                                                     parameter.Entity.AccoutingCompanyDetails.CoyLocalCurr).
                                                FirstOrDefault());
                                    }


                                    // The functional amount is recomputed only after the line's
                                    // rates have been replaced.
                                    x.UpdateCurrRate(rates != null && rates.Any() ? rates : null);
                                    x.UpdateFunctionalAmount();
                                    // The debit and credit flag view models are built from the
                                    // entry matching each line's account id, which is null when
                                    // none matches.
                                    x.DebitAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist.Result != null ?auxlist.Result.Where(y=>y.AccountCode == x.DebitAccountId).FirstOrDefault():new ApplicableAccountAuxiliaries(), NavigationContext);
                                    x.CreditAccountFlag = new ApplicableAccountAuxiliariesViewModel(auxlist.Result != null ? auxlist.Result.Where(y=>y.AccountCode== x.CreditAccountId).FirstOrDefault() : new ApplicableAccountAuxiliaries(), NavigationContext); 
                                    
                                });

                                

                            }

                            // Clearing the rows means a later refresh with HasImportLines still
                            // set finds them empty and does not import them again.
                            parameter.VesselVoucherLineExcelRequest.Clear(); 
                        }
                        catch (OperationCanceledException exception)
                        {
                           
                        }
                        finally
                        {
                            // This clears the busy state even when the lookups are cancelled.
                            RemoveIsBusy();
                        }
                    }

                    // The collection receives the built lines, which may be empty, along with the
                    // header, the company details and the rate helper.
                    this.DataEntry = new GeneralLedgerAddEditCollectionViewModel(NavigationContext, account, parameter.Entity.AccoutingCompanyDetails, _voucher, new System.Action(RaiseCommandChanges),
                                                                                 _accCompanyCurrencyRateHelper, true, Parameter != null && Parameter.Entity != null ? Parameter.Entity.IsConsolidatedGLView : false);
                                                                                    

                    // Reset runs before RefreshItems, and both run after the lines have been
                    // handed to the collection.
                    this.DataEntry.Reset();
                    await this.DataEntry.RefreshItems(cancelToken);

                    // Fund-request details are loaded only after the collection has been
                    // refreshed.
                    if (this._voucher != null && this._voucher.VoucherType == JournalType.FundRequest)
                    {
                        await this.GetFundRequestDetails(parameter, cancelToken);
                    }

                    if (this._voucher != null)
                    {
                        // Called only after the lines and any fund-request details have been set.
                        this._voucher.SetStartMarkDirty();
                    }
                }
            }
            // Runs on both the open and create paths; an existing voucher that comes back null
            // refreshes tab visibility before returning early, or in OnPagedListLoaded.
            if (_changeTabsVisibility != null)
            {
                _changeTabsVisibility();
            }
            // Runs last, after both branches and when neither ran, so command availability
            // reflects the voucher and lines just loaded.
            RaiseCommandChanges();
        }
    }
}
