/*
 * Validates a general ledger line's debit and credit account choice, the auxiliary fields each
 * account requires and its voyage code, and recomputes the line's derived amounts when the amount,
 * transaction date, alternate rate, base amount or currency changes. The validators return a
 * message string or null, or a bool, so null or true means the check passed. The change hooks come
 * in pairs: each "Changing" override gets the incoming value by ref and may rewrite it or clear
 * derived amounts before it is stored, and the matching "Changed" override then awaits
 * GetCurrencyList and calls UpdateFunctionalAmount. The fields _isRateReverted, _amountCopy and
 * _validRecoveryDetails carry state between these hooks. The voyage enabling logic and both voyage
 * validators are driven by the IsVoyAccount flag on the two account lookups' selected items.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    #region Namespaces

    using Contracts.Custom.Accounts;
    using Contracts.DtoClasses;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Accounts;
    using DataServices.Shared.Helpers;
    using Framework.Common.Model;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Module.ViewModel.AuxiliaryControls;
    using Framework.Common.Module.ViewModel.Lookups;
    using Framework.Ledger.Model;
    using CommonServiceLocator;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    #endregion Namespaces

    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {
        #region Methods

        /// <summary>
        /// Returns null when the account choice is acceptable, otherwise the first message that
        /// applies. An account counts as present only when it is non-null and its AccountId is not
        /// blank. Split lines need both accounts, and any other line needs at least one. For
        /// example, a non-split line with only a debit account passes the first check and then goes
        /// on to the same-account check.
        /// </summary>
        private string ValidateAccount()
        {
            var debitFlag = this.DebitAccount != null && !string.IsNullOrWhiteSpace(this.DebitAccount.AccountId);
            var creditFlag = this.CreditAccount != null && !string.IsNullOrWhiteSpace(this.CreditAccount.AccountId);

            if (this.IsSplitType)
            {
                if (!(creditFlag && debitFlag))
                {
                    return Messages.ImproperSplitDetails;
                }
            }
            else
            {
                if (!(creditFlag || debitFlag))
                {
                    return Messages.ImproperAccountDetails;
                }
            }
            // The same-account check runs only when both lookups have a selected item with a
            // non-null AccountId. It compares the lookup selections, not DebitAccount and
            // CreditAccount.
            if (this.CreditAccountLookup != null && this.CreditAccountLookup.SelectedItem != null && this.CreditAccountLookup.SelectedItem.AccountId != null && this.DebitAccountLookup != null && this.DebitAccountLookup.SelectedItem != null && this.DebitAccountLookup.SelectedItem.AccountId != null)
            {
                if (this.CreditAccountLookup.SelectedItem.AccountId == this.DebitAccountLookup.SelectedItem.AccountId)
                {
                    return Messages.DrAndCrSameSelectionMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false at the first required auxiliary field that is empty on the debit account,
        /// and true when every required field is filled. It also returns true without checking
        /// anything when the debit auxiliaries are hidden, editing is off, or no lookups exist. A
        /// Normal company checks one set of fields, and every other company type checks the set in
        /// the else branch.
        /// </summary>
        private bool CheckDrAccount()
        {
            if (this.IsDebitAuxiliaryVisible && _enableEdit && this.DebitAuxiliaryLookups != null)
            {
                if (_currentAccountingCompanyType == AccountingCompanyType.Normal)
                {
                    // Each check fails when the lookups mark the field required and the account,
                    // its Auxiliary or the id is missing. IsNullOrEmpty is used here, so a
                    // whitespace-only id counts as filled.
                    if (this.DebitAuxiliaryLookups.IsAuxiliaryAux7Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.Aux7Id)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryAux8Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.Aux8Id)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryAux9Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.Aux9Id)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryHfmc1Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.Hfmc1ShortCode)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryHfmc3Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.Hfmc3ShortCode)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryDepartmentRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.DepartmentId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryEmployeeRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.EmployeeId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryEntityVesselRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.EntityVesselId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryExpenseRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.ExpenseId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryGroupRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.GroupId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryProjectRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.ProjectId)))
                    {
                        return false;
                    }
                }
                else
                {
                    // This branch covers every company type other than Normal, so the Normal-only
                    // fields above are never checked for those companies.
                    if (this.DebitAuxiliaryLookups.IsAuxiliaryInsuranceClaimRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.ClaimsId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliarySeasonalRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.SeasonalId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryNationalityRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.NationalityId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryRankRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.CrewRankId)))
                    {
                        return false;
                    }

                    if (this.DebitAuxiliaryLookups.IsAuxiliaryVesselRequired && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.VesselManagementId)))
                    {
                        return false;
                    }
                    if (this.DebitAuxiliaryLookups.IsAuxiliaryGeneral1Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.General1Id)))
                    {
                        return false;
                    }
                    if (this.DebitAuxiliaryLookups.IsAuxiliaryGeneral3Required && (this.DebitAccount == null || this.DebitAccount.Auxiliary == null || string.IsNullOrEmpty(this.DebitAccount.Auxiliary.General3Id)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Applies the same rules as CheckDrAccount, field for field, to the credit account and the
        /// credit auxiliary lookups.
        /// </summary>
        private bool CheckCrAccount()
        {
            if (this.IsCreditAuxiliaryVisible && _enableEdit && this.CreditAuxiliaryLookups != null)
            {
                if (_currentAccountingCompanyType == AccountingCompanyType.Normal)
                {
                    if (this.CreditAuxiliaryLookups.IsAuxiliaryAux7Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.Aux7Id)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryAux8Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.Aux8Id)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryAux9Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.Aux9Id)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryHfmc1Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.Hfmc1ShortCode)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryHfmc3Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.Hfmc3ShortCode)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryDepartmentRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.DepartmentId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryEmployeeRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.EmployeeId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryEntityVesselRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.EntityVesselId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryExpenseRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.ExpenseId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryGroupRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.GroupId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryProjectRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.ProjectId)))
                    {
                        return false;
                    }
                }
                else
                {
                    if (this.CreditAuxiliaryLookups.IsAuxiliaryInsuranceClaimRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.ClaimsId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliarySeasonalRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.SeasonalId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryNationalityRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.NationalityId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryRankRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.CrewRankId)))
                    {
                        return false;
                    }

                    if (this.CreditAuxiliaryLookups.IsAuxiliaryVesselRequired && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.VesselManagementId)))
                    {
                        return false;
                    }
                    if (this.CreditAuxiliaryLookups.IsAuxiliaryGeneral1Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.General1Id)))
                    {
                        return false;
                    }
                    if (this.CreditAuxiliaryLookups.IsAuxiliaryGeneral3Required && (this.CreditAccount == null || this.CreditAccount.Auxiliary == null || string.IsNullOrEmpty(this.CreditAccount.Auxiliary.General3Id)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Ensures a voyage lookup exists and is bound to the current company, then recomputes
        /// IsVoyageEnabled from the two account selections. Both selected and both voyage accounts
        /// enables it. Exactly one voyage account out of two selections clears the voyage and may
        /// show a dialog. Neither being a voyage account clears the voyage. With only one
        /// selection, the control is enabled if that account is a voyage account.
        /// </summary>
        private void SetEnableDisableVoyageLookControls()
        {
            if (this.VoyageLookUp == null)
            {
                // The callback passed here copies each selection in this lookup into VoyaegId and
                // VoyageCode.
                this.VoyageLookUp = new PFVoyageLookupControlViewModel(this.NavigationContext, true, this.VoyageLookupControl_SelectedItemChanged);
            }
            // CoyId is reassigned on every call, including for a lookup that already existed.
            this.VoyageLookUp.CoyId = this._accountingCompanyDetails.CoyId;

            // Every path that does not set the flag to true leaves the voyage control disabled.
            this.IsVoyageEnabled = false;
            if (this.DebitAccountLookup != null && this.CreditAccountLookup != null)
            {
                if (this.DebitAccountLookup.SelectedItem != null && this.CreditAccountLookup.SelectedItem != null)
                {
                    if (this.DebitAccountLookup.SelectedItem.IsVoyAccount && this.CreditAccountLookup.SelectedItem.IsVoyAccount)
                    {
                        this.IsVoyageEnabled = true;
                    }
                    else if (this.DebitAccountLookup.SelectedItem.IsVoyAccount || this.CreditAccountLookup.SelectedItem.IsVoyAccount)
                    {
                        // The dialog, and dropping the lookup, happen only for a line that is
                        // neither a copy nor loaded from the database. The voyage values below are
                        // cleared in all three cases.
                        if (!this._iscopy && !this._isRecordLoadedFromDB)
                        {
                            this.VoyageLookUp = null;
                            this.VMService.DialogService.Confirm(new DialogParameters() { Content = $"When debit and credit accounts are used on the same line, the voyage code requirement must be the same for the each account \n account {(this.DebitAccountLookup.SelectedItem.IsVoyAccount ? this.DebitAccountLookup.SelectedItem.AccountId : this.CreditAccountLookup.SelectedItem.AccountId)} - voyage code must be present \n account {(this.CreditAccountLookup.SelectedItem.IsVoyAccount ? this.DebitAccountLookup.SelectedItem.AccountId : this.CreditAccountLookup.SelectedItem.AccountId)} - voyage code must not be present", OkButtonContent = "OK" });
                        }
                        // Any voyage already chosen is cleared because the pair of accounts
                        // disagrees on needing one.
                        if (VoyaegId != null)
                        {
                            VoyaegId = null;
                            VoyageCode = null;
                        }
                        this.IsVoyageEnabled = false;
                    }
                    else
                    {
                        // Neither account takes a voyage, so any chosen voyage and the lookup are
                        // discarded.
                        if (VoyageLookUp != null)
                        {
                            VoyaegId = null;
                            VoyageCode = null;
                            this.VoyageLookUp = null;
                        }
                        this.IsVoyageEnabled = false;
                    }
                }
                else if ((this.DebitAccountLookup.SelectedItem != null && this.DebitAccountLookup.SelectedItem.IsVoyAccount) || (this.CreditAccountLookup.SelectedItem != null && this.CreditAccountLookup.SelectedItem.IsVoyAccount))
                {
                    this.IsVoyageEnabled = true;
                }
                else
                {
                    if (VoyageLookUp != null)
                    {
                        VoyaegId = null;
                        VoyageCode = null;
                        this.VoyageLookUp = null;
                    }
                    this.IsVoyageEnabled = false;
                }
            }
            else if (this.DebitAccountLookup != null)
            {
                if (this.DebitAccountLookup.SelectedItem != null && this.DebitAccountLookup.SelectedItem.IsVoyAccount)
                {
                    this.IsVoyageEnabled = true;
                }
            }
        }

        /// <summary>
        /// A blank or missing ShipVoyageNumber leaves VoyaegId as an empty string, while VoyageCode
        /// receives the raw number, or null when nothing is selected. ValidateVoyage treats both
        /// empty and null VoyaegId as missing.
        /// </summary>
        private void VoyageLookupControl_SelectedItemChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                VoyaegId = string.IsNullOrWhiteSpace(selectedItem.ShipVoyageNumber) ? string.Empty : selectedItem.ShipVoyageNumber;
            }
            else
            {
                VoyaegId = string.Empty;
            }
            if (selectedItem != null)
            {
                VoyageCode = selectedItem.ShipVoyageNumber;
            }
            else
            {
                VoyageCode = null;
            }
        }

        /// <summary>
        /// Returns the message when the voyage control is enabled but no voyage id is set, and null
        /// otherwise. The result therefore depends on SetEnableDisableVoyageLookControls having run
        /// for the current accounts.
        /// </summary>
        private string ValidateVoyage()
        {
            if (this.IsVoyageEnabled && string.IsNullOrEmpty(this.VoyaegId))
            {
                return "Account code selected requires a voyage code.";
            }

            return null;
        }

        /// <summary>
        /// Once both accounts are selected, this fails when exactly one of them is a voyage
        /// account.
        /// </summary>
        private string VoyageLineValidation()
        {
            if (this.DebitAccountLookup != null && this.CreditAccountLookup != null)
            {
                if (this.DebitAccountLookup.SelectedItem != null && this.CreditAccountLookup.SelectedItem != null)
                {
                    // Two voyage accounts or two non-voyage accounts both pass. With fewer than
                    // two selections there is nothing to compare, so the method returns null.
                    if (this.DebitAccountLookup.SelectedItem.IsVoyAccount != this.CreditAccountLookup.SelectedItem.IsVoyAccount)
                    {
                        return $"The voyage code requirement must be the same for the both account codes.";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when accountId matches any of the seven accrual account ids on the
        /// company's chart header, and shows a warning only when isAlertRequired is set, so callers
        /// can test silently. The check applies only to Receipt and Payment vouchers in Crew
        /// companies, and only with a non-blank account and a loaded chart header. Every other case
        /// returns false.
        /// </summary>
        public bool CheckAccrualAccountWarning(string accountId, bool isAlertRequired)
        {
            var chartHeaderDetail = this._accountingCompanyDetails.ChartHeader;
            if ((this._voucherType == JournalType.Receipt || this._voucherType == JournalType.Payment) && this._accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Crew && !string.IsNullOrWhiteSpace(accountId) && chartHeaderDetail != null)
            {
                if (accountId == chartHeaderDetail.ChhAcccrwtaccrual || accountId == chartHeaderDetail.ChhAcccrwwaccrual || accountId == chartHeaderDetail.ChhAccOrdAccr || accountId == chartHeaderDetail.ChhAccInvAccr || accountId == chartHeaderDetail.ChhAccdisbaccrual || accountId == chartHeaderDetail.ChhAccsdryaccrual || accountId == chartHeaderDetail.ChhAcccashaccrual)
                {
                    if (isAlertRequired)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Accrual account has been selected for the transaction!");
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the flag in the backing field and raises Enable so that bound controls re-read
        /// it.
        /// </summary>
        public void CheckSplitChild(bool flag)
        {
            this._enable = flag;
            this.RaisePropertyChanged(() => this.Enable);
        }

        #endregion Methods

        #region OverRides

        /// <summary>
        /// A nonzero amount is stored as its absolute value rounded to two places, using the
        /// default to-even rounding: -12.345 becomes 12.34, which is also saved in _amountCopy.
        /// Zero survives only for a Normal company that allows manual functional-currency entry,
        /// and becomes null otherwise. A null value passes through unchanged.
        /// </summary>
        protected override void OnAmountChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                if (value != 0)
                {
                    value = Math.Round(Math.Abs(value.Value), 2);
                    this._amountCopy = value.Value;
                }
                else
                {
                    if (this._accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Normal)
                    {
                        if (!AllowFunctionalCurrencyToBeManuallyEntered)
                        {
                            value = null;
                        }
                    }
                    else
                    {
                        value = null;
                    }
                }
            }
        }

        /// <summary>
        /// Hands the work to AmountChangedAsync so that the rate lookup can be awaited.
        /// </summary>
        protected override async void OnAmountChanged()
        {
            await this.AmountChangedAsync();
        }

        /// <summary>
        /// Recomputes the functional amounts from the stored amount. Without an amount, date and
        /// currency, the USD and Euro amounts are zeroed and the base and local amounts nulled.
        /// Rates are fetched only when the cached list is empty. Afterwards it runs any pending
        /// Cleandirty callback and re-raises AllowFunctionalCurrencyToBeManuallyEntered.
        /// </summary>
        private async Task AmountChangedAsync()
        {
            if (!Amount.HasValue)
            {
                this.AmountUSD = decimal.Zero;
                this.AmountEuro = decimal.Zero;
                this.AmountBase = null;
                this.AmountLocal = null;
            }

            // The flag set when an alternate rate is cleared is consumed here and reset on every
            // amount change.
            if (this._isRateReverted)
            {
                this._isRateReverted = false;
            }

            if (Amount.HasValue && this.TransactionDate.HasValue && !string.IsNullOrEmpty(this.CurrencyId))
            {
                if (this._currencyRates == null || !this._currencyRates.Any())
                {
                    await this.GetCurrencyList();
                }

                this.UpdateFunctionalAmount();
            }
            else
            {
                this.AmountUSD = decimal.Zero;
                this.AmountEuro = decimal.Zero;
                this.AmountBase = null;
                this.AmountLocal = null;
            }

            // The callback is cleared right after it runs, so each assignment of Cleandirty runs
            // once, on the next amount change.
            if (this.Cleandirty != null)
            {
                this.Cleandirty();
                this.Cleandirty = null;
            }

            this.RaisePropertyChanged(() => this.AllowFunctionalCurrencyToBeManuallyEntered);
        }

        /// <summary>
        /// A date passes through unchanged. Clearing it zeroes the USD and Euro amounts and nulls
        /// the base and local amounts before the null date is stored.
        /// </summary>
        protected override void OnTransactionDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = value.Value;
            }
            else
            {
                this.AmountUSD = decimal.Zero;
                this.AmountEuro = decimal.Zero;
                this.AmountBase = null;
                this.AmountLocal = null;
            }
        }

        /// <summary>
        /// Bulk updates skip the rate refresh and the recomputation. IsBeforeCutOff and the
        /// manual-entry flag are re-raised in every case because both follow the date.
        /// </summary>
        protected override async void OnTransactionDateChanged()
        {
            if (!IsForBulkUpdate)
            {
                await this.GetCurrencyList();
                this.UpdateFunctionalAmount();
            }

            this.RaisePropertyChanged(() => this.IsBeforeCutOff);
            this.RaisePropertyChanged(() => this.AllowFunctionalCurrencyToBeManuallyEntered);
        }

        /// <summary>
        /// With a rate, the base amount becomes the amount times the rate's reciprocal: an amount
        /// of 100 with rate 4 gives 100 × 0.25 = 25. Without an amount the base is nulled. Clearing
        /// the rate does not touch the base amount; it only sets _isRateReverted, which the next
        /// amount change resets.
        /// </summary>
        protected override void OnAlternateRateChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                if (this.Amount.HasValue)
                {
                    this.AmountBase = this.Amount.Value * (Decimal.One / value.Value);
                }
                else
                {
                    this.AmountBase = null;
                }
            }
            else
            {
                this._isRateReverted = true;
            }
        }

        /// <summary>
        /// Runs after the new rate is stored. It reloads the rates and recomputes the functional
        /// amounts before the base class handles the change.
        /// </summary>
        protected override async void OnAlternateRateChanged()
        {
            await this.GetCurrencyList();
            this.UpdateFunctionalAmount();

            base.OnAlternateRateChanged();
        }

        /// <summary>
        /// The base amount is rounded to two places before it is stored. When manual entry is
        /// allowed and the company currency equals its local currency, the local amount mirrors the
        /// base amount. The new rounded base value is what gets copied.
        /// </summary>
        protected override void OnAmountBaseChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = Math.Round(value.Value, 2);
            }

            if (this._accountingCompanyDetails != null && this.AllowFunctionalCurrencyToBeManuallyEntered && (this._accountingCompanyDetails.CoyCurr == this._accountingCompanyDetails.CoyLocalCurr))
            {
                this.AmountLocal = value;
            }
            // For a Normal company with manual entry, entering a base amount on a line with no
            // amount sets Amount to 0. OnAmountChanging keeps that zero because the same company
            // type and manual-entry conditions hold there.
            if (this._accountingCompanyDetails != null && this._accountingCompanyDetails.CoyCoyType == AccountingCompanyType.Normal && this.AllowFunctionalCurrencyToBeManuallyEntered && !Amount.HasValue)
            {
                this.Amount = 0;
            }
        }

        /// <summary>
        /// On a currency change, any alternate rate is cleared. The functional amounts are
        /// recomputed when a date is set, and zeroed or nulled when the currency is blank. The
        /// recovery lines are then checked against the new currency, and their total and
        /// NotValidForRR are refreshed.
        /// </summary>
        protected override async void OnCurrencyIdChanged()
        {
            if (AlternateRate.HasValue)
            {
                AlternateRate = null;
            }

            if (TransactionDate.HasValue)
            {
                await GetCurrencyList();
                UpdateFunctionalAmount();
            }

            if (string.IsNullOrWhiteSpace(CurrencyId))
            {
                AmountUSD = decimal.Zero;
                AmountEuro = decimal.Zero;
                AmountBase = null;
                AmountLocal = null;
            }

            RaisePropertyChanged(() => AllowFunctionalCurrencyToBeManuallyEntered);

            // Takes the credit account's GLT id first, falls back to the debit account's, and
            // otherwise uses an empty string, which blocks loading recovery lines.
            var gltId = this.CreditAccount != null && !string.IsNullOrWhiteSpace(this.CreditAccount.GLTId) ? this.CreditAccount.GLTId : this.DebitAccount != null && !string.IsNullOrWhiteSpace(this.DebitAccount.GLTId) ? this.DebitAccount.GLTId : string.Empty;
            // Starts as valid on each currency change; the loop below can only turn it false.
            this._validRecoveryDetails = true;
            if (this.HasRecoveryLines)
            {
                // Recovery lines are fetched only once per line: when none are loaded yet and a
                // GLT id is known.
                if (this.RecoveryDetails == null && !string.IsNullOrWhiteSpace(gltId))
                {
                    await this.GetRecoveryLines(gltId);
                }
                if (this.RecoveryDetails != null && this.RecoveryDetails.Any())
                {
                    foreach (var item in RecoveryDetails)
                    {
                        // A line fails when its chart currency type is NotSpecified, a chart
                        // currency is set, and either that currency or the line's own currency
                        // differs from the new currency. For example, ChartCurrId "A" with
                        // CurrencyId "B" fails. It also fails when the type is
                        // TheChartCurrencyCode and the company currency differs from the new
                        // currency or from the line's currency. The loop stops at the first
                        // failure.
                        if ((item.ChartCurrType == ChartDetailCurrencyType.NotSpecified.GetKeyValue() && !string.IsNullOrEmpty(item.ChartCurrId) && !string.IsNullOrEmpty(CurrencyId) && (item.ChartCurrId != CurrencyId || CurrencyId != item.CurrencyId))
                           || (item.ChartCurrType == ChartDetailCurrencyType.TheChartCurrencyCode.GetKeyValue() && !string.IsNullOrEmpty(this._accountingCompanyDetails.CoyCurr) && !string.IsNullOrEmpty(CurrencyId) && (this._accountingCompanyDetails.CoyCurr != CurrencyId || item.CurrencyId != this._accountingCompanyDetails.CoyCurr)))
                        {
                            this._validRecoveryDetails = false;
                            break;
                        }
                    }

                    // Lines take on the new currency only when every line passed. Otherwise their
                    // currencies are left as they were.
                    if (this._validRecoveryDetails.HasValue && this._validRecoveryDetails.Value)
                    {
                        foreach (var item in RecoveryDetails)
                        {
                            item.CurrencyId = this.CurrencyId;
                        }
                    }

                    // The total is rebuilt from the sum of AmountCurrency over all lines whether
                    // or not they passed, and goes through UpdateRecoveryAmount before it is
                    // stored.
                    this.Entity.RecoveryTotal = this.UpdateRecoveryAmount(this.RecoveryDetails.Sum(x => x.AmountCurrency));
                }
            }

            // Unlike Cleandirty, this callback is kept after it runs and fires again on every
            // currency change.
            if (this._setRecoveryTotalAmount != null)
            {
                this._setRecoveryTotalAmount();
            }
            this.RaiseNotvalidForRR();
        }

        /// <summary>
        /// Public so that other code changing recovery state can make bindings re-evaluate
        /// NotValidForRR.
        /// </summary>
        public void RaiseNotvalidForRR()
        {
            this.RaisePropertyChanged(() => NotValidForRR);
        }
        #endregion OverRides
    }
}
