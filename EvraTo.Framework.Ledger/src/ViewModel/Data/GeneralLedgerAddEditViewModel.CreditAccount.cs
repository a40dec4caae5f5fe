/*
 * Handles the credit side of a general-ledger voucher line: it reacts when a credit account is
 * picked, works out the transaction currency, loads and counts the account's auxiliary
 * requirements, and validates the transaction date. When the credit lookup's selection changes,
 * the handler checks the currency, first through an optional callback and then through
 * SetCurrencyForTransaction. It then copies the account into both CreditAccount and
 * Entity.CreditAccount, fetches the auxiliary flags from the accounts service, and works out again
 * whether recharge and recovery are allowed. The handler resets _isRecordLoadedFromDB at its end,
 * so only the selection raised while a stored record loads skips currency assignment and the
 * accrual warning. The recharge and recovery confirmations act later, through their Closed
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {
        #region Private Methods
        /// <summary>
        /// Runs when the credit lookup's selection changes, and chartDetail is null when the
        /// selection is cleared. Each rejection path sets chartDetail to null, which sends control
        /// into the clearing branch further down; so the order of validate, apply, then re-derive
        /// recharge and recovery matters.
        /// </summary>
        private async void AccountListControlCr_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            // Stays true across the awaited auxiliary fetch below and is cleared only on the
            // handler's last line.
            _isCreditAuxCountUpdateOnAccountChange = true;
            // An empty string, not null, stands for "no credit account".
            CreditAccountId = (chartDetail != null && !string.IsNullOrWhiteSpace(chartDetail.AccountId)) ? chartDetail.AccountId : string.Empty;
            // The currency callback is optional; when it is set and returns false for the chart's
            // currency, the pick is refused and the lookup is cleared.
            if (_onAccountCodeChangedCheckCurrency != null && chartDetail != null && !string.IsNullOrEmpty(chartDetail.ChartCurrencyId) && !_onAccountCodeChangedCheckCurrency(chartDetail.ChartCurrencyId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format(Model.Messages.InvalidAccountCurrencySelectedMessage, CreditAccountLookup.SelectedItem.ChartCurrencyId));
                chartDetail = null;
                CreditAccountLookup.SelectedItemChanged(null);
            }
            else if (!SetCurrencyForTransaction())
            {
                // In split mode a currency mismatch does not clear the line. Instead it rebuilds a
                // lookup item from Entity.CreditAccount, which still holds the previously applied
                // account at this point, so the earlier selection is restored.
                if (IsSplitType)
                {
                    // The header id is saved before chartDetail is replaced, because the new view
                    // model built below does not carry it over. A cleared selection takes the
                    // company's chart header.
                    string tempChhId = chartDetail != null ? chartDetail.ChartHeaderId : _accountingCompanyDetails.ChhId;
                    VMService.DialogService.Alert(string.Format(Model.Messages.AccountCodeNotInPermitableCurrencyMessage, CurrencyId));
                    // CurrencyType is held as a key string and is turned back into the enum
                    // through EnumsHelper; a null key gives a null currency type.
                    var detailResponse = new ChartAccountDetailResponse { AccountId = Entity.CreditAccount.AccountId, ChartHeaderId = tempChhId, ChartCurrencyType = CreditAccount.CurrencyType == null ? null : (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailCurrencyType), CreditAccount.CurrencyType)) };
                    chartDetail = new ChartAccountDetailResponseViewModel(detailResponse, NavigationContext);
                    // For any stored currency type other than "2", the rebuilt item takes the
                    // line's CurrencyId as its chart currency.
                    if (CreditAccount.CurrencyType != "2")
                    {
                        chartDetail.ChartCurrencyId = CurrencyId;
                    }
                    // Pushes the rebuilt item back into the lookup; because chartDetail is now
                    // non-null, the block below applies it again.
                    CreditAccountLookup.SelectedItemChanged(chartDetail);
                }
                else
                {
                    // Outside split mode a mismatch clears the selection;
                    // SetCurrencyForTransaction has already shown the error.
                    chartDetail = null;
                    CreditAccountLookup.SelectedItemChanged(null);
                }
            }
            // Both AccountId and ChartHeaderId must be present; a rebuilt item whose header is
            // null falls into the clearing branch.
            if (chartDetail != null && chartDetail.AccountId != null && chartDetail.ChartHeaderId != null)
            {
                // The account id "ZP" is refused with an error and the selection is cleared.
                if (!string.Equals(chartDetail.AccountId, "ZP")) //20853
                {
                    // The account is written to both the CreditAccount view model and
                    // Entity.CreditAccount; only the view model also receives the description.
                    CreditAccount.AccountId = chartDetail.AccountId;
                    CreditAccount.AccountType = chartDetail.ChartType;
                    // The currency type is stored as its EnumsHelper key string, or null when the
                    // chart has none.
                    CreditAccount.CurrencyType = chartDetail.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(chartDetail.ChartCurrencyType.Value) : null;
                    CreditAccount.Entity.AccountDescription = chartDetail.ChartDescription;

                    Entity.CreditAccount.AccountId = chartDetail.AccountId;
                    Entity.CreditAccount.AccountType = chartDetail.ChartType;
                    Entity.CreditAccount.CurrencyType = chartDetail.ChartCurrencyType.HasValue ? EnumsHelper.GetKeyValue(chartDetail.ChartCurrencyType.Value) : null;
                    // When the auxiliary values came from the database or are being reverted, the
                    // fetch is skipped so those values survive; both flags are reset, so they
                    // affect only this one change.
                    if (_isCreditAuxValuesLoadedFromDB || IsCreditAuxValuesRevert)
                    {
                        _isCreditAuxValuesLoadedFromDB = false;
                        IsCreditAuxValuesRevert = false;
                    }
                    else
                    {
                        #region TFS 53262 - copy voucher

                        // While a voucher is being copied, no flags are fetched, so the copied
                        // auxiliary values stay in place.
                        if (!_iscopy)
                        {
                            // The busy marker is paired with a finally block so that it is removed
                            // even if the fetch throws.
                            AddIsBusy();
                            try
                            {
                                await GetCreditAuxiliaryFlag();
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }

                        }
                        #endregion
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.UnAllowedAccountSelected);
                    chartDetail = null;
                    CreditAccountLookup.SelectedItemChanged(null);

                }
            }
            else
            {
                // This clearing branch resets the ids, the auxiliary values, the flag object and
                // the count. CreditAuxiliaryCount is raised by hand because only its backing field
                // is written.
                if (CreditAccount != null)
                {
                    CreditAccount.AccountId = null;
                    Entity.CreditAccount.AccountId = null;
                }
                ClearAuxiliaries(CreditAccount);
                CreditAccountFlag = null;
                IsCreditAuxiliaryVisible = false;
                _creditAuxiliaryCount = 0;
                this.RaisePropertyChanged<int>(() => CreditAuxiliaryCount);
            }

            // TFS - 39866, 39867
            IsRechargeEnable = (!string.IsNullOrEmpty(Entity.CreditAccount.AccountId) && string.IsNullOrEmpty(Entity.DebitAccount.AccountId)) ||
                                (string.IsNullOrEmpty(Entity.CreditAccount.AccountId) && !string.IsNullOrEmpty(Entity.DebitAccount.AccountId)) ? true : false;
            // Both this flag and IsRechargeEnable, set just above, are true exactly when one side
            // of the line has an account. For example, debit set and credit empty gives true,
            // while both set or both empty gives false.
            IsRecoveryEnable = (!string.IsNullOrEmpty(Entity.DebitAccount.AccountId) && string.IsNullOrEmpty(Entity.CreditAccount.AccountId)) ||
                                (string.IsNullOrEmpty(Entity.DebitAccount.AccountId) && !string.IsNullOrEmpty(Entity.CreditAccount.AccountId)) ? true : false;

            // When recharge is not allowed, the helper below prompts only if both accounts are set
            // and a RechargeCode exists.
            if (!IsRechargeEnable)
            {
                DeleteRechargeDetails(chartDetail);
            }


            // This is the same check for recovery; the prompt appears only when HasRecoveryLines
            // is true.
            if (!IsRecoveryEnable)
            {
                DeleteRecoveryDetails(chartDetail);
            }
            // Voyage lookups are re-enabled or disabled only for companies whose
            // CoyPostFixtureDataLoy flag is true.
            if (_accountingCompanyDetails.CoyPostFixtureDataLoy.HasValue && _accountingCompanyDetails.CoyPostFixtureDataLoy.Value) SetEnableDisableVoyageLookControls();
            // The selection raised while a stored record loads does not show the accrual warning.
            if (!_isRecordLoadedFromDB)
            {
                CheckAccrualAccountWarning(CreditAccountId, true);
            }
            // Cleared here so that later user changes run both the currency assignment and the
            // accrual warning.
            _isRecordLoadedFromDB = false;
            _isCreditAuxCountUpdateOnAccountChange = false;
        }

        /// <summary>
        /// Asks whether to drop the recharge details once both debit and credit are set on a
        /// recharge line. Confirm does not block, so this method returns before the user answers,
        /// and the callback applies the outcome.
        /// </summary>
        private void DeleteRechargeDetails(ChartAccountDetailResponseViewModel chartAccount)
        {
            if (Entity != null && !string.IsNullOrEmpty(Entity.DebitAccount.AccountId) && !string.IsNullOrEmpty(Entity.CreditAccount.AccountId) && !string.IsNullOrEmpty(RechargeCode))
            {
                DialogParameters parameters = new DialogParameters
                {
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Content = "Since this is a recharge line, adding credit and debit account in same line will delete recharge details.\n Are you sure you want to continue?",
                    Closed = (response) =>
                    {
                        // The response is nullable; a dialog closed without a choice counts as No.
                        if (response.HasValue && response.Value)
                        {
                            RechargeCode = null;
                            Entity.RechargeType = null;
                        }
                        else
                        {
                            // Choosing No removes the just-picked account from whichever lookup
                            // holds that id, which keeps the recharge.
                            if (DebitAccountLookup != null && DebitAccountLookup.SelectedItem != null && DebitAccountLookup.SelectedItem.AccountId == chartAccount.AccountId)
                            {
                                DebitAccountLookup.SelectedItem = null;
                            }
                            if (CreditAccountLookup != null && CreditAccountLookup.SelectedItem != null && CreditAccountLookup.SelectedItem.AccountId == chartAccount.AccountId)
                            {
                                CreditAccountLookup.SelectedItem = null;
                            }
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Mirrors DeleteRechargeDetails for recovery lines: Yes drops HasRecoveryLines and
        /// RecoveryDetails, and No removes the just-picked account from its lookup.
        /// </summary>
        private void DeleteRecoveryDetails(ChartAccountDetailResponseViewModel chartDetail)
        {
            if (Entity != null && !string.IsNullOrEmpty(Entity.DebitAccount.AccountId) && !string.IsNullOrEmpty(Entity.CreditAccount.AccountId) && HasRecoveryLines)
            {
                DialogParameters parameters = new DialogParameters
                {
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Content = "Since this line contains a recovery, adding credit and debit account in same line will delete recovery details.\n Are you sure you want to continue?",
                    Closed = (response) =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            HasRecoveryLines = false;
                            RecoveryDetails = null;
                        }
                        else
                        {
                            if (DebitAccountLookup != null && DebitAccountLookup.SelectedItem != null && DebitAccountLookup.SelectedItem.AccountId == chartDetail.AccountId)
                            {
                                DebitAccountLookup.SelectedItem = null;
                            }
                            if (CreditAccountLookup != null && CreditAccountLookup.SelectedItem != null && CreditAccountLookup.SelectedItem.AccountId == chartDetail.AccountId)
                            {
                                CreditAccountLookup.SelectedItem = null;
                            }
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Fetches which auxiliaries the selected credit account needs. It clears the old values
        /// first, because they belonged to the previous account. It reads the account id from the
        /// lookup's current item, so it must run after the selection is set. It does not recount;
        /// CheckCreditCount does that.
        /// </summary>
        private async Task GetCreditAuxiliaryFlag()
        {
            // The token goes to the service call; a cancellation is caught below and leaves
            // CreditAccountFlag unchanged.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // When creadit changed need to clear existing aux values
                ClearAuxiliaries(CreditAccount);
                //cre-26910
                var auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = CreditAccountLookup.SelectedItem.AccountId;
                auxRequest.AccountingCompanyId = _accountingCompanyDetails.CoyId;
                // Recharge ids are sent only for an operating company whose line has a
                // RechargeCode.
                if (_currentAccountingCompanyType == AccountingCompanyType.OperatingCompany && !string.IsNullOrWhiteSpace(RechargeCode))
                {
                    // The vessel auxiliary company is set only when the recharge type equals the
                    // ShipCargo type code; otherwise it is null, while the customer company always
                    // gets the code.
                    auxRequest.VesselAuxCompanyId = Entity.RechargeType == EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.ShipCargo).TypeCode ? RechargeCode : null;
                    auxRequest.CustomerCompanyId = RechargeCode;
                }
                var creditAccountFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);
                // Wraps the service response in a view model, which replaces the previous flag
                // object.
                CreditAccountFlag = new ApplicableAccountAuxiliariesViewModel(creditAccountFlagEntity, NavigationContext);
            }
            catch (OperationCanceledException) { }

        }
        /// <summary>
        /// Recounts from zero on every call, adding one for each of the 18 flags that is exactly
        /// true; a null flag counts as false. For example, Vessel and Department true with all
        /// others false gives 2, which makes the auxiliaries visible. When CreditAccountFlag is
        /// null the count becomes 0, but no change is raised and visibility stays as it was.
        /// </summary>
        public void CheckCreditCount()
        {
            _creditAuxiliaryCount = 0;
            if (CreditAccountFlag != null)
            {
                if (CreditAccountFlag.AuxClaims == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxGeneral1 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxGeneral3 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxNationality == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxRank == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxSeasonal == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.AuxVessel == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Aux7 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Aux8 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Aux9 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Hfmc1 == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Hfmc3 == true)
                {
                    _creditAuxiliaryCount++;
                }
                // Vessel and Group also pre-fill the default id from the flags, but only when the
                // field is empty, so a value already entered is kept.
                if (CreditAccountFlag.Vessel == true)
                {
                    if (CreditAccount != null && CreditAccount.Auxiliary != null && string.IsNullOrEmpty(CreditAccount.Auxiliary.EntityVesselId))
                    {
                        CreditAccount.Auxiliary.EntityVesselId = CreditAccountFlag.VesselId;
                    }
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Department == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Employee == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Project == true)
                {
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Group == true)
                {
                    if (CreditAccount != null && CreditAccount.Auxiliary != null && string.IsNullOrEmpty(CreditAccount.Auxiliary.GroupId))
                    {
                        CreditAccount.Auxiliary.GroupId = CreditAccountFlag.AuxGroupId;
                    }
                    _creditAuxiliaryCount++;
                }
                if (CreditAccountFlag.Expense == true)
                {
                    _creditAuxiliaryCount++;
                }
                // Raised by hand because the backing field was changed directly; the visibility
                // below reads the property.
                this.RaisePropertyChanged<int>(() => CreditAuxiliaryCount);
                IsCreditAuxiliaryVisible = CreditAuxiliaryCount > 0;
            }
        }
        /// <summary>
        /// Sets every auxiliary id and its description or name to null. It does nothing when the
        /// account or its Auxiliary is null, and it leaves the flags and the count untouched.
        /// </summary>
        public void ClearAuxiliaries(GeneralLedgerVoucherAccountViewModel account)
        {
            if (account != null && account.Auxiliary != null)
            {
                account.Auxiliary.ClaimsId = null;
                account.Auxiliary.ClaimsDescription = null;
                account.Auxiliary.SeasonalId = null;
                account.Auxiliary.SeasonalDescription = null;
                account.Auxiliary.NationalityId = null;
                account.Auxiliary.NationalityDescription = null;
                account.Auxiliary.VesselManagementId = null;
                account.Auxiliary.VesselName = null;
                account.Auxiliary.CrewRankId = null;
                account.Auxiliary.CrewRankDescription = null;
                account.Auxiliary.General1Id = null;
                account.Auxiliary.General1Description = null;
                account.Auxiliary.General3Id = null;
                account.Auxiliary.General3Description = null;
                account.Auxiliary.Aux9Id = null;
                account.Auxiliary.Aux9Name = null;
                account.Auxiliary.Hfmc1ShortCode = null;
                account.Auxiliary.Hfmc1Name = null;
                account.Auxiliary.Hfmc3ShortCode = null;
                account.Auxiliary.Hfmc3Name = null;
                account.Auxiliary.Aux7Id = null;
                account.Auxiliary.Aux7Name = null;
                account.Auxiliary.Aux8Id = null;
                account.Auxiliary.Aux8Name = null;
                account.Auxiliary.EntityVesselId = null;
                account.Auxiliary.EntityVesselName = null;
                account.Auxiliary.ExpenseId = null;
                account.Auxiliary.ExpenseName = null;
                account.Auxiliary.GroupId = null;
                account.Auxiliary.GroupName = null;
                account.Auxiliary.ProjectId = null;
                account.Auxiliary.ProjectName = null;
                account.Auxiliary.EmployeeId = null;
                account.Auxiliary.EmployeeName = null;
                account.Auxiliary.DepartmentId = null;
                account.Auxiliary.DepartmentName = null;
            }
        }

        /// <summary>
        /// Works out each side's currency: a Fixed chart gives its own currency, a Company chart
        /// gives the company currency, and other types give null. Any Fixed or Company side locks
        /// currency editing. Returns false only when the currencies conflict.
        /// </summary>
        private bool SetCurrencyForTransaction()
        {
            string debitCurrency = null;
            string creditCurrency = null;
            if (DebitAccountLookup != null && DebitAccountLookup.SelectedItem != null)
            {
                if (DebitAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Fixed)
                {
                    debitCurrency = DebitAccountLookup.SelectedItem.ChartCurrencyId;
                    IsEditableCurrency = false;
                }
                else if (DebitAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Company)
                {
                    debitCurrency = _accountingCompanyDetails.CoyCurr;
                    IsEditableCurrency = false;
                }
            }
            // The credit side also requires the selected item's Entity, which the debit side does
            // not check.
            if (CreditAccountLookup != null && CreditAccountLookup.SelectedItem != null && CreditAccountLookup.SelectedItem.Entity != null)
            {
                if (CreditAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Fixed)
                {
                    creditCurrency = CreditAccountLookup.SelectedItem.ChartCurrencyId;
                    IsEditableCurrency = false;
                }
                else if (CreditAccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Company)
                {
                    creditCurrency = _accountingCompanyDetails.CoyCurr;
                    IsEditableCurrency = false;
                }
            }
            // In split mode the currency is never reassigned; each side must either have no
            // currency or match CurrencyId.
            if (IsSplitType)
            {
                return (string.IsNullOrWhiteSpace(debitCurrency) || debitCurrency == CurrencyId) && (string.IsNullOrWhiteSpace(creditCurrency) || creditCurrency == CurrencyId);
            }
            else if (debitCurrency == null && creditCurrency == null)
            {
                // With neither side fixed, the user may edit the currency freely.
                IsEditableCurrency = true;
                return true;
            }
            else
            {

                // While a stored record loads, CurrencyId is left as saved and true is returned.
                if (!_isRecordLoadedFromDB)
                {
                    if (debitCurrency == creditCurrency)
                    {
                        CurrencyId = debitCurrency;
                        IsEditableCurrency = false;//cre-30044
                    }
                    // When exactly one side has a currency, that one is used. For example, debit
                    // Fixed in USD and credit Company in EUR gives an error and false.
                    if (debitCurrency != creditCurrency)
                    {
                        if (string.IsNullOrEmpty(debitCurrency))
                        {
                            CurrencyId = creditCurrency;
                        }
                        else if (string.IsNullOrEmpty(creditCurrency))
                        {
                            CurrencyId = debitCurrency;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, string.Format(Model.Messages.CurrencyShouldBeSameMessage, debitCurrency, creditCurrency));
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Returns null when the date is valid, or else the message for the first rule it breaks,
        /// checked in order. Committed and master-allocation vouchers skip the financial-year and
        /// open-period rules.
        /// </summary>
        public string ValidateDate()
        {
            if (!TransactionDate.HasValue)
            {
                return "Date is mandatory.";
            }
            else if (_voucherType != JournalType.COMMMITTED && _voucherType != JournalType.MasterVoucherAllocation && _coyFinYearStartDate.HasValue && TransactionDate < _coyFinYearStartDate)
            {
                // Dates before the company's financial-year start are refused when that start is
                // known.
                return "Transaction date is not in current financial year.";
            }
            else if (_voucherType != JournalType.COMMMITTED && _voucherType != JournalType.MasterVoucherAllocation && _accountingCompanyDetails.CoyGeneralLedgerCutoffDate != null && (TransactionDate.Value.Date <= _ledgerCutOffDate.Value.Date || TransactionDate.Value.Date > _allowedDate.Value.Date)) //20853 Added new rule for JE voucher
            {
                // With a company cutoff set, the date must fall after _ledgerCutOffDate and no
                // later than _allowedDate, comparing date parts only.
                return Model.Messages.TransactionNotInOpenPeriodMessage;
            }
            else if (_voucherType != JournalType.COMMMITTED && _voucherType != JournalType.MasterVoucherAllocation && _accountingCompanyDetails.CoyGeneralLedgerCutoffDate == null && _ledgerCutOffDate.HasValue && TransactionDate.Value.Date < _ledgerCutOffDate.Value.Date.AddDays(1))
            {
                // Without a company cutoff, the date must be at least one day after
                // _ledgerCutOffDate; a cutoff on day 30 makes day 31 the earliest accepted day.
                return Model.Messages.TransactionNotInOpenPeriodMessage;
            }
            else if (_voucherType == JournalType.PaymentsMovement && TransactionDate.GetValueOrDefault().Date.Day != DateTime.DaysInMonth(TransactionDate.GetValueOrDefault().Year, TransactionDate.GetValueOrDefault().Month))
            {
                // Payments-movement vouchers must fall on the last day of their month, and
                // DaysInMonth takes leap years into account; day 28 of a 30-day month is refused.
                return Model.Messages.EndOfMonthDateMessage;
            }
            return null;
        }
        #endregion
    }
}
