/*
 * Holds the part of a general ledger line's view model that sets up its validation rules, loads
 * company settings and the back-dating limit, counts account auxiliaries, checks a link voucher
 * against the accounts service, copies another line and loads exchange rates. Init stores the
 * callbacks and company details, then works out the management start date before SetLedgerCutOff
 * turns these into _ledgerCutOffDate and _allowedDate. ValidateLinkVoucher relies on CheckVoucher,
 * which sets JrnCategory and JrnType on success and shows an alert on failure. CopyTransaction
 * copies the entity, lookups and auxiliaries from another line, clears the fields tied to that
 * line, and ends by starting GetCurrencyList without awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{

    /// <summary>
    /// General ledger View model    
    /// </summary>    
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {
        #region Methods

        /// <summary>
        /// Validation rules
        /// </summary>
        private void AddValidationRule()
        {
            // The date rule is registered for every company type; the amount rules below depend on
            // whether the company type is Company.
            this.AddPropertyValidation(() => TransactionDate, () => ValidateDate());

            if (_currentAccountingCompanyType == AccountingCompanyType.Company)
            {
                // When the functional amount can't be entered by hand, both Amount and AmountBase
                // must be present and above zero. For example, Amount 100 with AmountBase 0 still
                // fails. When manual entry is allowed, this rule returns null and the AmountBase
                // rule on the next line applies instead.
                this.AddPropertyValidation(() => Amount, () => { if (!AllowFunctionalCurrencyToBeManuallyEntered) if (Amount is null || Amount <= 0 || AmountBase is null || AmountBase <= 0) { return Messages.AmountGreaterThanZeroMessage; } return null; });
                this.AddPropertyValidation(() => AmountBase, () => { if (AllowFunctionalCurrencyToBeManuallyEntered) if (AmountBase is null || AmountBase <= 0) { return Messages.FucntionalAmountGreaterThanZeroMessage; } return null; });
                // The message appears only while NotValidForRR is true; otherwise an empty string
                // is returned.
                this.AddPropertyValidation(() => NotValidForRR, () => { if (NotValidForRR) { return "Transaction line currency should match the recovery account currency if it's a single currency account or base currency account."; } return string.Empty; });
            }
            else
            {
                // For types other than Company, the manual-entry setting is ignored and both
                // amounts must always be present and positive.
                this.AddPropertyValidation(() => Amount, () => { if (Amount is null || Amount <= 0 || AmountBase is null || AmountBase <= 0) { return Messages.AmountGreaterThanZeroMessage; } else return null; });
            }            
            this.AddPropertyValidation(() => CurrencyId, () => { if (string.IsNullOrWhiteSpace(CurrencyId)) { return Messages.CurrencyIsMandatoryMessage; } else return null; });
            this.AddPropertyValidation(() => Remarks, () => { if (string.IsNullOrWhiteSpace(Remarks)) { return Messages.TextIsMandatoryMessage; } else return null; });
            // CheckCrAccount runs only when the credit account has auxiliaries; a count of zero
            // always passes.
            this.AddPropertyValidation(() => CreditAuxiliaryCount, () =>
            {
                if (CreditAuxiliaryCount > 0)
                {                
                    if (!(CheckCrAccount()))
                    { return Messages.ImproperAuxiliaryDetails; }                   
                }
                return null;
            });
            this.AddPropertyValidation(() => DebitAuxiliaryCount, () =>
            {
               if (DebitAuxiliaryCount > 0)
                {
                    if (!(CheckDrAccount()))
                    { return Messages.ImproperAuxiliaryDetails ; }
                }
                return null;
            });
            // Both account properties share ValidateAccount, so one rule covers the debit and
            // credit sides.
            this.AddPropertyValidation(() => DebitAccountId, () => ValidateAccount());
            this.AddPropertyValidation(() => CreditAccountId, () => ValidateAccount());
            // Voyage checks apply only when the company's CoyPostFixtureDataLoy is true;
            // otherwise, or when company details are null, the rule returns null. IsVoyageEnabled
            // then picks ValidateVoyage or VoyageLineValidation.
            this.AddPropertyValidation(() => VoyaegId, () => _accountingCompanyDetails?.CoyPostFixtureDataLoy == true ? IsVoyageEnabled ? ValidateVoyage() : VoyageLineValidation() : null);                
        }

        

        /// <summary>
        /// Validate Link Voucher
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private async Task ValidateLinkVoucher(string value)
        {
            // CheckVoucher also returns false when the lookup is cancelled, so a cancelled check
            // clears LinkVoucher just like a voucher that wasn't found.
            bool result = await CheckVoucher(value, _accountingCompanyDetails.CoyId);
            if (!result)
            {
                // Entity.LinkVoucher is written only on success, so a failed check leaves the
                // entity's earlier value in place.
                LinkVoucher = null;
            }
            else
            {
                LinkVoucher = value;
                Entity.LinkVoucher = value;
            }

            // The callback runs whether or not the voucher was found.
            if (_onLinkVoucher is not null)
            {
                _onLinkVoucher();
            }

        }

        /// <summary>
        /// Set Debit account type
        /// </summary>
        public void SetDebitAccountAuxiliaryCount()
        {
            // With no debit account, the count, flag and visibility keep their earlier values.
            if (DebitAccount != null)
            {
                AuxiliaryDetailViewModel drAuxDetails = DebitAccount.Auxiliary;
                // The count is reset first. If the account has no auxiliary detail, it stays 0,
                // but IsDebitAuxiliaryVisible isn't changed here.
                _debitAuxiliaryCount = 0;

                if (drAuxDetails != null)
                {
                    // _debitAccountFlag is kept because CopyTransaction passes it to the debit
                    // AuxiliaryLookupsViewModel.
                    _debitAccountFlag = new ApplicableAccountAuxiliariesViewModel(drAuxDetails, NavigationContext, _currentAccountingCompanyType);
                    _debitAuxiliaryCount = _debitAccountFlag.GetAuxCount();                    
                    IsDebitAuxiliaryVisible = _debitAuxiliaryCount > 0;
                }
            }
        }

        /// <summary>
        ///  Set Credit account type
        /// </summary>
        public void SetCreditAccountAuxiliaryCount()
        {
            // Mirrors SetDebitAccountAuxiliaryCount for the credit side; with no credit account,
            // the earlier values stay.
            if (CreditAccount != null)
            {
                AuxiliaryDetailViewModel crAuxDetails = CreditAccount.Auxiliary;
                _creditAuxiliaryCount = 0;

                if (crAuxDetails != null)
                {
                    // _creditAccountFlag is kept because CopyTransaction passes it to the credit
                    // AuxiliaryLookupsViewModel.
                    _creditAccountFlag = new ApplicableAccountAuxiliariesViewModel(crAuxDetails, NavigationContext, _currentAccountingCompanyType);
                    _creditAuxiliaryCount = _creditAccountFlag.GetAuxCount();                    
                    IsCreditAuxiliaryVisible = _creditAuxiliaryCount > 0;                    
                }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="accountingCompany"></param>
        /// <param name="onChecked"></param>
        /// <param name="onAmountChangedAction"></param>
        private void Init(AccCompanyDetail accountingCompany, Action<GeneralLedgerAddEditViewModel> onChecked, Action onAmountChangedAction)
        {
            onAmountChanged = onAmountChangedAction;
            _onChecked = onChecked;
            _accountingCompanyDetails = accountingCompany;
            // With null company details, only the callbacks are stored; the company type, dates
            // and cutoff keep their defaults.
            if (_accountingCompanyDetails is not null)
            {
                _currentAccountingCompanyType = _accountingCompanyDetails.CoyCoyType;
                // BindLookControls runs after _currentAccountingCompanyType is set, so it sees the
                // type of this company.
                BindLookControls();
                _coyFinYearStartDate = _accountingCompanyDetails.CoyFinYearStart;
                if (_accountingCompanyDetails.CoyCoyType != AccountingCompanyType.Company && _accountingCompanyDetails.VesselManagementDetail != null)
                {
                    // For types other than Company, the earliest management start is used if it is
                    // on or before today. Otherwise the earliest purchase start is used if it is
                    // on or before today, and otherwise null. For example, a management start next
                    // month with a purchase start last month gives the purchase start.
                    _managementStartDate = (_accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) <= DateTime.Today) ? _accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenManageStart) : _accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart) <= DateTime.Today ? _accountingCompanyDetails.VesselManagementDetail.Min(x => x.WelnerenPurchStart) : null;
                }
                // Must follow the step above, because SetLedgerCutOff reads _managementStartDate.
                SetLedgerCutOff();
            }
        }

        /// <summary>
        /// Allow back dating based on globalsettings - AccEntityTransactionThresholdDays/AccVesselTransactionThresholdDays
        /// Ledger cutoff date for for Entity - Company cutoff date
        /// Ledger cutoff date for for Vessel - Purchase start/management start date
        /// </summary>
        public void SetLedgerCutOff()
        {
            // The cutoff is chosen in order: the company's own ledger cutoff date (date part
            // only). Failing that, for types other than Company, the day before
            // _managementStartDate, or null if there is none. For Company, the day before
            // CoyMgmtStart, or null if it's null.
            _ledgerCutOffDate = _accountingCompanyDetails.CoyGeneralLedgerCutoffDate is not null ? _accountingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.Date :
                                _accountingCompanyDetails.CoyCoyType is not AccountingCompanyType.Company ? _managementStartDate is null ? null : _managementStartDate.Value.AddDays(-1) :
                                _accountingCompanyDetails.CoyMgmtStart is null ? _accountingCompanyDetails.CoyMgmtStart : _accountingCompanyDetails.CoyMgmtStart.Value.AddDays(-1);

            // Adds the threshold days from global settings to the cutoff: the vessel setting for
            // types other than Company, the entity setting for Company. For example, a threshold
            // of 30 gives the cutoff plus 30 days.
            DateTime? coyLedgerCut = _ledgerCutOffDate is null ? _ledgerCutOffDate : _ledgerCutOffDate.Value.AddDays(_accountingCompanyDetails.CoyCoyType is not AccountingCompanyType.Company ? VMService.ModuleService.GlobalSettings.AccVesselTransactionThresholdDays : VMService.ModuleService.GlobalSettings.AccEntityTransactionThresholdDays);

            // With no cutoff, _allowedDate keeps whatever value it already had.
            if (_ledgerCutOffDate is not null && coyLedgerCut is not null)
            {
                // _allowedDate becomes the earlier of today plus 18 months and the shifted cutoff.
                // A shifted cutoff two years ahead is therefore capped at 18 months from today.
                var maxPrevMonth = DateTime.Now.Date.AddMonths(18);
                _allowedDate = (maxPrevMonth < coyLedgerCut) ? maxPrevMonth : coyLedgerCut;
            }
        }

        /// <summary>
        /// Shallow copy transaction properties
        /// </summary>
        /// <param name="transactionToCopy"></param>
        public void CopyTransaction(GeneralLedgerAddEditViewModel transactionToCopy)
        {
            // A null source does nothing; the callback and the currency reload below run only for
            // a non-null source.
            if (transactionToCopy != null)
            {
                // The fields are copied only when the source has a transaction date and non-null
                // remarks. Otherwise, only the callback is taken over and the currency list is
                // reloaded.
                if (transactionToCopy != null && transactionToCopy.TransactionDate.HasValue && transactionToCopy.Remarks != null)
                {
                    // _iscopy is true only for the duration of the copy and is set back to false
                    // further down.
                    _iscopy = true;
                    // The entity is replaced first, because the later steps edit
                    // Entity.DebitAccount and Entity.CreditAccount on this new copy.
                    Entity = transactionToCopy.Entity.ShallowCopy();
                    if (transactionToCopy.CreditAccountLookup != null && transactionToCopy.CreditAccountLookup.SelectedItem != null && transactionToCopy.CreditAccountLookup.SelectedItem.AccountId != null)
                    {
                        // A new ChartAccountDetailResponseViewModel wraps the source's selected
                        // entity, so the two lines don't share the same lookup item object.
                        this.CreditAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(transactionToCopy.CreditAccountLookup.SelectedItem.Entity, NavigationContext);
                        CreditAccountFlag = transactionToCopy.CreditAccountFlag;                        

                        // The cloned detail, with its attachment flag cleared, seeds the credit
                        // auxiliary lookups. The lookups are rebuilt only if the source showed
                        // credit auxiliaries.
                        var creditAuxiliaryDetail = (transactionToCopy.CreditAccount).Entity.Clone();
                        creditAuxiliaryDetail.IsDocumentAttached = false;
                        if (transactionToCopy.IsCreditAuxiliaryVisible)
                        {
                            CreditAuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, creditAuxiliaryDetail, _creditAccountFlag, NavigationContext, OnChangeOfCreditAuxiliarySelectedItem, "Aux Codes");
                            IsCreditAuxiliaryVisible = true;
                            // The rebuilt lookups exclude deleted company services from the vessel
                            // lookup.
                            CreditAuxiliaryLookups.SetExcludeDeletedCompanyServicesForVesselLookup(true);
                        }
                    }

                    if (transactionToCopy.DebitAccountLookup != null && transactionToCopy.DebitAccountLookup.SelectedItem != null && transactionToCopy.DebitAccountLookup.SelectedItem.AccountId != null)
                    {
                        // Same steps as the credit side, for the debit account and its auxiliary
                        // lookups.
                        this.DebitAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(transactionToCopy.DebitAccountLookup.SelectedItem.Entity, NavigationContext);
                        DebitAccountFlag = transactionToCopy.DebitAccountFlag;
                        var debitAuxiliaryDetail = (transactionToCopy.DebitAccount).Entity.Clone();
                        debitAuxiliaryDetail.IsDocumentAttached = false;
                        if (transactionToCopy.IsDebitAuxiliaryVisible)
                        {
                            DebitAuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompanyDetails.CoyId, debitAuxiliaryDetail, _debitAccountFlag, NavigationContext, OnChangeOfDebitAuxiliarySelectedItem, "Aux Codes");
                            IsDebitAuxiliaryVisible = true;
                            DebitAuxiliaryLookups.SetExcludeDeletedCompanyServicesForVesselLookup(true);
                        }
                    }                    

                    // The voyage is copied only when the source has a voyage code and a selected
                    // voyage with a ship voyage number. The new selection is built from the code
                    // alone.
                    if (transactionToCopy.VoyageCode != null && transactionToCopy.VoyageLookUp != null && transactionToCopy.VoyageLookUp.SelectedItem != null && transactionToCopy.VoyageLookUp.SelectedItem.ShipVoyageNumber != null)
                    {
                        VoyaegId = transactionToCopy.VoyageCode;
                        if (VoyageLookUp != null)
                            VoyageLookUp.SelectedItem = new VoyageSearchResponseViewModel(new VoyageSearchResponse() { ShipVoyageNumber = transactionToCopy.VoyageCode }, NavigationContext);
                    }

                    if (DebitAccount != null)
                    {
                        if (transactionToCopy.DebitAccount != null && transactionToCopy.Entity.DebitAccount?.Auxiliary != null)
                        {
                            // Gives this line its own AuxiliaryDetailViewModel over a clone of the
                            // source auxiliary, then points the entity at that same object so the
                            // view model and entity stay in step.
                            DebitAccount.Auxiliary = new AuxiliaryDetailViewModel(transactionToCopy.Entity.DebitAccount.Auxiliary.Clone(), NavigationContext);
                            Entity.DebitAccount.Auxiliary = DebitAccount.Auxiliary.Entity;
                        }
                        // GLTId and the attachment flag are cleared on both the view model and the
                        // entity copy.
                        DebitAccount.GLTId = null;
                        DebitAccount.IsDocumentAttached = false;

                        Entity.DebitAccount.GLTId = null;
                        Entity.DebitAccount.IsDocumentAttached = false;
                    }

                    if (CreditAccount != null)
                    {
                        if (transactionToCopy.CreditAccount != null && transactionToCopy.Entity.CreditAccount?.Auxiliary != null)
                        {
                            CreditAccount.Auxiliary = new AuxiliaryDetailViewModel(transactionToCopy.Entity.CreditAccount.Auxiliary.Clone(), NavigationContext);
                            Entity.CreditAccount.Auxiliary = CreditAccount.Auxiliary.Entity;
                        }
                        CreditAccount.GLTId = null;
                        CreditAccount.IsDocumentAttached = false;

                        Entity.CreditAccount.GLTId = null;
                        Entity.CreditAccount.IsDocumentAttached = false;
                    }                    
                    // Recharge and recovery data are never carried over; the copy starts with no
                    // recovery lines and a zero recovery total.
                    Entity.RechargeCode = null;
                    Entity.RechargeType = null;
                    Entity.RecoveryTotal = 0M;
                    HasRecoveryLines = false;
                    RecoveryDetails = null;
                    // Raised because these values came in through the replaced Entity rather than
                    // their own setters, so bindings have to read them again.
                    this.RaisePropertyChanged(() => CurrencyId);
                    this.RaisePropertyChanged(() => Amount);
                    this.RaisePropertyChanged(() => AmountBase);
                    this.RaisePropertyChanged(() => TransactionDate);
                    this.RaisePropertyChanged(() => AlternateRate);
                    this.RaisePropertyChanged(() => Reference);
                    this.RaisePropertyChanged(() => Remarks);                                                            
                    this.RaisePropertyChanged(() => VoyaegId);
                    
                }

                // The source's callback is taken over even when the field copy above was skipped.
                _onChecked = transactionToCopy._onChecked;
                _iscopy = false;

                // The returned task isn't awaited; GetCurrencyList fills _currencyRates on its own
                // once the service call completes.
                var rslt = GetCurrencyList();
            }
        }

        /// <summary>
        /// Check for the Valid Gl transaction for Journal type 
        /// </summary>
        /// <param name="gltLinkVoucher"></param>
        /// <param name="accountingCompanyId"></param>
        /// <returns></returns>
        private async Task<bool> CheckVoucher(string gltLinkVoucher, string accountingCompanyId)
        {
            // Replaces the current cancellation token before starting a new lookup.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AssociateVoucherDetail associateVoucherDetail = null;
            // The search always includes the line's own voucher type; the branches below add
            // related types.
            List<JournalType> journalTypes = [_voucherType];
            // for consolidated voucher like CEL and CR
            if (IsConsolidated)
            {
                // For consolidated lines, only these two voucher types widen the search. The added
                // set includes CashDistribution and CashDistributionReversal, and it may repeat a
                // type already in the list.
                if (_voucherType.Equals(JournalType.VesselRelatedCommercialCoreInvoice) || _voucherType.Equals(JournalType.MobileVesselReceipt))
                {
                    journalTypes.AddRange(new List<JournalType>() { JournalType.VesselRelatedCommercialCoreInvoiceReversal, JournalType.VesselRelatedPurchaseManageInvoiceReversal, JournalType.GuaranteedHoldingsSPA, JournalType.SPRReceipt, JournalType.SPRReceiptReversal, JournalType.VRBReceiptReversal, JournalType.MobileVesselReceiptReversal, JournalType.VesselRelatedCommercialCoreInvoice, JournalType.Payroll, JournalType.MobileAdvanceClaimReversal, JournalType.VesselFundAppAppConfBudgetRevisionReversal, JournalType.CashDistribution, JournalType.VesselFundApplicationAppropiationConfReversal, JournalType.CashDistributionReversal});
                }
            }
            else
            {
                // For lines that aren't consolidated, these four voucher types add a shorter set
                // of related types. That set has no CashDistributionReversal and no
                // VesselFundApplicationAppropiationConfReversal.
                if (_voucherType.Equals(JournalType.VesselRelatedCommercialCoreInvoice) || _voucherType.Equals(JournalType.VesselFundApplication) || _voucherType.Equals(JournalType.MobileVesselReceipt) || _voucherType.Equals(JournalType.MobileVesselReceiptReversal))
                {
                    journalTypes.AddRange(new List<JournalType>() { JournalType.VesselRelatedCommercialCoreInvoiceReversal, JournalType.VesselRelatedPurchaseManageInvoiceReversal, JournalType.GuaranteedHoldingsSPA, JournalType.SPRReceipt, JournalType.SPRReceiptReversal, JournalType.VRBReceiptReversal, JournalType.MobileVesselReceiptReversal, JournalType.VesselRelatedCommercialCoreInvoice, JournalType.Payroll, JournalType.MobileAdvanceClaimReversal, JournalType.VesselFundAppAppConfBudgetRevisionReversal});
                }

                // Only these two types also search CashDistribution when the line isn't
                // consolidated.
                if (_voucherType.Equals(JournalType.VesselRelatedCommercialCoreInvoice) || _voucherType.Equals(JournalType.MobileVesselReceipt))
                {
                    journalTypes.Add(JournalType.CashDistribution);
                }
            }
            try
            {
                // A cancelled call leaves associateVoucherDetail null, so it falls through to the
                // alert and returns false.
                associateVoucherDetail = await VMService.DataService.AccountsServiceCoreAPI.CheckVoucherExist(accountingCompanyId, gltLinkVoucher, journalTypes, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            
            // A match counts only if it carries a journal type; its category and type are then
            // copied onto this line.
            if (associateVoucherDetail is not null && associateVoucherDetail.JrnType is not null)
            {
                JrnCategory = associateVoucherDetail.JrnCategory;
                JrnType = associateVoucherDetail.JrnType;
                return true;
            }

            // Shown for both a missing voucher and a cancelled lookup.
            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, Messages.VoucherNotPresentMessage);
            return false;
        }

        /// <summary>
        /// Get currency history detail for copy transaction and Company in Manual rate reposting scenario
        /// </summary>
        /// <returns></returns>
        private async Task<List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail>> GetCurrencyList()
        {
            // The field is reset each call, so a skipped or cancelled fetch returns an empty list.
            _currencyRates = [];

            // _amountCopy is updated only for a non-null, non-zero Amount; otherwise it keeps its
            // last value, which still controls whether the fetch runs.
            if (Amount != null && Amount != 0)
                _amountCopy = Amount.Value;

            // Rates are fetched only with a positive remembered amount, company details with a
            // currency, a transaction date and a currency id.
            if (_amountCopy > 0 && _accountingCompanyDetails is not null && !String.IsNullOrEmpty(_accountingCompanyDetails.CoyCurr) && TransactionDate.HasValue && !string.IsNullOrEmpty(CurrencyId))
            {
                try
                {
                    var cancelToken = CreateCurrentCancelationToken();
                    // The finally block always pairs this with RemoveIsBusy, including when the
                    // call is cancelled.
                    AddIsBusy();

                    // Asks for the rates effective on the transaction date for the line currency,
                    // the default euro and USD currencies, and the company and local currencies.
                    _currencyRates = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate([CurrencyId, EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CurrencyConstants.CompanyDefaultEuroValue), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CurrencyConstants.CompanyDefaultUsdValue), _accountingCompanyDetails.CoyCurr, _accountingCompanyDetails.CoyLocalCurr], TransactionDate.Value, cancelToken);


                }
                catch (System.OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return _currencyRates;
        }
        #endregion
    }
}
