/*
 * Backs the header of an entity invoice edit form: it holds the header totals, dates, credit days
 * and currency, owns a child view model for the invoice lines, and keeps Balance equal to the
 * header total minus the sum of line amounts. Construction starts an asynchronous load of table
 * attributes and invoice lines, and once both finish the balance, recharge and recovery totals are
 * computed; later line refreshes and line amount changes recompute them. Choosing an accounting
 * company or currency loads exchange rates quoted against USD into a shared dictionary, which the
 * header and line conversions read to derive USD, euro, local and base amounts. Date hooks keep
 * invoice date, due date and credit days consistent, and validation rules registered after
 * initialisation check completeness, date order, sign and balance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class AddEditEntityInvoiceHeaderViewModel : InvoiceHeaderEditEntityResponseViewModel
    {
        /// <summary>
        /// Table name passed to the attribute lookup in GetAttributes.
        /// </summary>
        private const string _invoiceHeader = "InvoiceHdr";
        /// <summary>
        /// Value of the CreatedInInvoiceApproval table attribute; stays 0 until GetAttributes loads
        /// it, and also stays 0 if that load is cancelled.
        /// </summary>
        private long _createdInInvoiceApproval;
        /// <summary>
        /// Sum of the line amounts in invoice currency. Balance is derived as header total minus
        /// this value, so it must follow every line amount change.
        /// </summary>
        private decimal? _newTotalDetailAfterChanges;
        /// <summary>
        /// Header total minus the line total, in invoice currency; zero means header and lines
        /// agree.
        /// </summary>
        private decimal? _balance;
        private decimal? _recharge;
        private EntityInvoiceDetailsControlViewModel _entityInvoiceDetailsControlViewModel;
        private int? _creditDays;
        private int _maxPaymentTerms;
        /// <summary>
        /// Rates keyed by currency id, each quoted as units of that currency per one USD (USD
        /// itself is stored as 1). Null until GetCurrencyRates succeeds, and reset to null when a
        /// load fails or returns too few rates.
        /// </summary>
        private Dictionary<string, float?> _currencyRates;
        /// <summary>
        /// When set, the supplier reference validation shows this text in place of its own
        /// missing-value message.
        /// </summary>
        private string _duplicateInvoiceMessage;
        private bool _isSaveAsDraft;
        private bool _isNewInvoice;
        /// <summary>
        /// Source type passed in by either constructor; the code shown here only stores it.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum _invoiceSourceType;
        private Action _onCurrencyChange;
        private string _customerCmpId;
        private bool _isShowAdditionalDocumentButton;

        /// <summary>
        /// A change to the balance also raises a change notification for InhTotalCurr, so bindings
        /// and validation on the header total are re-evaluated; the InhTotalCurr rule reads
        /// Balance.
        /// </summary>
        public decimal? Balance
        {
            get { return _balance; }
            set 
            {
                if (Set(() => Balance, ref _balance, value))
                {
                    RaisePropertyChanged(() => InhTotalCurr);
                }
            }
        }

        /// <summary>
        /// Bad for any value other than exactly zero, including null, because null == 0m is false.
        /// A balance of 0.01 or of null shows Bad; 0 shows no indicator.
        /// </summary>
        public KPI BalanceColor
        {
            get
            {
                decimal? thisValue = Balance;
                if (!(thisValue == 0m))
                {
                    return KPI.Bad;
                }

                return KPI.NONE;
            }
        }

        /// <summary>
        /// Flags a negative base-currency total; null or non-negative gives no indicator.
        /// </summary>
        public KPI FunctionalAmountColor
        {
            get
            {
                if (this.InhTotalBase.HasValue && (this.InhTotalBase.Value < 0m)) return KPI.Bad;

                return KPI.NONE;
            }
        }

        public decimal? Recharge
        {
            get { return _recharge; }
            set { Set(() => Recharge, ref _recharge, value); }
        }

        public EntityInvoiceDetailsControlViewModel EntityInvoiceDetailsControlViewModel
        {
            get { return _entityInvoiceDetailsControlViewModel; }
            private set { Set(() => EntityInvoiceDetailsControlViewModel, ref _entityInvoiceDetailsControlViewModel, value); }
        }

        /// <summary>
        /// A non-negative value moves the due date to invoice date plus that many days, a negative
        /// value clears both credit days and the due date, and null is only accepted on a new or
        /// dirty invoice.
        /// </summary>
        public int? CreditDays
        {
            get
            {
                return _creditDays;
            }
            set
            {
                if (value.HasValue)
                {
                    // Side effects run only when the stored value actually changes and an invoice
                    // date exists; with no invoice date the number is kept and the due date is
                    // left as it is.
                    if (Set(ref _creditDays, value, "CreditDays"))
                    {
                        if (value.HasValue && InhDateSupInv.HasValue)
                        {
                            // A negative day count is rejected by clearing both fields; the field
                            // is written directly so the setter logic does not run again.
                            if (value.Value < 0)
                            {
                                _creditDays = null;
                                RaisePropertyChanged(() => CreditDays);
                                this.InhDateSupPay = null;
                            }
                            else
                            {
                                // Example: with 30 credit days the due date becomes the invoice
                                // date plus 30 days. If the due-date hook below runs, it derives
                                // the same 30 back, Set returns false, and the cycle stops.
                                this.InhDateSupPay = this.InhDateSupInv.Value.AddDays(value.Value);
                            }
                        }
                    }
                }
                else
                {
                    // Null is ignored on a saved invoice that has no pending changes, so loading
                    // an existing record does not wipe its due date.
                    if (string.IsNullOrEmpty(this.InhId) || NavigationContext.IsDirty)
                    {
                        _creditDays = null;
                        RaisePropertyChanged(() => CreditDays);

                        // Both branches of the conditional give InhDateSupInv, so the due date
                        // simply falls back to the invoice date, or to null when there is none.
                        this.InhDateSupPay = this.InhDateSupInv == null ? null : this.InhDateSupInv;
                    }
                }



            }
        }

        /// <summary>
        /// Changing the limit also refreshes SelectableEndDueDate, which is computed from it.
        /// </summary>
        public int MaxPaymentTerms
        {
            get
            {
                return _maxPaymentTerms;
            }
            set
            {
                if (Set(() => MaxPaymentTerms, ref _maxPaymentTerms, value))
                    RaisePropertyChanged(() => SelectableEndDueDate);
            }
        }

        /// <summary>
        /// Latest due date a picker may offer: invoice date plus MaxPaymentTerms days. For example,
        /// 60 terms gives 60 days after the invoice date; without an invoice date there is no
        /// limit.
        /// </summary>
        public DateTime? SelectableEndDueDate
        {
            get
            {
                if (this.InhDateSupInv != null)
                {
                    return this.InhDateSupInv.Value.AddDays(MaxPaymentTerms);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True when the header's Attribute differs from the loaded CreatedInInvoiceApproval value.
        /// Convert.ToInt32 throws an OverflowException if the loaded long value does not fit in an
        /// int.
        /// </summary>
        public bool IsInvoiceCreatedOutsideInvoiceApproval
        {
            get
            {
                return this.Attribute != Convert.ToInt32(_createdInInvoiceApproval);
            }
        }

        /// <summary>
        /// Currency can be chosen only for invoices created in invoice approval that have a CmpId
        /// and whose supplier is not an eGroup company; the CurId validation depends on this flag.
        /// </summary>
        public bool IsCurrencyAvailable
        {
            get
            {
                if (!IsInvoiceCreatedOutsideInvoiceApproval && !string.IsNullOrWhiteSpace(this.CmpId))
                {
                    if (this.IsSupplierEgroupCompany)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool CanEditMatchingInvoice
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Read-only view of the rates dictionary; it is null whenever rates are not loaded.
        /// </summary>
        public Dictionary<string, float?> CurrencyRates
        {
            get
            {
                return this._currencyRates;
            }
        }

        /// <summary>
        /// Plain auto-property set from outside. When true, AfterCoyIdChanged may force the
        /// currency to the eGroup restriction, and IsCurrencyAvailable turns false.
        /// </summary>
        public bool IsSupplierEgroupCompany
        {
            get;
            set;
        }

        /// <summary>
        /// Candidate currency ids searched by AfterCoyIdChanged for the eGroup currency
        /// restriction.
        /// </summary>
        public IEnumerable<string> AvailableCurrencies
        {
            get;
            set;
        }

        public string DuplicateInvoiceMessage
        {
            get
            {
                return _duplicateInvoiceMessage;
            }
            set
            {
                Set(() => DuplicateInvoiceMessage, ref _duplicateInvoiceMessage, value);
            }
        }

        public bool IsSaveAsDraft
        {
            get
            {
                return _isSaveAsDraft;
            }
            set
            {
                Set(() => IsSaveAsDraft, ref _isSaveAsDraft, value);
            }
        }

        public bool IsNewInvoice
        {
            get
            {
                return _isNewInvoice;
            }
            set
            {
                Set(() => IsNewInvoice, ref _isNewInvoice, value);
            }
        }

        /// <summary>
        /// Updated in BeforeCurIdChanging: it keeps the currency that was selected before the
        /// latest differing selection.
        /// </summary>
        public string PreviousCurrencySelection { get; set; }

        /// <summary>
        /// Simple notifying property; nothing in this class reads it.
        /// </summary>
        public string CustomerCmpId
        {
            get
            {
                return _customerCmpId;
            }
            set
            {
                Set(() => CustomerCmpId, ref _customerCmpId, value);
            }
        }

        /// <summary>
        /// Set once in the first constructor: true only for an existing invoice whose source type
        /// is attachments.
        /// </summary>
        public bool IsShowAdditionalDocumentButton
        {
            get
            {
                return _isShowAdditionalDocumentButton;
            }
            set
            {
                Set(() => IsShowAdditionalDocumentButton, ref _isShowAdditionalDocumentButton, value);
            }
        }

        /// <summary>
        /// Raised at the start of each currency change, before rates are fetched.
        /// </summary>
        public event EventHandler OnCurrencySelection;

        /// <summary>
        /// Raised on each accounting company change, before rates are fetched.
        /// </summary>
        public event EventHandler OnAccountingCompanySelection;

        public int DefaultCreditDays = 15;
        private readonly string _eGroupINVCurrRestriction = null;

        public AddEditEntityInvoiceHeaderViewModel(InvoiceHeaderEditEntityResponse entity, INavigationContext context,
            bool isQuickAccountAllocation, Action raiseDialogCommandChanges, bool isCopyCreditNote, string eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum invoiceSourceType, List<FNAttributeLookupCodeDetails> crewSpecificAccountType)
            : base(entity, context, false)
        {
            // Multiplier used to flip the sign of the copied totals when a credit note is built
            // from an existing invoice.
            int copyValue = -1;
            this.DefaultCreditDays = 15;
            this._eGroupINVCurrRestriction = null;

            // A header without an id is new. IsNewInvoice is set before the details view model is
            // created because that constructor receives it as an argument.
            if (string.IsNullOrWhiteSpace(entity.InhId))
            {
                IsNewInvoice = true;
            }
            // The details view model gets OnInvoiceDetailAmountChanged as its callback, so line
            // amount edits flow back into the header balance and totals.
            EntityInvoiceDetailsControlViewModel = new EntityInvoiceDetailsControlViewModel(NavigationContext, OnInvoiceDetailAmountChanged, isQuickAccountAllocation, true, false, this, raiseDialogCommandChanges, ChhId, isCopyCreditNote, crewSpecificAccountType, IsNewInvoice);
            _invoiceSourceType = invoiceSourceType;
            _eGroupINVCurrRestriction = eGroupINVCurrRestriction;

            // Guarantees a numeric balance before the details load finishes and InitDetails
            // recomputes it.
            if (!Balance.HasValue)
            {
                Balance = 0m;
            }

            if (isCopyCreditNote)
            {
                // Every header total is negated for a copied credit note. Example: an invoice of
                // 250.00 becomes a credit note of -250.00, which is what the credit note sign rule
                // in the InhTotalCurr validation expects.
                _newTotalDetailAfterChanges = _newTotalDetailAfterChanges * copyValue;
                InhTotalBase = InhTotalBase * copyValue;
                InhTotalCurr = InhTotalCurr * copyValue;
                InhTotalEuro = InhTotalEuro * copyValue;
                // The local total is negated only when present.
                if (InhTotalLocal.HasValue)
                {
                    InhTotalLocal = InhTotalLocal * copyValue;
                }
                InhTotalUsd = InhTotalUsd * copyValue;
            }

            // Starts the attribute and line loads. The returned task is not awaited, so the
            // constructor returns before balance and recharge totals are computed.
            InitDetails(isQuickAccountAllocation, raiseDialogCommandChanges, isCopyCreditNote);
            this.IsShowAdditionalDocumentButton = !IsNewInvoice && entity != null && entity.AstId == AccountsSourceType.Attachments.GetKeyValue();
        }

        /// <summary>
        /// Constructor without an existing entity: the lines view model is not created here, so
        /// line-dependent code below has nothing to work on.
        /// </summary>
        public AddEditEntityInvoiceHeaderViewModel(INavigationContext context, Action raiseDialogCommandChanges, string eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum invoiceSourceType)
            : base(context, false)
        {
            _invoiceSourceType = invoiceSourceType;
            _eGroupINVCurrRestriction = eGroupINVCurrRestriction;
            InitDetails(false, raiseDialogCommandChanges, false);
        }

        /// <summary>
        /// Seeds the line total from the header total so Balance starts at zero, fills missing
        /// dates, trims the text fields, then registers the validation rules.
        /// </summary>
        protected override void AfterInitialised()
        {
            _newTotalDetailAfterChanges = InhTotalCurr;
            // CopCreditDays is a string; Convert.ToInt32 throws on text that is not a number, and
            // an empty value means 0 days.
            int creditDaysLong = !string.IsNullOrWhiteSpace(this.CopCreditDays) ? Convert.ToInt32(this.CopCreditDays) : 0;

            // Without a due date, the invoice date defaults to today and the credit days setter
            // derives the due date from the company's credit days.
            if (!InhDateSupPay.HasValue)
            {
                InhDateSupInv = DateTime.Today.Date;
                CreditDays = creditDaysLong;
            }
            else
            {
                if (this.InhDateSupInv.HasValue)
                {
                    // The day count is written to the field, not the property, so deriving it from
                    // existing dates does not move the due date again. The cast to int drops any
                    // fractional day.
                    _creditDays = (int)(this.InhDateSupPay.Value - this.InhDateSupInv.Value).TotalDays;
                    RaisePropertyChanged(() => CreditDays);
                }
            }

            // Stored supplier references and descriptions are trimmed so leading or trailing
            // spaces do not reach validation or saving.
            if (this.InhSupInv != null)
            {
                this.InhSupInv = this.InhSupInv.Trim();
            }

            if (this.InhText != null)
            {
                this.InhText = this.InhText.Trim();
            }

            // Rules are added here, after the entity is loaded, because the department rule is
            // registered only if IsInvoiceCreatedOutsideInvoiceApproval is false at this moment;
            // that condition is not checked again later.
            AddValidationRule();
            RaisePropertyChanged(() => IsNewInvoice);
            RaisePropertyChanged(() => CanEditMatchingInvoice);

        }

        /// <summary>
        /// Loads the attributes of the invoice header table and reads the CreatedInInvoiceApproval
        /// value. A cancelled request leaves the value at 0, but the dependent flag is still
        /// refreshed.
        /// </summary>
        private async Task GetAttributes(CancellationToken token)
        {
            List<TableAttribute> tableAttributes = null;
            try
            {
                tableAttributes = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(_invoiceHeader, token);
            }
            catch (OperationCanceledException) { }

            if (tableAttributes != null)
            {
                AttributeManager<InvoiceHeaderAttribute> attributeManager = tableAttributes == null ? null : new AttributeManager<InvoiceHeaderAttribute>(tableAttributes);
                _createdInInvoiceApproval = attributeManager.GetAttributeValue(InvoiceHeaderAttribute.CreatedInInvoiceApproval);
            }
            RaisePropertyChanged(() => this.IsInvoiceCreatedOutsideInvoiceApproval);
        }

        /// <summary>
        /// Waits for both the attribute load and the line load, then subscribes to line refreshes
        /// and computes the starting balance, recharge and recovery totals from the loaded lines.
        /// </summary>
        private async Task InitDetails(bool isQuickAccountAllocation, Action raiseDialogCommandChanges, bool isCopyCreditNote)
        {
            string chhId = this.ChhId;
            CancellationToken token = GetCurrentCancellationToken();

            // Both requests share one cancellation token, so cancelling stops both.
            await Task.WhenAll(GetAttributes(token), this.EntityInvoiceDetailsControlViewModel.GetDetails(token));

            // Once subscribed, each later refresh of the lines recomputes the totals in
            // OnInvoiceDetailsRefreshComplete; Cleanup removes the handler.
            this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.OnRefreshComplete += OnInvoiceDetailsRefreshComplete;

            if (this.EntityInvoiceDetailsControlViewModel != null && this.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null)
            {
                // Example: header 500.00 with lines of 200.00 and 250.00 gives a balance of 50.00,
                // so BalanceColor shows Bad.
                this.Balance = this.InhTotalCurr - this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.IndAmountCurr).Sum();
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = 0.00m;
                // The recharge total is reset and rebuilt below; it sums the amounts of lines that
                // have a recharge code, while the recovery total sums every line's RecoveryTotal.
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RecoveryTotalAmount = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.RecoveryTotal).Sum();

                foreach (var item in this.EntityInvoiceDetailsControlViewModel.InvoiceDetails)
                {
                    if (!string.IsNullOrEmpty(item.IndRechargeCode))
                    {
                        this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal + item.IndAmountCurr;
                    }
                }
            }

            // Starts with an empty list of deleted lines for this editing session.
            this.Entity.DeletedInvoiceDetails = new List<DeletedInvoiceDetails>();
            if (this.EntityInvoiceDetailsControlViewModel != null &&
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
                 this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
            {
                // SetStartMarkDirty is called on each loaded line; a copy of the collection is
                // iterated.
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// Same totals as InitDetails, recomputed after the lines collection refreshes, and
        /// followed by RaiseCustomProperties so the bound line totals update. With no lines the
        /// totals are left as they were, but the deleted-lines list is still reset.
        /// </summary>
        private void OnInvoiceDetailsRefreshComplete()
        {
            if (this.EntityInvoiceDetailsControlViewModel != null &&
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
                 this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
            {
                this.Balance = this.InhTotalCurr - this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.IndAmountCurr).Sum();
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = 0.00m;
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RecoveryTotalAmount = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.RecoveryTotal).Sum();

                foreach (var item in this.EntityInvoiceDetailsControlViewModel.InvoiceDetails)
                {
                    if (!string.IsNullOrEmpty(item.IndRechargeCode))
                    {
                        this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal + item.IndAmountCurr;
                    }
                }

                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RaiseCustomProperties();
            }

            this.Entity.DeletedInvoiceDetails = new List<DeletedInvoiceDetails>();
        }

        /// <summary>
        /// Any header total change goes through the same balance and currency conversion path as a
        /// line change.
        /// </summary>
        protected override void AfterInhTotalCurrChanged()
        {
            OnInvoiceHeaderAmountChanged();
        }

        /// <summary>
        /// Called by the details view model when a line amount changes. The header is recomputed
        /// first, then the line total is adjusted by the change and Balance is derived again.
        /// </summary>
        public void OnInvoiceDetailAmountChanged(CurrencyValues currencyChanges)
        {
            OnInvoiceHeaderAmountChanged();

            if (currencyChanges != null && currencyChanges.NewOriginalAmount.HasValue)
            {
                // Header total minus balance gives the line total as it was before this change.
                decimal amount = this.InhTotalCurr.GetValueOrDefault() - this.Balance.GetValueOrDefault();
                // Example: header 500.00, balance 50.00, so lines sum to 450.00; a line edited
                // from 100.00 to 150.00 gives 450 - 100 + 150 = 500.00, and the balance becomes
                // 0.00.
                this._newTotalDetailAfterChanges = decimal.Round(amount + (currencyChanges.OldOriginalAmount.GetValueOrDefault() * -1) + (decimal)currencyChanges.NewOriginalAmount, 2);
                this.Balance = this.InhTotalCurr.GetValueOrDefault() - this._newTotalDetailAfterChanges;
                this.RaisePropertyChanged(() => BalanceColor);
            }

            // The recharge total is rebuilt from scratch from lines with a recharge code, and the
            // recovery total is summed again, so repeated calls do not add twice.
            if (this.EntityInvoiceDetailsControlViewModel != null &&
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
                 this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
            {
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = 0.00m;
                foreach (var item in this.EntityInvoiceDetailsControlViewModel.InvoiceDetails)
                {
                    if (!string.IsNullOrEmpty(item.IndRechargeCode))
                    {
                        this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RechargeTotal + item.IndAmountCurr;
                    }
                }

                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RecoveryTotalAmount = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.RecoveryTotal).Sum();
            }
        }

        /// <summary>
        /// Recomputes Balance from the stored line total, then converts the header total into USD,
        /// euro, local and base amounts using the loaded rates. A missing header total is replaced
        /// by zero for both currency and base totals.
        /// </summary>
        public void OnInvoiceHeaderAmountChanged()
        {
            this.Balance = this.InhTotalCurr.GetValueOrDefault() - this._newTotalDetailAfterChanges.GetValueOrDefault();
            RaisePropertyChanged(() => BalanceColor);

            if (!this.InhTotalCurr.HasValue)
            {
                decimal total = decimal.Zero;

                // Setting InhTotalCurr runs AfterInhTotalCurrChanged if the base class calls it;
                // the second pass finds a value and goes through the conversion branch.
                this.InhTotalCurr = total;
                this.InhTotalBase = total;
            }

            else
            {
                // Without an invoice currency no rate can be looked up, so the conversions are
                // skipped.
                if (this.CurId == null) return;

                string usd = CurrencyConstants.USD.GetKeyValue();
                string euro = CurrencyConstants.EURO.GetKeyValue();

                if (this._currencyRates != null)
                {
                    //NOTE : get exchange rates against usd. for conversion of invoice header to local , base currency etc..
                    float? headerCurrencyRate = this._currencyRates[this.CurId];

                    // The header total is rounded to 2 decimals before any conversion, so every
                    // derived amount starts from the rounded value.
                    this.InhTotalCurr = decimal.Round(Convert.ToDecimal(this.InhTotalCurr), 2);

                    if (headerCurrencyRate.HasValue)
                    {
                        // The rate is units per USD, so dividing gives USD. The float rate is
                        // turned into a decimal through its text form; ToString and decimal.Parse
                        // both use the current culture, so the round trip agrees. Example: 110.00
                        // at a rate of 1.1 gives 100.00 USD.
                        this.InhTotalUsd = this.InhTotalCurr / decimal.Parse(headerCurrencyRate.ToString(), NumberStyles.Float);
                        this.InhTotalUsd = decimal.Round(this.InhTotalUsd.Value, 2);
                    }

                    if (headerCurrencyRate.HasValue)
                    {
                        // The euro amount is the USD amount times the euro rate; with a euro rate
                        // of 0.9, 100.00 USD gives 90.00.
                        this.InhTotalEuro = this.InhTotalUsd * decimal.Parse(this._currencyRates[euro].ToString(), NumberStyles.Float);
                        this.InhTotalEuro = decimal.Round(this.InhTotalEuro.Value, 2);

                        // The local total reuses an amount already computed when the local
                        // currency is USD, euro or the invoice currency; otherwise it is converted
                        // from USD only if a rate for it was loaded, and left unchanged if not.
                        if (this.CoyLocalCurr != null)
                        {
                            if (this.CoyLocalCurr == usd)
                            {
                                this.InhTotalLocal = this.InhTotalUsd;
                            }
                            else if (this.CoyLocalCurr == euro)
                            {
                                this.InhTotalLocal = this.InhTotalEuro;
                            }
                            else if (this.CoyLocalCurr == this.CurId)
                            {
                                this.InhTotalLocal = decimal.Round((decimal)this.InhTotalCurr, 2);
                            }
                            else
                            {
                                if (this._currencyRates.Keys != null && this._currencyRates.ContainsKey(this.CoyLocalCurr))
                                {
                                    this.InhTotalLocal = this.InhTotalUsd * decimal.Parse(this._currencyRates[this.CoyLocalCurr].ToString(), NumberStyles.Float);
                                    this.InhTotalLocal = decimal.Round(this.InhTotalLocal.Value, 2);
                                }
                            }
                        }

                        // The base total is chosen the same way: USD, euro or invoice currency
                        // reuse existing amounts, and any other base currency is converted from
                        // USD with its rate, rounded to 2 decimals.
                        if (this.CoyCurr == usd)
                        {
                            this.InhTotalBase = this.InhTotalUsd;
                        }
                        else if (this.CoyCurr == euro)
                        {
                            this.InhTotalBase = this.InhTotalEuro;
                        }
                        else if (this.CoyCurr == this.CurId)
                        {
                            this.InhTotalBase = decimal.Round((decimal)this.InhTotalCurr, 2);
                        }
                        else
                        {
                            this.InhTotalBase = this.InhTotalUsd * decimal.Parse(this._currencyRates[this.CoyCurr].ToString(), NumberStyles.Float);
                            this.InhTotalBase = decimal.Round(this.InhTotalBase.Value, 2);
                        }
                    }
                }

                // Refreshes the negative base-total indicator after the base total may have
                // changed.
                this.RaisePropertyChanged(() => FunctionalAmountColor);
            }
        }

        public void SetOnCurrencyChangedAction(Action onCurrencyChange)
        {
            _onCurrencyChange = onCurrencyChange;
        }

        /// <summary>
        /// A new invoice currency reloads rates and reconverts header and line amounts.
        /// </summary>
        protected override void AfterCurIdChanged()
        {
            AfterCurrencySelection();
        }

        /// <summary>
        /// Raises OnCurrencySelection, reloads rates, recomputes the header, then gives every line
        /// the new currency and reconverts its amounts with the same rules as the header. Finally
        /// the header's base, USD, euro and local totals are replaced by the sums of the converted
        /// line amounts.
        /// </summary>
        private async void AfterCurrencySelection()
        {
            // The event is raised before the null currency check, so listeners hear about a
            // cleared currency too.
            this.OnCurrencySelection.Invoke(this, null);

            if (this.CurId == null) return;

            await this.GetCurrencyRates();

            // A snapshot of the lines is taken after the rates are loaded, and the conversion loop
            // works on that list.
            List<AddEditEntityInvoiceDetailsViewModel> details = this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList();

            OnInvoiceHeaderAmountChanged();

            // With no lines, the header totals from OnInvoiceHeaderAmountChanged stand as
            // computed.
            if (!details.Any())
            {
                return;
            }

            string usd = CurrencyConstants.USD.GetKeyValue();
            string euro = CurrencyConstants.EURO.GetKeyValue();

            if (this._currencyRates != null)
            {
                float? rateHeaderCurrency = this._currencyRates[this.CurId];

                decimal baseTotal = 0;
                decimal usdTotal = 0;
                decimal euroTotal = 0;
                // Stays null unless at least one line has a local amount, so an invoice without
                // local amounts keeps a null local total.
                decimal? localTotal = null;

                details.ForEach(d =>
                {
                    d.CurId = this.CurId;

                    if (d.Entity != null && d.Entity.RecoveryDetails != null && d.Entity.RecoveryDetails.Any())
                    {
                        // Recovery entries of each line take the new currency as well.
                        d.Entity.RecoveryDetails.ForEach(x => x.CurId = this.CurId);
                    }

                    if (rateHeaderCurrency.HasValue)
                    {
                        // Same conversion as the header: line amount divided by the invoice
                        // currency rate gives USD, rounded to 2 decimals. Example: 55.00 at a rate
                        // of 1.1 gives 50.00 USD.
                        d.IndAmountUsd = d.IndAmountCurr / decimal.Parse(rateHeaderCurrency.ToString(), NumberStyles.Float);
                        d.IndAmountUsd = decimal.Round(d.IndAmountUsd.Value, 2);
                    }

                    if (rateHeaderCurrency.HasValue)
                    {
                        d.IndAmountEuro = d.IndAmountUsd * decimal.Parse(this._currencyRates[euro].ToString(), NumberStyles.Float);
                        d.IndAmountEuro = decimal.Round(d.IndAmountEuro.Value, 2);

                        if (this.CoyLocalCurr != null)
                        {
                            if (this.CoyLocalCurr == usd)
                            {
                                d.IndAmountLocal = d.IndAmountUsd.Value;
                            }
                            else if (this.CoyLocalCurr == euro)
                            {
                                d.IndAmountLocal = d.IndAmountEuro.Value;
                            }
                            else if (this.CoyLocalCurr == this.CurId)
                            {
                                d.IndAmountLocal = decimal.Round((decimal)d.IndAmountCurr, 2);
                            }
                            else
                            {
                                d.IndAmountLocal = d.IndAmountUsd * decimal.Parse(this._currencyRates[this.CoyLocalCurr].ToString(), NumberStyles.Float);
                                d.IndAmountLocal = decimal.Round(d.IndAmountLocal.Value, 2);
                            }
                        }

                        if (this.CoyCurr == usd)
                        {
                            d.IndAmountBase = d.IndAmountUsd.Value;
                        }
                        else if (this.CoyCurr == euro)
                        {
                            d.IndAmountBase = d.IndAmountEuro.Value;
                        }
                        else if (this.CoyCurr == this.CurId)
                        {
                            d.IndAmountBase = decimal.Round((decimal)d.IndAmountCurr, 2);
                        }
                        else
                        {
                            d.IndAmountBase = d.IndAmountUsd * decimal.Parse(this._currencyRates[this.CoyCurr].ToString(), NumberStyles.Float);
                            d.IndAmountBase = decimal.Round(d.IndAmountBase.Value, 2);
                        }

                        // Summing the rounded line amounts makes the header totals equal the line
                        // totals exactly, instead of converting the header total on its own, where
                        // rounding could differ by a cent.
                        baseTotal += d.IndAmountBase.Value;
                        usdTotal += d.IndAmountUsd.Value;
                        euroTotal += d.IndAmountEuro.Value;

                        if (d.IndAmountLocal.HasValue)
                        {
                            localTotal = localTotal.GetValueOrDefault() + d.IndAmountLocal.Value;
                        }
                    }
                });

                this.InhTotalBase = baseTotal;
                this.InhTotalUsd = usdTotal;
                this.InhTotalEuro = euroTotal;
                this.InhTotalLocal = localTotal;
            }
        }

        /// <summary>
        /// Keeps the due date at invoice date plus credit days and refreshes the latest selectable
        /// due date, which depends on the invoice date.
        /// </summary>
        protected override void AfterInhDateSupInvChanged()
        {
            if (this.InhDateSupInv.HasValue && this._creditDays.HasValue)
                this.InhDateSupPay = this.InhDateSupInv.Value.AddDays(this._creditDays.Value);

            RaisePropertyChanged(() => SelectableEndDueDate);
        }

        /// <summary>
        /// Strips the time of day and marks the value as Unspecified, so the day arithmetic and
        /// comparisons with the due date work on whole calendar days.
        /// </summary>
        protected override void BeforeInhDateSupInvChanging(ref DateTime? value)
        {
            if (value.HasValue && value.HasValue)
                value = new DateTime(value.Value.Date.Ticks, DateTimeKind.Unspecified);
            base.BeforeInhDateSupInvChanging(ref value);
        }

        /// <summary>
        /// Derives credit days from the two dates. Example: a due date 30 days after the invoice
        /// date gives 30; a due date 3 days before it gives -3, which makes the CreditDays setter
        /// clear both the credit days and the due date.
        /// </summary>
        protected override void AfterInhDateSupPayChanged()
        {
            if (this.InhDateSupInv.HasValue && this.InhDateSupPay != null)
                this.CreditDays = (int)(this.InhDateSupPay.Value - this.InhDateSupInv.Value).TotalDays;
        }

        /// <summary>
        /// Same normalisation as the invoice date, so the difference of the two dates is a whole
        /// number of days.
        /// </summary>
        protected override void BeforeInhDateSupPayChanging(ref DateTime? value)
        {
            if (value.HasValue && value.HasValue)
                value = new DateTime(value.Value.Date.Ticks, DateTimeKind.Unspecified);
            base.BeforeInhDateSupPayChanging(ref value);
        }

        /// <summary>
        /// Defaults for a newly created header: zero totals and balance, the approval attribute
        /// value known at this point, and the supplier invoice journal type.
        /// </summary>
        protected override void AfterCreation()
        {
            InhTotalCurr = decimal.Zero;
            InhTotalBase = decimal.Zero;
            this.Balance = decimal.Zero;
            this.Attribute = Convert.ToInt32(_createdInInvoiceApproval);
            this.InhJournalType = JournalType.SupplierInvoice.GetKeyValue();
        }

        /// <summary>
        /// IsCurrencyAvailable depends on CmpId, so its binding and the CurId rule that uses it are
        /// refreshed.
        /// </summary>
        protected override void AfterCmpIdChanged()
        {
            RaisePropertyChanged(() => this.IsCurrencyAvailable);
        }

        /// <summary>
        /// A company change can alter base and local currencies, so rates are reloaded and the
        /// header totals reconverted before availability is refreshed.
        /// </summary>
        protected async override void AfterCoyIdChanged()
        {
            RaisePropertyChanged(() => this.CanEditMatchingInvoice);

            this.OnAccountingCompanySelection.Invoke(this, null);

            await this.GetCurrencyRates();

            OnInvoiceHeaderAmountChanged();

            RaisePropertyChanged(() => this.IsCurrencyAvailable);

            // For an eGroup supplier with a currency restriction, the currency is forced to that
            // restriction if it is among the available currencies, and otherwise set to null,
            // because FirstOrDefault returns null.
            if (this.IsSupplierEgroupCompany)
            {
                if (this._eGroupINVCurrRestriction != null)
                {
                    this.CurId = this.AvailableCurrencies.Where(x => x == this._eGroupINVCurrRestriction).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Keeps track of the previous selection, and blocks a currency change while the lines grid
        /// is in edit mode by replacing the incoming value with the current one.
        /// </summary>
        protected override void BeforeCurIdChanging(ref string value)
        {
            // Example: current A, new value B gives previous A; choosing back the value held as
            // previous resets it to null.
            if (value != PreviousCurrencySelection)
            {
                PreviousCurrencySelection = this.CurId;
            }
            else
            {
                PreviousCurrencySelection = null;
            }

            if (this.EntityInvoiceDetailsControlViewModel != null)
            {
                if (this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.IsInEditMode && value != this.CurId)
                {
                    value = this.CurId;
                }
            }
        }

        /// <summary>
        /// Registers a validation rule for each header field; each returns an error text, or null
        /// when valid. Journal type decides the wording of several messages.
        /// </summary>
        private void AddValidationRule()
        {
            AddPropertyValidation(() => this.CoyId, () =>
            {
                return string.IsNullOrWhiteSpace(CoyId) ? "Accounting company is missing." : null;
            });

            // A duplicate invoice message takes priority over the missing-number text when the
            // reference is empty. Supplier and provision journals ask for a supplier reference,
            // the two disbursement types for a disbursement number, and any other journal for a
            // credit note number.
            AddPropertyValidation(() => this.InhSupInv, () =>
            {
                if (string.IsNullOrWhiteSpace(InhSupInv))
                {
                    if (!string.IsNullOrWhiteSpace(_duplicateInvoiceMessage))
                    {
                        return _duplicateInvoiceMessage;
                    }
                    else if (this.InhJournalType == JournalType.SupplierInvoice.GetKeyValue() || this.InhJournalType == JournalType.ProvisionInvoice.GetKeyValue())
                    {
                        return "Supplier reference number is missing.";
                    }
                    else if (this.InhJournalType == JournalType.SupplierDisbursement.GetKeyValue() || this.InhJournalType == JournalType.SupplierDisburskement.GetKeyValue())
                    {
                        return "Disbursement number is missing.";
                    }
                    return "Credit note number is missing.";
                }
                else
                    return null;
            });

            AddPropertyValidation(() => this.InhDateSupInv, () =>
            {
                if (this.InhDateSupInv == null)
                {
                    if (this.InhJournalType == JournalType.SupplierInvoice.GetKeyValue() || this.InhJournalType == JournalType.ProvisionInvoice.GetKeyValue())
                    {
                        return "Supplier date is missing.";
                    }
                    else if (this.InhJournalType == JournalType.SupplierDisbursement.GetKeyValue() || this.InhJournalType == JournalType.SupplierDisburskement.GetKeyValue())
                    {
                        return "Supplier date is missing.";
                    }
                    return "Credit note date is missing.";
                }
                else
                {
                    return null;
                }
            });

            // Requires a due date and, when both dates exist, rejects a due date before the
            // invoice date. The message names the supplier date for supplier and provision
            // journals and the credit date otherwise.
            AddPropertyValidation(() => this.InhDateSupPay, () =>
            {
                DateTime? inhDateSupPay = this.InhDateSupPay;
                if (inhDateSupPay == null)
                {
                    if (this.InhJournalType == JournalType.SupplierInvoice.GetKeyValue() || this.InhJournalType == JournalType.ProvisionInvoice.GetKeyValue())
                    {
                        return "Due date is missing.";
                    }
                    else
                    {
                        return "Due date is missing.";
                    }
                }
                else if (!inhDateSupPay.HasValue || !this.InhDateSupInv.HasValue) return null;
                else if (this.InhDateSupPay < this.InhDateSupInv)
                {
                    string supplierCredit = ((this.InhJournalType == JournalType.SupplierInvoice.GetKeyValue() || this.InhJournalType == JournalType.ProvisionInvoice.GetKeyValue()) ? "Supplier" : "Credit");
                    return string.Format("Due date cannot be less than {0} date.", supplierCredit);
                }

                return null;
            });

            // The currency is required only while IsCurrencyAvailable is true.
            AddPropertyValidation(() => this.CurId, () =>
            {
                return (this.IsCurrencyAvailable && string.IsNullOrWhiteSpace(this.CurId)) ? "Invoice currency is missing." : null;
            });

            if (!this.IsInvoiceCreatedOutsideInvoiceApproval)
            {
                AddPropertyValidation(() => this.DepId, () =>
                {
                    return string.IsNullOrWhiteSpace(DepId) ? "Invoice department is missing." : null;
                });
            }

            // The header total is required and must match the lines: Balance is rounded to 2
            // decimals away from zero, so a residue of -0.000001 passes while 0.005 rounds to 0.01
            // and fails.
            AddPropertyValidation(() => this.InhTotalCurr, () =>
            {
                if (this.InhTotalCurr.HasValue && this.Balance != null)
                {
                    //roundoff to 2 decimal, as balance. for total curr is have less decimal sometime -0.000001
                    if (Math.Round((decimal)this.Balance, 2, MidpointRounding.AwayFromZero) != 0.00m)
                    {
                        return "Please verify that invoice header amount and sum of line details amount is equal.";
                    }
                    // Credit note journal types need a strictly negative total, so zero is
                    // rejected too; supplier and provision invoices reject negative totals but
                    // allow zero.
                    if ((this.InhJournalType == JournalType.AccountReceivable_CreditNote.GetKeyValue() || this.InhJournalType == JournalType.CashAppCreditNote.GetKeyValue()) && this.InhTotalCurr.Value >= 0.00m)
                    {
                        return "Invoice header amount cannot be positive for credit note.";
                    }
                    if ((this.InhJournalType == JournalType.SupplierInvoice.GetKeyValue() || this.InhJournalType == JournalType.ProvisionInvoice.GetKeyValue()) && this.InhTotalCurr.Value < 0.00m)
                    {
                        return string.Format("{0} header amount cannot be negative.", "Invoice");
                    }

                    return null;
                }
                return "Invoice amount is missing.";
            });

            AddPropertyValidation(() => this.InhText, () =>
            {
                return string.IsNullOrWhiteSpace(this.InhText) ? "Description is missing." : null;
            });
            // A null CreditDays compares as false against 0, so it passes this rule.
            AddPropertyValidation(() => this.CreditDays, () =>
            {
                return (this.CreditDays < 0) ? "Credit days cannot be negative." : null;
            });

            // A net value is required, and must not be zero, only when an AtcCode is set.
            AddPropertyValidation(() => this.NetValue, () =>
            {
                string errormessage = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.AtcCode) && (this.NetValue == null || this.NetValue == 0))
                {
                    errormessage = "Net Value is missing.";
                }
                return errormessage;
            });
        }

        /// <summary>
        /// Loads current rates for euro, base, invoice and local currency, adds USD as 1, and
        /// shares the result with the header and every line. Nothing is loaded without an invoice
        /// currency and accounting company.
        /// </summary>
        public async Task GetCurrencyRates()
        {
            if (this.CurId == null || string.IsNullOrWhiteSpace(this.CoyId))
            {
                return;
            }
            string usd = CurrencyConstants.USD.GetKeyValue();
            string euro = CurrencyConstants.EURO.GetKeyValue();

            string localCurrency = this.CoyLocalCurr;
            string baseCurrency = this.CoyCurr;

            // Duplicates are dropped and USD is removed because USD rates are not requested.
            // Example: with euro as base currency and no local currency, the list is euro plus the
            // invoice currency, so two rates are expected.
            var currenciesForRates = new List<string> { euro, baseCurrency, this.CurId, localCurrency ?? baseCurrency }.Distinct().ToList();
            currenciesForRates.Remove(usd);

            // The previous request's token is released before a new one is created, so an earlier
            // pending load is replaced by this one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            List<CurrencyHistoryDetail> result = new List<CurrencyHistoryDetail>();

            this.AddIsBusy();
            try
            {
                // Busy state is shown while waiting, and cancellation is treated as an empty
                // result, which clears the rates below.
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currenciesForRates, DateTime.Now, token);
            }
            catch (OperationCanceledException) { result = null; }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                // Any missing rate makes the whole set unusable: rates are cleared, the user is
                // warned, and the invoice currency is removed.
                if (currenciesForRates.Count != result.Count)
                {
                    this._currencyRates = null;

                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("No rates found for currency '{0}'", this.CurId));
                    this.CurId = null;
                    return;
                }

                // ToDictionary throws if two returned rows share a currency id.
                Dictionary<string, float?> ratesDictionary = result.ToDictionary(c => c.CurId, r => r.CrhRate);

                //USD is added, because system currency are based on usd.
                ratesDictionary.Add(usd, 1);

                if (this.EntityInvoiceDetailsControlViewModel != null &&
                    this.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
                     this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
                {
                    // Each line receives the same dictionary before it is stored on the header.
                    this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList().ForEach(id => id.SetCurrencyRates(ratesDictionary));
                }

                this._currencyRates = ratesDictionary;
            }
            else
            {
                this._currencyRates = null;
            }
        }

        /// <summary>
        /// Prepares the entity for saving as a credit note: header id and voucher are cleared, the
        /// voucher ends up as an empty string because the second assignment replaces null, and
        /// every line loses its id and voucher.
        /// </summary>
        public InvoiceHeaderEditEntityResponse CopyEntityForCreateCreditNote()
        {
            var copy = this.Entity;
            copy.InhId = null;
            copy.InhVoucher = null;
            copy.InhVoucher = string.Empty;
            copy.InvoiceDetail.ToList().ForEach(detail =>
            {
                detail.InhVoucher = null;
                detail.IndId = null;
            });

            return copy;
        }

        /// <summary>
        /// Detaches the refresh handler before disposing the lines view model, drops the rates and
        /// event subscribers, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (this.EntityInvoiceDetailsControlViewModel != null)
            {
                this.EntityInvoiceDetailsControlViewModel.InvoiceDetails.OnRefreshComplete -= OnInvoiceDetailsRefreshComplete;
                this.EntityInvoiceDetailsControlViewModel.Cleanup();
                this.EntityInvoiceDetailsControlViewModel = null;
            }

            if (this._currencyRates != null)
            {
                this._currencyRates.Clear();
                this._currencyRates = null;
            }

            this._onCurrencyChange = null;
            this.OnCurrencySelection = null;
            this.OnAccountingCompanySelection = null;

            base.Cleanup();
        }
    }
}
