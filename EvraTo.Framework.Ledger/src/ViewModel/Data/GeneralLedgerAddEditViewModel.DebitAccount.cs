/*
 * Drives the debit and credit account pickers on a general ledger voucher line and keeps the
 * voucher entity in step with them. BindLookControls builds both lookups, sets their account
 * filters from the company type and security keys, and preselects any accounts the line already
 * holds, marking the record as loaded. When the debit selection changes, the debit handler checks
 * the currency, writes the account to both the wrapper and base.Entity, and fetches the account's
 * auxiliary flags asynchronously. It then recomputes the recharge and recovery switches and resets
 * its one-shot flags. CheckDebitCount turns the fetched flags into the count and visibility the
 * view binds to.
 */
#region Using Directives

using System;
using System.Threading.Tasks;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;

using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Ledger.Model;
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using System.Windows;

using EvraTo.DataServices.ShipSure.DAL;

using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Model.Graphics;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using Telerik.Windows.Documents.Core.Media;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using EvraTo.Framework.Common.Models;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {
        /// <summary>
        /// Does nothing unless a credit account with an auxiliary exists. Otherwise it runs the
        /// shared auxiliary handler against the credit lookups and then copies the auxiliary's
        /// entity onto base.Entity.CreditAccount, so the persisted entity matches the edited
        /// wrapper.
        /// </summary>
        private void OnChangeOfCreditAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper creditAuxiliaryListLookupWrapper)
        {

            if (CreditAccount != null && CreditAccount.Auxiliary != null)
            {
                OnChangeOfAuxiliarySelectedItem(auxType, CreditAuxiliaryLookups, CreditAccount);
                base.Entity.CreditAccount.Auxiliary = CreditAccount.Auxiliary.Entity;
            }
        }

        private void BindLookControls()
        {
            // The debit lookup reports picks to AccountListControlDr_SelectedChanged. It is
            // created before its filter and selected item are assigned, so both apply to this new
            // instance.
            DebitAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.AccountListControlDr_SelectedChanged, "DEBIT");
            // Ledger-type companies get an extra retained-earnings restriction. Each Restrict flag
            // is true only when the security key exists and its Permission is false, so a missing
            // key leaves the restriction off. For example, a key returned with Permission = false
            // gives RestrictControlAccounts = true.
            if (this._accountingCompanyDetails != null && this._accountingCompanyDetails.CoyCoyType == EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType.Ledger)
            {
                DebitAccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Subsidiary),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null
                        ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                    RestrictRetEarningsAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778") != null
                        ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
                };
            }
            else
            {
                // Non-ledger companies read control-account permission from a different security
                // key and set no retained-earnings restriction.
                DebitAccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Subsidiary),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null
                        ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false
                 };
            }
            // Preselects the line's existing debit account by rebuilding a lookup item from the
            // stored fields. A null CurrencyType stays null; any other key value is mapped to its
            // ChartDetailCurrencyType name and parsed back into the enum.
            if (this.DebitAccount != null && !string.IsNullOrEmpty(this.DebitAccount.AccountId))
            {
                DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = this.DebitAccount.AccountId,
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChartCurrencyType = this.DebitAccount.CurrencyType == null ? null
                        : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailCurrencyType), this.DebitAccount.CurrencyType)),
                    ChartCurrencyId = this.CurrencyId,
                    ChartDescription = this.DebitAccount.AccountDescription,
                    IsBankAccount = this.DebitAccount.Entity.IsBankAccount,
                    IsVoyAccount = this.DebitAccount.Entity.IsVoyage

                }, this.NavigationContext);
                // Marks the selection as coming from stored data; the debit handler reads this to
                // skip the accrual warning and then resets it.
                _isRecordLoadedFromDB = true;
            }


            // Mirrors the debit setup for the credit side, reporting picks to
            // AccountListControlCr_SelectedChanged.
            CreditAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.AccountListControlCr_SelectedChanged, "CREDIT");
            if (this._accountingCompanyDetails != null && this._accountingCompanyDetails.CoyCoyType == EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType.Ledger)
            {
                CreditAccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Subsidiary),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null
                    ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                    RestrictRetEarningsAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778") != null
                        ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
                };
            }
            else
            {
                CreditAccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Subsidiary),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null
                        ? !this.VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false
                };
            }


            if (this.CreditAccount != null && !string.IsNullOrEmpty(this.CreditAccount.AccountId))
            {
                CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = this.CreditAccount.AccountId,
                    ChartHeaderId = this._accountingCompanyDetails.ChhId,
                    ChartCurrencyType = this.CreditAccount.CurrencyType == null ? null
                    : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailCurrencyType), this.CreditAccount.CurrencyType)),
                    ChartCurrencyId = this.CurrencyId,
                    ChartDescription = this.CreditAccount.AccountDescription,
                    IsBankAccount = this.CreditAccount.Entity.IsBankAccount,
                    IsVoyAccount = this.CreditAccount.Entity.IsVoyage
                }, this.NavigationContext);
                // Sets the same shared loaded-from-DB flag as the debit side.
                _isRecordLoadedFromDB = true;
            }
        }
        /// <summary>
        /// Handles every debit lookup change, including a cleared selection (null). First it
        /// validates the currency: a rejected pick sets chartDetail to null, which then runs the
        /// clearing branch below. Because the method is async void, callers do not wait for the
        /// auxiliary fetch, and the flags reset at the end stay set until that fetch returns.
        /// </summary>
        private async void AccountListControlDr_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            // Stays true for the whole handler, across the await, and is reset only on its last
            // line.
            _isDebitAuxCountUpdateOnAccountChange = true;
            // Holds the picked account id, or an empty string when nothing usable was picked.
            this.DebitAccountId = chartDetail != null && !string.IsNullOrWhiteSpace(chartDetail.AccountId) ? chartDetail.AccountId : string.Empty;
            ChartAccountDetailResponse defualtChart;
            // The currency check delegate is optional; the check runs only when it is set and the
            // pick carries a currency id. A false result warns, clears chartDetail and resets the
            // lookup.
            if (_onAccountCodeChangedCheckCurrency != null && chartDetail != null && !string.IsNullOrEmpty(chartDetail.ChartCurrencyId)
                && !_onAccountCodeChangedCheckCurrency(chartDetail.ChartCurrencyId))
            {
                //display error message
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format(Messages.InvalidAccountCurrencySelectedMessage, chartDetail.ChartCurrencyId));
                chartDetail = null;
                DebitAccountLookup.SelectedItemChanged(null);
            }
            else if (!SetCurrencyForTransaction())
            {
                // For split vouchers the lookup is pointed back at the account the line already
                // holds, instead of being cleared.
                if (IsSplitType)
                {
                    // The chart header is read from the incoming selection, or from the company
                    // when the selection was cleared.
                    var tempChhId = chartDetail != null ? chartDetail.ChartHeaderId : this._accountingCompanyDetails.ChhId;

                    // Built from the current DebitAccount, so the lookup shows the prior account
                    // rather than the rejected pick.
                    defualtChart = new ChartAccountDetailResponse
                    {
                        AccountId = this.DebitAccount.AccountId,
                        ChartHeaderId = tempChhId,
                        ChartCurrencyType = this.DebitAccount.CurrencyType == null ? null
                        : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailCurrencyType), this.DebitAccount.CurrencyType))
                    };
                    chartDetail = new ChartAccountDetailResponseViewModel(defualtChart, this.NavigationContext);
                    // For any currency-type key other than "2", the rebuilt item takes the
                    // voucher's CurrencyId as its chart currency.
                    if (this.DebitAccount.CurrencyType != "2")
                    {
                        chartDetail.ChartCurrencyId = CurrencyId;
                    }
                    DebitAccountLookup.SelectedItemChanged(chartDetail);
                    this.VMService.DialogService.Alert(string.Format(Messages.AccountCodeNotInPermitableCurrencyMessage, CurrencyId));
                }
                else
                {
                    // Outside split mode the pick is dropped and the lookup is cleared, which
                    // leads to the clearing branch below.
                    chartDetail = null;
                    DebitAccountLookup.SelectedItemChanged(null);
                }
            }

            // A pick is applied only when it has both an account id and a chart header id;
            // anything else clears the debit account.
            if (chartDetail != null && chartDetail.AccountId != null && chartDetail.ChartHeaderId != null)
            {
                // A chart currency id of "ZP" is refused with a warning, and the selection is
                // cleared.
                if (!string.Equals(chartDetail.ChartCurrencyId, "ZP"))
                {
                    // Writes the account both to the view-model wrapper and to
                    // base.Entity.DebitAccount. The description is set only on the wrapper's
                    // entity.
                    this.DebitAccount.AccountId = chartDetail.AccountId;
                    this.DebitAccount.AccountType = chartDetail.ChartType;
                    this.DebitAccount.CurrencyType = chartDetail.ChartCurrencyType == null ? null : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ChartDetailCurrencyType>(chartDetail.ChartCurrencyType.Value);
                    this.DebitAccount.Entity.AccountDescription = chartDetail.ChartDescription;
                    base.Entity.DebitAccount.AccountId = chartDetail.AccountId;
                    base.Entity.DebitAccount.AccountType = chartDetail.ChartType;
                    base.Entity.DebitAccount.CurrencyType = chartDetail.ChartCurrencyType == null ? null : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ChartDetailCurrencyType>(chartDetail.ChartCurrencyType.Value);
                    // When auxiliaries were just loaded from storage or reverted, both one-shot
                    // flags are reset and no fetch runs. Fetching would call ClearAuxiliaries and
                    // wipe those values.
                    if (this._isDebitAuxValuesLoadedFromDB || this.IsDebitAuxValuesRevert)
                    {
                        this._isDebitAuxValuesLoadedFromDB = false;
                        this.IsDebitAuxValuesRevert = false;
                    }
                    else
                    {
                        // Copied vouchers keep their auxiliary data; the flag fetch is skipped for
                        // them.
                        if (!_iscopy)
                        {
                            // The busy indicator wraps the await. RemoveIsBusy runs even if
                            // GetDebitAuxiliaryFlag throws, since that method handles only
                            // cancellation itself.
                            this.AddIsBusy();
                            try
                            {
                                await GetDebitAuxiliaryFlag();
                            }
                            finally
                            {
                                this.RemoveIsBusy();
                            }
                        }
                    }
                }
                else
                {
                    //display error message unallowed account selected
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.UnAllowedAccountSelected);
                    chartDetail = null;
                    DebitAccountLookup.SelectedItemChanged(null);

                }

            }
            else
            {
                // Unselect the account if failed to find the product account by the given code or user cleared it.
                if (this.DebitAccount != null)
                {
                    // Clears the id on both the wrapper and the entity so neither keeps a stale
                    // account.
                    this.DebitAccount.AccountId = null;
                    base.Entity.DebitAccount.AccountId = null;
                }

                // Clear the auxilaries and reset the flag as well.
                ClearAuxiliaries(this.DebitAccount);

                // Resets the flags, hides the auxiliary panel and zeroes the count. The field is
                // written directly, so the change is raised by hand for bindings on
                // DebitAuxiliaryCount.
                this.DebitAccountFlag = null;
                this.IsDebitAuxiliaryVisible = false;
                this._debitAuxiliaryCount = 0;
                this.RaisePropertyChanged(() => this.DebitAuxiliaryCount);
            }
            // True only when exactly one side has an account. For example, debit "A" with an empty
            // credit gives true; both filled or both empty gives false.
            this.IsRechargeEnable = (!string.IsNullOrEmpty(base.Entity.DebitAccount.AccountId) && string.IsNullOrEmpty(base.Entity.CreditAccount.AccountId))
                                    || (string.IsNullOrEmpty(base.Entity.DebitAccount.AccountId) && !string.IsNullOrEmpty(base.Entity.CreditAccount.AccountId));

            // Uses the same exactly-one-side rule as recharge.
            this.IsRecoveryEnable = (!string.IsNullOrEmpty(base.Entity.DebitAccount.AccountId) && string.IsNullOrEmpty(base.Entity.CreditAccount.AccountId))
                                    || (string.IsNullOrEmpty(base.Entity.DebitAccount.AccountId) && !string.IsNullOrEmpty(base.Entity.CreditAccount.AccountId));

            // When recharge is no longer allowed, its details are deleted. chartDetail may be null
            // here.
            if (!this.IsRechargeEnable)
            {
                DeleteRechargeDetails(chartDetail);
            }
            if (!this.IsRecoveryEnable)
            {
                DeleteRecoveryDetails(chartDetail);
            }
            // Voyage lookups are re-evaluated only when the company's CoyPostFixtureDataLoy flag
            // is set to true.
            if (this._accountingCompanyDetails.CoyPostFixtureDataLoy.HasValue && this._accountingCompanyDetails.CoyPostFixtureDataLoy.Value)
            {
                this.SetEnableDisableVoyageLookControls();
            }
            // Skips the accrual warning for a preselection from stored data, so loading a saved
            // line shows no warning.
            if (!this._isRecordLoadedFromDB)
            {
                CheckAccrualAccountWarning(this.DebitAccountId, true);
            }
            // Resets both one-shot flags so the next user pick is treated as a fresh change.
            _isRecordLoadedFromDB = false;
            _isDebitAuxCountUpdateOnAccountChange = false;
        }
        /// <summary>
        /// Clears the debit auxiliaries, asks the accounts service which auxiliaries the selected
        /// account needs, and stores them as DebitAccountFlag. It reads
        /// DebitAccountLookup.SelectedItem, so it must run after a selection is set. On
        /// cancellation the auxiliaries stay cleared and DebitAccountFlag is left unchanged; other
        /// exceptions reach the caller.
        /// </summary>
        private async Task GetDebitAuxiliaryFlag()
        {
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                ClearAuxiliaries(this.DebitAccount);
                var auxRequest = new AuxiliarySearchRequest()
                {
                    AccountId = this.DebitAccountLookup.SelectedItem.AccountId,
                    AccountingCompanyId = this._accountingCompanyDetails.CoyId
                };

                // Recharge context is sent only for ledger companies with a recharge code. The
                // customer company id always takes the code. The vessel auxiliary company id takes
                // it only when RechargeType equals the type code from the CUS_ID metadata;
                // otherwise it is null.
                if (this._currentAccountingCompanyType == AccountingCompanyType.Ledger && !string.IsNullOrWhiteSpace(this.RechargeCode))
                {
                    auxRequest.VesselAuxCompanyId = base.Entity.RechargeType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.CUS_ID).TypeCode ? this.RechargeCode : null;
                    auxRequest.CustomerCompanyId = this.RechargeCode;
                }

                var debitAccountFlagEntity = await this.VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);

                // Wraps the service result; false is passed as the view model's third argument.
                this.DebitAccountFlag = new ApplicableAccountAuxiliariesViewModel(debitAccountFlagEntity, this.NavigationContext, false);
            }
            catch (OperationCanceledException)
            {
                //  Do Nothing
            }
        }
        /// <summary>
        /// Counts the auxiliary flags on DebitAccountFlag that are true; null and false both count
        /// as off. It checks eighteen flags. For example, AuxVessel and Department true with the
        /// rest null gives a count of 2 and a visible panel. If DebitAccountFlag is null, the count
        /// is zeroed but no change is raised and visibility is left as it was.
        /// </summary>
        public void CheckDebitCount()
        {
            // Starts from zero so repeated calls recount instead of accumulating.
            this._debitAuxiliaryCount = 0;
            if (this.DebitAccountFlag != null)
            {
                if (this.DebitAccountFlag.AuxClaims != null && this.DebitAccountFlag.AuxClaims != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxGeneral1 != null && this.DebitAccountFlag.AuxGeneral1 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxGeneral3 != null && this.DebitAccountFlag.AuxGeneral3 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxNationality != null && this.DebitAccountFlag.AuxNationality != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxRank != null && this.DebitAccountFlag.AuxRank != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxSeasonal != null && this.DebitAccountFlag.AuxSeasonal != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.AuxVessel != null && this.DebitAccountFlag.AuxVessel != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Aux7 != null && this.DebitAccountFlag.Aux7 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Aux8 != null && this.DebitAccountFlag.Aux8 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Aux9 != null && this.DebitAccountFlag.Aux9 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Hfmc1 != null && this.DebitAccountFlag.Hfmc1 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Hfmc3 != null && this.DebitAccountFlag.Hfmc3 != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Vessel != null && this.DebitAccountFlag.Vessel != false)
                {
                    // Fills the auxiliary's vessel from the flag's VesselId only when none is set,
                    // so a vessel the user chose is kept.
                    if (this.DebitAccount != null && this.DebitAccount.Auxiliary != null && string.IsNullOrEmpty(this.DebitAccount.Auxiliary.EntityVesselId))
                    {
                        this.DebitAccount.Auxiliary.EntityVesselId = this.DebitAccountFlag.VesselId;
                    }
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Department != null && this.DebitAccountFlag.Department != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Employee != null && this.DebitAccountFlag.Employee != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Project != null && this.DebitAccountFlag.Project != false)
                {
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Group != null && this.DebitAccountFlag.Group != false)
                {
                    // Applies the same fill-if-empty rule for the group, taken from AuxGroupId.
                    if (this.DebitAccount != null && this.DebitAccount.Auxiliary != null && string.IsNullOrEmpty(this.DebitAccount.Auxiliary.GroupId))
                    {
                        this.DebitAccount.Auxiliary.GroupId = this.DebitAccountFlag.AuxGroupId;
                    }
                    this._debitAuxiliaryCount++;
                }
                if (this.DebitAccountFlag.Expense != null && this.DebitAccountFlag.Expense != false)
                {
                    this._debitAuxiliaryCount++;
                }

                // The field was incremented directly, so bindings are notified by hand before
                // visibility is derived from the new count.
                this.RaisePropertyChanged(() => this.DebitAuxiliaryCount);
                this.IsDebitAuxiliaryVisible = DebitAuxiliaryCount > 0;
            }
        }

    }
}
