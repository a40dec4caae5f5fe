/*
 * Wraps one crew invoice beneficiary payment row for the UI. Most properties forward to the
 * CrewInvoiceBeneficiaryDetail entity, mark it dirty only on a real change and raise change
 * notifications. The settled amount, bank amount and bank charges feed
 * CalculateExchangeDifference. The settled amount and bank charges setters clamp or reset negative
 * entries before that recalculation. The constructor used from the add page sets a settlement date
 * for bank transfers, computes the first exchange difference and registers validation rules, and
 * only then calls SetStartMarkDirty. Two commands fetch bank and crew allotment details
 * asynchronously into child view models, which Cleanup releases along with the selection callback
 * and the commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewInvoiceBeneficiaryDetailViewModel : BaseEntityWrapper<CrewInvoiceBeneficiaryDetail>
    {
        #region Private Properties

        /// <summary>
        /// Callback supplied by the selection-aware constructors and invoked through
        /// OnSelectionChanged on every IsSelected assignment; it stays null with the first
        /// constructor, and Cleanup sets it back to null.
        /// </summary>
        private Action _selectionChanged;
        private Action _amountsChanged;
        #region child ViewModels
        /// <summary>
        /// Child view model built by GetBeneficiaryDetail from the crew allotment lookup; the
        /// previous instance is cleaned up before each new fetch and again in Cleanup.
        /// </summary>
        private CrewAllotmentBankDetailsViewModel _beneficaiaryDetails;
        /// <summary>
        /// Backing field of BankDetail, replaced by GetBankDetails; it is cleaned up before a new
        /// fetch and released in Cleanup.
        /// </summary>
        public AccountingCompanyBankDetailViewModel _bankDetail;
        #endregion
        private List<string> _confirmValidationErrorsList;
        public bool IsInvoiceUpdated = false;

        /// <summary>
        /// Message that the SettlementDate validation rule returns in place of the default
        /// missing-date message, when it is not blank and the date is absent.
        /// </summary>
        public string ErrorMessageSettledDate
        {
            get
            {
                return _errorMessageSettledDate;
            }
            set
            {
                _errorMessageSettledDate = value;
                RaisePropertyChanged(() => ErrorMessageSettledDate);
            }
        }

        /// <summary>
        /// Set by GetBankDetails to a new child view model, or to null when the lookup fails or
        /// returns a record whose seven bank fields are all empty.
        /// </summary>
        public AccountingCompanyBankDetailViewModel BankDetail
        {
            get
            {
                return _bankDetail;
            }
            set
            {
                _bankDetail = value;
                RaisePropertyChanged(() => BankDetail);
            }
        }

        #endregion

        #region public Properties
        /// <summary>
        /// Like the other entity-backed properties below, the getter returns the type's default
        /// when Entity is null, and the setter then does nothing, not even a notification.
        /// Otherwise the entity is written and AddConditionalIsDirty called only when object.Equals
        /// says the value differs, while PropertyChanged is raised on every set.
        /// </summary>
        public bool IsMultiCurrency
        {
            get
            {
                return (Entity != null ? Entity.IsMultiCurrency : false);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMultiCurrency, value))
                    {
                        Entity.IsMultiCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMultiCurrency);
                }
            }
        }

        public string PtaId
        {
            get
            {
                return (Entity != null ? Entity.PtaId : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtaId, value))
                    {
                        Entity.PtaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtaId);
                }
            }
        }

        public string BeneficiaryName
        {
            get
            {
                return (Entity != null ? Entity.BeneficiaryName : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BeneficiaryName, value))
                    {
                        Entity.BeneficiaryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BeneficiaryName);
                }
            }
        }

        public DateTime? SelectedForPaymentDate
        {
            get
            {
                return (Entity != null ? Entity.SelectedForPaymentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SelectedForPaymentDate, value))
                    {
                        Entity.SelectedForPaymentDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SelectedForPaymentDate);
                }
            }
        }

        public string BankAccountNumber
        {
            get
            {
                return (Entity != null ? Entity.BankAccountNumber : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccountNumber, value))
                    {
                        Entity.BankAccountNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankAccountNumber);
                }
            }
        }

        public string PaymentCurrency
        {
            get
            {
                return (Entity != null ? Entity.PaymentCurrency : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentCurrency, value))
                    {
                        Entity.PaymentCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentCurrency);
                }
            }
        }

        public string BankAccountName
        {
            get
            {
                return (Entity != null ? Entity.BankAccountName : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccountName, value))
                    {
                        Entity.BankAccountName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankAccountName);
                }
            }
        }

        public string BankCurrency
        {
            get
            {
                return (Entity != null ? Entity.BankCurrency : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCurrency, value))
                    {
                        Entity.BankCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankCurrency);
                }
            }
        }

        public decimal? PaymentAmount
        {
            get
            {
                return (Entity != null ? Entity.PaymentAmount : default(decimal?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentAmount, value))
                    {
                        Entity.PaymentAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentAmount);
                }
            }
        }

        public decimal? FunctionalAmount
        {
            get
            {
                return (Entity != null ? Entity.FunctionalAmount : default(decimal?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FunctionalAmount);
                }
            }
        }

        public int InvoiceCount
        {
            get
            {
                return (Entity != null ? Entity.InvoiceCount : default(int));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        /// <summary>
        /// Its sign decides the validation outcome for SettledAmount, whether a negative settled
        /// amount is kept, and whether SettlementAmountReadOnly shows a negative figure; null is
        /// read as 0 in those checks. Setting it here does not recompute the exchange difference.
        /// </summary>
        public decimal? BankAmount
        {
            get
            {
                return (Entity != null ? Entity.BankAmount : default(decimal?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAmount, value))
                    {
                        Entity.BankAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankAmount);
                }
            }
        }

        public string CrewEmailAddress
        {
            get
            {
                return (Entity != null ? Entity.CrewEmailAddress : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEmailAddress, value))
                    {
                        Entity.CrewEmailAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewEmailAddress);
                }
            }
        }

        public string PayeeSwiftCode
        {
            get
            {
                return (Entity != null ? Entity.PayeeSwiftCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayeeSwiftCode, value))
                    {
                        Entity.PayeeSwiftCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayeeSwiftCode);
                }
            }
        }

        public string PayeeIbanCode
        {
            get
            {
                return (Entity != null ? Entity.PayeeIbanCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayeeIbanCode, value))
                    {
                        Entity.PayeeIbanCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayeeIbanCode);
                }
            }
        }

        public string PayeeAccountNumber
        {
            get
            {
                return (Entity != null ? Entity.PayeeAccountNumber : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayeeAccountNumber, value))
                    {
                        Entity.PayeeAccountNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayeeAccountNumber);
                }
            }
        }

        public string PayeeSortCode
        {
            get
            {
                return (Entity != null ? Entity.PayeeSortCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayeeSortCode, value))
                    {
                        Entity.PayeeSortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayeeSortCode);
                }
            }
        }

        public DateTime? PaymentDate
        {
            get
            {
                return (Entity != null ? Entity.PaymentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentDate, value))
                    {
                        Entity.PaymentDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentDate);
                }
            }
        }

        public string PayRunNumber
        {
            get
            {
                return (Entity != null ? Entity.PayRunNumber : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRunNumber, value))
                    {
                        Entity.PayRunNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayRunNumber);
                }
            }
        }

        public string RemittanceAdviceDocumentId
        {
            get
            {
                return (Entity != null ? Entity.RemittanceAdviceDocumentId : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemittanceAdviceDocumentId, value))
                    {
                        Entity.RemittanceAdviceDocumentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RemittanceAdviceDocumentId);
                }
            }
        }

        public string PayNoteNumber
        {
            get
            {
                return (Entity != null ? Entity.PayNoteNumber : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayNoteNumber, value))
                    {
                        Entity.PayNoteNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayNoteNumber);
                }
            }
        }

        public AccountsPaymentMethod PaymentMethod
        {
            get
            {
                return (Entity != null ? Entity.PaymentMethod : default(AccountsPaymentMethod));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentMethod, value))
                    {
                        Entity.PaymentMethod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaymentMethod);
                }
            }
        }

        public DateTime? SettlementDate
        {
            get
            {
                return (Entity != null ? Entity.SettlementDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SettlementDate, value))
                    {
                        Entity.SettlementDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SettlementDate);
                }
            }
        }

        /// <summary>
        /// Unlike the plain forwarding properties, the incoming value passes through
        /// OnBankChargesChanging first, and the OnBankChargesChanged hook runs only after a real
        /// change has been stored.
        /// </summary>
        public decimal? BankCharges
        {
            get
            {
                return (Entity != null ? Entity.BankCharges : default(decimal?));
            }

            set
            {
                if (Entity != null)
                {
                    // The value is adjusted before the comparison, so a negative entry is compared
                    // and stored as 0. If 0 is already stored, nothing is marked dirty, but
                    // PropertyChanged is still raised so bindings reread the stored value.
                    OnBankChargesChanging(ref value);
                    if (!object.Equals(Entity.BankCharges, value))
                    {
                        Entity.BankCharges = value;
                        AddConditionalIsDirty();
                        OnBankChargesChanged();
                    }

                    RaisePropertyChanged(() => BankCharges);
                }
            }
        }

        /// <summary>
        /// Both hooks take part here: OnSettledAmountChanging may alter the value by reference
        /// before the comparison, and OnSettledAmountChanged runs after a real change, where it may
        /// assign SettledAmount again.
        /// </summary>
        public decimal? SettledAmount
        {
            get
            {
                return (Entity != null ? Entity.SettledAmount : default(decimal?));
            }

            set
            {
                if (Entity != null)
                {
                    OnSettledAmountChanging(ref value);
                    if (!object.Equals(Entity.SettledAmount, value))
                    {
                        Entity.SettledAmount = value;
                        AddConditionalIsDirty();
                        // Runs only when the stored value really changed. Negative amounts are
                        // replaced with zero unless the bank amount is in credit, and the exchange
                        // difference is recalculated.
                        OnSettledAmountChanged();
                    }

                    RaisePropertyChanged(() => SettledAmount);
                }
            }
        }
        /// <summary>
        /// to be used for enabling/disabling checkbox 
        /// and making it selcted (on initilalize data)
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// No equality check and no PropertyChanged here: every assignment, even of the same value,
        /// invokes the selection callback, so the owner can recount the selection each time.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Example: an entry of -25 becomes 0 before the setter compares it. The recalculation here
        /// runs before the setter stores the new value, so it reads the BankCharges value currently
        /// held. Non-negative entries pass through unchanged and trigger no recalculation in this
        /// method.
        /// </summary>
        private void OnBankChargesChanging(ref decimal? value)
        {
            // restrict to zero if set to a negative value
            if (value.HasValue && value.Value < 0)
            {
                value = 0;
                // recalculate the exchange difference
                CalculateExchangeDifference();
            }
        }

        public bool IsNegativeAmountEntered = false;

        /// <summary>
        /// Example: BankAmount 500 and an entry of -40 raise the alert and reset the amount to 0.
        /// BankAmount -500 and an entry of -40 keep -40, because a credit bank amount allows a
        /// negative settlement.
        /// </summary>
        private void OnSettledAmountChanged()
        {
            // check for negative amount
            if (SettledAmount.HasValue && SettledAmount.Value < 0 && BankAmount.GetValueOrDefault() >= 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Settled amount should be greater than 0.");
                // This assignment re-enters the setter, which stores 0, marks the entity dirty and
                // calls this method again. That nested call finds no negative value and
                // recalculates the difference before control returns here.
                SettledAmount = 0;
                RaisePropertyChanged(() => SettledAmount);
            }

            // recalculate the exchange difference
            CalculateExchangeDifference();
        }

        /// <summary>
        /// Example: BankAmount -300 and SettledAmount 120 give -120, and SettledAmount -120 also
        /// gives -120. With BankAmount null or non-negative the stored value is returned as is,
        /// because a null bank amount compares as not less than zero.
        /// </summary>
        public decimal? SettlementAmountReadOnly
        {
            get
            {
                // return a negative value if the bank amount is in credit
                if (BankAmount < 0 && SettledAmount != null)
                {
                    return Math.Abs(SettledAmount.Value) * -1;
                }
                else
                {
                    return SettledAmount;
                }
            }
            set
            {
                // Writes go through the SettledAmount setter, so negatives are still reset unless
                // the bank amount is in credit, and the exchange difference is recalculated. A
                // negative value shown here is stored back
                // as its original sign, not as its magnitude.
                SettledAmount = value;
            }
        }

        /// <summary>
        /// Backing field of ExchangeDifferenceAmount; it is written only through that property, and
        /// CalculateExchangeDifference is where it is derived.
        /// </summary>
        private decimal? _exchangeDifferenceAmount;

        public string BankSwiftCode
        {
            get
            {
                return (Entity != null ? Entity.BankSwiftCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankSwiftCode, value))
                    {
                        Entity.BankSwiftCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankSwiftCode);
                }
            }
        }

        public bool IsSupplierEmailIdMissing
        {
            get
            {
                return (Entity != null ? Entity.IsSupplierEmailIdMissing : false);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupplierEmailIdMissing, value))
                    {
                        Entity.IsSupplierEmailIdMissing = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSupplierEmailIdMissing);
                }
            }
        }

        public string SupplierBankSwiftCode
        {
            get
            {
                return (Entity != null ? Entity.SupplierBankSwiftCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierBankSwiftCode, value))
                    {
                        Entity.SupplierBankSwiftCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierBankSwiftCode);
                }
            }
        }

        public string SupplierBankCountryCode
        {
            get
            {
                return (Entity != null ? Entity.SupplierBankCountryCode : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierBankCountryCode, value))
                    {
                        Entity.SupplierBankCountryCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierBankCountryCode);
                }
            }
        }

        public string AstId
        {
            get
            {
                return (Entity != null ? Entity.AstId : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AstId, value))
                    {
                        Entity.AstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AstId);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return (Entity != null ? Entity.AccountingCompanyId : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return (Entity != null ? Entity.CompanyId : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CrewFirstname
        {
            get
            {
                return (Entity != null ? Entity.CrewFirstname : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstname, value))
                    {
                        Entity.CrewFirstname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstname);
                }
            }
        }

        public string CrewMiddlename
        {
            get
            {
                return (Entity != null ? Entity.CrewMiddlename : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddlename, value))
                    {
                        Entity.CrewMiddlename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddlename);
                }
            }
        }

        public string CrewLastname
        {
            get
            {
                return (Entity != null ? Entity.CrewLastname : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastname, value))
                    {
                        Entity.CrewLastname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastname);
                }
            }
        }

        public string BeneficiaryBankName
        {
            get
            {
                return (Entity != null ? Entity.BeneficiaryBankName : null);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BeneficiaryBankName, value))
                    {
                        Entity.BeneficiaryBankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BeneficiaryBankName);
                }
            }
        }
        #endregion

        private bool _isBankChargesValidate;
        private bool _isSettleAmountValidate;

        /// <summary>
        /// Returns "Y" whenever a remittance advice document id is present. When Entity is null the
        /// first condition fails, so "Y" is returned then as well.
        /// </summary>
        public string IsDocumentId
        {
            get
            {
                if (Entity != null && string.IsNullOrEmpty(Entity.RemittanceAdviceDocumentId))
                {
                    return string.Empty;
                }
                else
                {
                    return "Y";
                }
            }
        }
        /// <summary>
        /// Same test as IsDocumentId with "No"/"Yes" results; a null Entity also yields "Yes".
        /// </summary>
        public string IsRemAdviceVisible
        {
            get
            {
                if (Entity != null && string.IsNullOrEmpty(Entity.RemittanceAdviceDocumentId))
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }
        #region constructors
        /// <summary>
        /// Base constructor used by the other two constructors, which pass false for
        /// isStartMarkingDirty. This one registers no validation rules and stores no selection
        /// callback.
        /// </summary>
        public CrewInvoiceBeneficiaryDetailViewModel(CrewInvoiceBeneficiaryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Used for the finalise flow: it keeps the selection callback and the finalise flag but
        /// adds no validation rules and computes no initial exchange difference.
        /// </summary>
        public CrewInvoiceBeneficiaryDetailViewModel(CrewInvoiceBeneficiaryDetail entity, INavigationContext navigationContext, Action selectionChangeAction, bool isForFinalizePayment) : this(entity, navigationContext, false)
        {
            _selectionChanged = selectionChangeAction;
            _isCalledFromFinalise = isForFinalizePayment;
        }
        // constructor for adding payment from ADD page
        public CrewInvoiceBeneficiaryDetailViewModel(CrewInvoiceBeneficiaryDetail entity, INavigationContext navigationContext, Action selectionChangeAction, AccountsPaymentMethod paymentMetnod) : this(entity, navigationContext, false)
        {
            // The settlement date is set through its property, so a bank transfer gets the current
            // local date and time and the entity can be marked dirty; for other methods the
            // existing date is written back unchanged.
            _selectionChanged = selectionChangeAction;
            // if payment type is bank transfer, set todays date as settlement date
            SettlementDate = paymentMetnod == AccountsPaymentMethod.BankTransfer ? DateTime.Now : SettlementDate;
            // calculate the exchange difference AMount
            CalculateExchangeDifference();
            // add validations
            AddPropertyValidation();
            // Called last, after the settlement date, the first exchange difference and the
            // validation rules are in place, since this constructor chain passed false for
            // isStartMarkingDirty.
            SetStartMarkDirty();
        }

        #endregion

        #region methods


        /// <summary>
        /// Computes settled minus (bank amount plus bank charges), with each null read as 0.
        /// Example: settled 1000, bank 980, charges 15 gives 1000 - 995 = 5. Settled 900 with bank
        /// 1000 and no charges gives -100.
        /// </summary>
        private void CalculateExchangeDifference()
        {
            // Resetting to 0 first raises a change notification with 0 before the computed value
            // is assigned; the assignment below raises its own notification too.
            ExchangeDifferenceAmount = 0;
            // fetch settledamount
            var settledamt = SettledAmount.GetValueOrDefault();
            // fetch Bank amount
            var bankAmt = BankAmount.GetValueOrDefault();
            // fetch Bank chargesAmount
            var bankCharge = BankCharges.GetValueOrDefault();
            // As decided now we need to substract bank amt and charges from settled amt.
            ExchangeDifferenceAmount = settledamt - (bankAmt + bankCharge);
            // The ExchangeDifferenceAmount setter has already raised this notification, so
            // listeners receive it again here.
            RaisePropertyChanged(() => ExchangeDifferenceAmount);
        }
        private string _errorMessageSettleAmount;
        private string _errorMessageSettledDate;
        private bool _isError;
        /// <summary>
        /// Registers the rules this view model checks: one for SettledAmount, one for BankCharges,
        /// and one for SettlementDate only when _isManual is false. Only the add-page constructor
        /// calls it.
        /// </summary>
        private void AddPropertyValidation()
        {
            // Outcomes traced through the rule: null or 0 gives NegativeSettledAmountMessage. With
            // BankAmount 200, a settled amount of 50 passes. With BankAmount -200, a settled
            // amount of 150 gives SettledAmountShouldBeCreditMessage, while -150 passes. With
            // BankAmount 0 or null, any non-zero settled amount passes the three checks.
            AddPropertyValidation(() => SettledAmount,
             () =>
             {
                 // the bit below handles proper sign for the entires 
                 if (!SettledAmount.HasValue || SettledAmount.HasValue && SettledAmount.Value == 0)
                 {
                     // A missing amount and a zero amount are both rejected before any sign check.
                     // Because negative entries against a debit bank amount are reset to zero by
                     // the setter, this branch is also what reports them.
                     return Messages.NegativeSettledAmountMessage;
                 }
                 // has to be debit i.e negative
                 if (SettledAmount.HasValue && (SettledAmount.Value < 0 || SettledAmount.Value == 0) && BankAmount.GetValueOrDefault() > 0)
                 {
                     // Reached for a negative settled amount against a positive bank amount; zero
                     // has already been returned by the first check.
                     return Messages.NegativeSettledAmountMessage;
                 }

                 // has to be credit i.e possitive value
                 if (SettledAmount.HasValue && SettledAmount.Value > 0 && BankAmount.GetValueOrDefault() < 0)
                 {
                     // Example: BankAmount -50 and SettledAmount 30 reach this branch. A credit
                     // bank amount requires the settled amount to be negative, which
                     // SettlementAmountReadOnly also shows.
                     return Messages.SettledAmountShouldBeCreditMessage;
                 }

                 return null;
             });
            // Flags any negative bank charges. Values set through the BankCharges property are
            // clamped to 0 by OnBankChargesChanging before they are stored.
            AddPropertyValidation(() => BankCharges,
             () =>
             {
                 if (BankCharges.HasValue && BankCharges.Value < 0)
                 {
                     return Messages.NegativeBankChargesMessage;
                 }
                 return null;
             });
            // The settlement date rule is registered only when _isManual is false at the time
            // AddPropertyValidation runs.
            if (!_isManual)
            {
                AddPropertyValidation(() => SettlementDate,
                () =>
                {
                    // Only a missing date is an error. When ErrorMessageSettledDate holds text,
                    // that text replaces the default missing-date message.
                    if (!SettlementDate.HasValue)
                    {
                        if (string.IsNullOrWhiteSpace(ErrorMessageSettledDate))
                            return Messages.SettlementDateIsMissingMessage;
                        else
                            return ErrorMessageSettledDate;
                    }

                    return null;
                });
            }
        }

        private bool _isCalledFromFinalise = false;
        private bool _isForFinalisePayment = false;
        private bool _isManual = false;
        #region Commands


        private RelayCommand<string> _getBeneficiaryDetailCommand;

        /// <summary>
        /// Gets the GetBeneficiaryDetailCommand.
        /// </summary>
        public RelayCommand<string> GetBeneficiaryDetailCommand
        {
            // The command is created on first access and reused afterwards. Cleanup nulls the
            // field, so a later access builds a fresh command.
            get { return _getBeneficiaryDetailCommand ?? (_getBeneficiaryDetailCommand = new RelayCommand<string>(GetBeneficiaryDetail)); }
        }
        private RelayCommand<string> _getBankDetailCommand;

        /// <summary>
        /// Gets the GetBankDetailCommand.
        /// </summary>
        public RelayCommand<string> GetBankDetailCommand
        {
            // Same lazy creation as GetBeneficiaryDetailCommand; the command parameter is the
            // selected account id.
            get { return _getBankDetailCommand ?? (_getBankDetailCommand = new RelayCommand<string>(GetBankDetails)); }
        }
        #endregion

        /// <summary>
        /// Gets the Bank account details using for the given account Id and Accounting company Id
        /// </summary>
        private async void GetBankDetails(string selectedAccountId)
        {
            // A null account id leaves BankDetail as it is; an empty string is still sent to the
            // service together with the current AccountingCompanyId.
            if (selectedAccountId != null)
            {
                //Cleanup view model if it is already initializd
                if (_bankDetail != null)
                {
                    // The old child is cleaned up here, but BankDetail still refers to it until
                    // one of the assignments below replaces it.
                    _bankDetail.Cleanup();
                }

                // GetBeneficiaryDetail goes through the same release and create pair, so both
                // fetches use this view model's single current cancellation token slot.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyBankDetail result = null;
                // Busy is added and removed around the call. A cancelled or failed request leaves
                // the result null.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetBankDetailByCoyIdAndAccID(new GetBankDetailByCoyIdAndAccIDRequest { AccountingCompanyId = AccountingCompanyId, AccountId = selectedAccountId }, token);
                }
                catch (Exception) { }
                RemoveIsBusy();

                if (result != null)
                {
                    // A result whose seven bank fields are all null or empty is treated the same
                    // as no result, so BankDetail becomes null rather than a blank child view
                    // model.
                    if (string.IsNullOrEmpty(result.BankId) &&
                        string.IsNullOrEmpty(result.BankName) &&
                        string.IsNullOrEmpty(result.BankAddress) &&
                        string.IsNullOrEmpty(result.BankPostCode) &&
                        string.IsNullOrEmpty(result.BankTown) &&
                        string.IsNullOrEmpty(result.Country) &&
                        string.IsNullOrEmpty(result.CurrencyId))
                    {
                        BankDetail = null;
                    }
                    else
                    {
                        BankDetail = new AccountingCompanyBankDetailViewModel(result, NavigationContext);
                    }
                }
                else
                {
                    BankDetail = null;
                }
            }
        }


        /// <summary>
        /// Gets the Beneficiary details using the given ptaId.
        /// </summary>
        private async void GetBeneficiaryDetail(string ptaId)
        {
            // Null, empty or whitespace-only ids are ignored, and the existing BeneficaiaryDetails
            // stays as it is.
            if (!string.IsNullOrWhiteSpace(ptaId))
            {
                // Busy is raised before the old child is cleaned up and cleared after the awaited
                // call.
                AddIsBusy();

                //Cleanup view model if it is already initializd
                if (_beneficaiaryDetails != null)
                {
                    _beneficaiaryDetails.Cleanup();
                }

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                EvraTo.Contracts.Custom.GrossPayroll.CrewAllotmentBankDetails result = null;
                try
                {
                    // A cancelled request is swallowed and leaves result null. Only a non-null
                    // result replaces BeneficaiaryDetails.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(ptaId, token);
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
                if (result != null)
                {
                    BeneficaiaryDetails = new CrewAllotmentBankDetailsViewModel(result, NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Invokes the callback stored by the selection-aware constructors; when none was supplied,
        /// or after Cleanup, this does nothing.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (_selectionChanged != null)
            {
                _selectionChanged();
            }
        }

        /// <summary>
        /// Cleans up and drops both child view models, clears the confirmation error list, and
        /// detaches the selection callback and both commands before the base cleanup runs. A
        /// command accessed afterwards is created again.
        /// </summary>
        public override void Cleanup()
        {
            //Cleanup view model if it is already initializd
            if (_beneficaiaryDetails != null)
            {
                _beneficaiaryDetails.Cleanup();
                _beneficaiaryDetails = null;
            }

            //Cleanup view model if it is already initializd
            if (_bankDetail != null)
            {
                _bankDetail.Cleanup();
                _bankDetail = null;
            }
            if (_confirmValidationErrorsList != null)
            {
                _confirmValidationErrorsList.Clear();
                _confirmValidationErrorsList = null;
            }

            _selectionChanged = null;
            _getBankDetailCommand = null;
            _getBeneficiaryDetailCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial method hooks: OnBankChargesChanged is called from the BankCharges setter after a
        /// real change. OnSettledAmountChanging receives the incoming settled amount by reference,
        /// so an implementation can replace it before the equality check.
        /// </summary>
        partial void OnBankChargesChanged();
        partial void OnSettledAmountChanging(ref decimal? value);

        /// <summary>
        /// Set by GetBeneficiaryDetail from the crew allotment lookup; the setter raises
        /// PropertyChanged on every assignment without comparing values.
        /// </summary>
        public CrewAllotmentBankDetailsViewModel BeneficaiaryDetails
        {
            get { return _beneficaiaryDetails; }
            set
            {
                _beneficaiaryDetails = value;
                RaisePropertyChanged(() => BeneficaiaryDetails);
            }
        }

        /// <summary>
        /// Always raises PropertyChanged, even for an unchanged value. The value is derived by
        /// CalculateExchangeDifference and is not stored on the entity.
        /// </summary>
        public decimal? ExchangeDifferenceAmount
        {
            get { return _exchangeDifferenceAmount; }
            set
            {
                _exchangeDifferenceAmount = value;
                RaisePropertyChanged(() => ExchangeDifferenceAmount);
            }
        }
    }
}
