/*
 * Wraps an AccountingCompanyBankDetail entity for data binding: each property reads straight from
 * the wrapped entity and writes back to it, and a setter that changes a value calls
 * AddConditionalIsDirty before raising a change notification. None of the entity-backed properties
 * keeps its own copy of the data; the only field declared here is the electronic-payment flag.
 * Every constructor ends by calling OnInitialised, which derives that flag from the entity's
 * InvoicePaymentTypeId, so the flag reflects the entity as it stood at construction. The
 * constructors differ in where the entity comes from and in the flags they hand to
 * BaseEntityWrapper.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccountingCompanyBankDetailViewModel : BaseEntityWrapper<AccountingCompanyBankDetail>
    {
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty fixed at true, so
        /// callers that omit the flag get that setting.
        /// </summary>
        public AccountingCompanyBankDetailViewModel(AccountingCompanyBankDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a caller-supplied entity and passes false as the third base flag, where the
        /// constructor that builds a new entity passes true; the fifth flag is true in both.
        /// </summary>
        public AccountingCompanyBankDetailViewModel(AccountingCompanyBankDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so Entity is already set when
            // OnInitialised reads it to seed the electronic-payment flag.
            OnInitialised();
        }

        /// <summary>
        /// Backing field for IsElectronicPaymentMode and the only value here not held on the
        /// entity, so changing it never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isElectronicPaymentMode;
        /// <summary>
        /// Every entity-backed property in this class has this shape: the getter yields null when
        /// no entity is wrapped, and the setter does nothing at all on a null entity, not even a
        /// notification. With an entity present, the value is written and AddConditionalIsDirty
        /// called only when static object.Equals finds it different. Equals treats null and an
        /// empty string as different, so replacing a null field with "" counts as a change.
        /// </summary>
        public string CurrencyId
        {
            get { return base.Entity?.CurrencyId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.CurrencyId, value))
                    { base.Entity.CurrencyId = value; AddConditionalIsDirty(); }
                    // Raised even when the value was unchanged, so re-assigning "EUR" over a
                    // stored "EUR" notifies bindings without marking anything dirty.
                    RaisePropertyChanged(() => CurrencyId);
                }

            }
        }
        public string BankAccountNo
        {
            get { return base.Entity?.BankAccountNo; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankAccountNo, value))
                    { base.Entity.BankAccountNo = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankAccountNo);
                }

            }
        }
        public string BankName
        {
            get { return base.Entity?.BankName; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankName, value))
                    { base.Entity.BankName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankName);
                }

            }
        }
        public string BankAddress
        {
            get { return base.Entity?.BankAddress; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankAddress, value))
                    { base.Entity.BankAddress = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankAddress);
                }

            }
        }
        public string BankTown
        {
            get { return base.Entity?.BankTown; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankTown, value))
                    { base.Entity.BankTown = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankTown);
                }

            }
        }
        public string Country
        {
            get { return base.Entity?.Country; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.Country, value))
                    { base.Entity.Country = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Country);
                }

            }
        }
        public string BankPostCode
        {
            get { return base.Entity?.BankPostCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankPostCode, value))
                    { base.Entity.BankPostCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankPostCode);
                }

            }
        }
        public string Note
        {
            get { return base.Entity?.Note; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.Note, value))
                    { base.Entity.Note = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Note);
                }

            }
        }
        public string Beneficiary
        {
            get { return base.Entity?.Beneficiary; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.Beneficiary, value))
                    { base.Entity.Beneficiary = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Beneficiary);
                }

            }
        }
        public string SortCode
        {
            get { return base.Entity?.SortCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.SortCode, value))
                    { base.Entity.SortCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SortCode);
                }

            }
        }
        public string SwiftCode
        {
            get { return base.Entity?.SwiftCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.SwiftCode, value))
                    { base.Entity.SwiftCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SwiftCode);
                }

            }
        }
        public string BankDesc
        {
            get { return base.Entity?.BankDesc; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankDesc, value))
                    { base.Entity.BankDesc = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankDesc);
                }

            }
        }
        public string ChartDetailAccountNo
        {
            get { return base.Entity?.ChartDetailAccountNo; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.ChartDetailAccountNo, value))
                    { base.Entity.ChartDetailAccountNo = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ChartDetailAccountNo);
                }

            }
        }
        public string AccountDesc
        {
            get { return base.Entity?.AccountDesc; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.AccountDesc, value))
                    { base.Entity.AccountDesc = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => AccountDesc);
                }

            }
        }
        /// <summary>
        /// Nullable and plain value properties use a conditional rather than ?. in the getter and
        /// return the type's default with no entity. Both sides are boxed for Equals and decimal
        /// equality ignores scale, so assigning 10.00m over a stored 10.0m is not a change: the
        /// entity keeps 10.0m, nothing is marked dirty, yet the notification still fires.
        /// </summary>
        public decimal? BankBalance
        {
            get { return base.Entity == null ? default(decimal?) : base.Entity.BankBalance; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankBalance, value))
                    { base.Entity.BankBalance = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankBalance);
                }

            }
        }
        public string BankId
        {
            get { return base.Entity?.BankId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankId, value))
                    { base.Entity.BankId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankId);
                }

            }
        }
        public string InvoicePaymentType
        {
            get { return base.Entity?.InvoicePaymentType; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.InvoicePaymentType, value))
                    { base.Entity.InvoicePaymentType = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => InvoicePaymentType);
                }

            }
        }
        public string PayFunctionDesc
        {
            get { return base.Entity?.PayFunctionDesc; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PayFunctionDesc, value))
                    { base.Entity.PayFunctionDesc = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PayFunctionDesc);
                }

            }
        }
        /// <summary>
        /// With no entity the getter returns false, the same as an entity whose flag is false, so
        /// the two cases can't be told apart through this property.
        /// </summary>
        public bool IsDefaultBank
        {
            get { return base.Entity == null ? default(bool) : base.Entity.IsDefaultBank; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IsDefaultBank, value))
                    { base.Entity.IsDefaultBank = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsDefaultBank);
                }

            }
        }
        public string CmpId
        {
            get { return base.Entity?.CmpId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.CmpId, value))
                    { base.Entity.CmpId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CmpId);
                }

            }
        }
        /// <summary>
        /// Held as its own entity field; nothing here recalculates it when BankBalance or
        /// CurrencyId changes.
        /// </summary>
        public decimal? BankBalanceConvertedAmount
        {
            get { return base.Entity == null ? default(decimal?) : base.Entity.BankBalanceConvertedAmount; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BankBalanceConvertedAmount, value))
                    { base.Entity.BankBalanceConvertedAmount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BankBalanceConvertedAmount);
                }

            }
        }
        public string SupplierBankCountryCode
        {
            get { return base.Entity?.SupplierBankCountryCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.SupplierBankCountryCode, value))
                    { base.Entity.SupplierBankCountryCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SupplierBankCountryCode);
                }

            }
        }
        /// <summary>
        /// Independent of CurrencyId; setting this flag neither checks nor adjusts the currency.
        /// </summary>
        public bool IsMultiCurrencyAccount
        {
            get { return base.Entity == null ? default(bool) : base.Entity.IsMultiCurrencyAccount; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IsMultiCurrencyAccount, value))
                    { base.Entity.IsMultiCurrencyAccount = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsMultiCurrencyAccount);
                }

            }
        }
        public string BadIban
        {
            get { return base.Entity?.BadIban; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.BadIban, value))
                    { base.Entity.BadIban = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => BadIban);
                }

            }
        }
        /// <summary>
        /// The electronic-payment flag is derived from this value only in OnInitialised, so setting
        /// this property later leaves IsElectronicPaymentMode as it was.
        /// </summary>
        public string InvoicePaymentTypeId
        {
            get { return base.Entity?.InvoicePaymentTypeId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.InvoicePaymentTypeId, value))
                    { base.Entity.InvoicePaymentTypeId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => InvoicePaymentTypeId);
                }

            }
        }
        /// <summary>
        /// Null and 0 are distinct here: Equals(null, 0) is false, so assigning 0 over a null
        /// status writes it and marks the wrapper dirty.
        /// </summary>
        public int? AccVerificationStatus
        {
            get { return base.Entity == null ? default(int?) : base.Entity.AccVerificationStatus; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.AccVerificationStatus, value))
                    { base.Entity.AccVerificationStatus = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => AccVerificationStatus);
                }

            }
        }
        /// <summary>
        /// Kept alongside Country and SupplierBankCountryCode as separate entity fields; setting
        /// any one of them leaves the others untouched.
        /// </summary>
        public string CountryIsoA2
        {
            get { return base.Entity?.CountryIsoA2; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.CountryIsoA2, value))
                    { base.Entity.CountryIsoA2 = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CountryIsoA2);
                }

            }
        }
        public string PpcId
        {
            get { return base.Entity?.PpcId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PpcId, value))
                    { base.Entity.PpcId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PpcId);
                }

            }
        }
        public string IBANRequestHistoryId
        {
            get { return base.Entity?.IBANRequestHistoryId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IBANRequestHistoryId, value))
                    { base.Entity.IBANRequestHistoryId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IBANRequestHistoryId);
                }

            }
        }
        /// <summary>
        /// The status id and IBANValidationStatusName are stored separately, so changing one does
        /// not look up or update the other.
        /// </summary>
        public string IBANValidationStatusID
        {
            get { return base.Entity?.IBANValidationStatusID; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IBANValidationStatusID, value))
                    { base.Entity.IBANValidationStatusID = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IBANValidationStatusID);
                }

            }
        }

        public string IBANValidationStatusName
        {
            get { return base.Entity?.IBANValidationStatusName; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IBANValidationStatusName, value))
                    { base.Entity.IBANValidationStatusName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IBANValidationStatusName);
                }

            }
        }

        public string PurposeCode
        {
            get { return base.Entity?.PurposeCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.PurposeCode, value))
                    { base.Entity.PurposeCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PurposeCode);
                }

            }
        }
        public bool IsMaskIbanDetail
        {
            get { return base.Entity == null ? default(bool) : base.Entity.IsMaskIbanDetail; }
            set
            {
                if (base.Entity != null)
                {
                    if (!Equals(base.Entity.IsMaskIbanDetail, value))
                    { base.Entity.IsMaskIbanDetail = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => IsMaskIbanDetail);
                }

            }
        }

        /// <summary>
        /// Builds a fresh AccountingCompanyBankDetail instead of taking one, and passes true as the
        /// third base flag while forwarding isStartMarkingDirty.
        /// </summary>
        public AccountingCompanyBankDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountingCompanyBankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Seeds the electronic-payment flag from the entity, then notifies bindings. The flag is
        /// assigned only when InvoicePaymentTypeId has non-whitespace text; for a null, empty or
        /// blank id the field keeps its current value, which at construction is false.
        /// </summary>
        void OnInitialised()
        {
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.InvoicePaymentTypeId))
            {
                // Exact, case-sensitive string comparison against the key EnumsHelper returns for
                // Electronic_Payment; any other id, including one differing only in case or
                // surrounding spaces, gives false.
                _isElectronicPaymentMode = Entity.InvoicePaymentTypeId == EnumsHelper.GetKeyValue(InvoicePaymentTypeEnum.Electronic_Payment);
            }
            // Raised unconditionally, including when the id was blank and the field was left
            // alone, so bindings pick up the initial value.
            RaisePropertyChanged(() => IsElectronicPaymentMode);
        }

        /// <summary>
        /// Unlike the entity-backed properties, this reads and writes only the local field and
        /// works the same whether or not an entity is wrapped.
        /// </summary>
        public bool IsElectronicPaymentMode
        {
            get { return _isElectronicPaymentMode; }
            set
            {
                // No equality check, so assigning the current value still raises a notification.
                _isElectronicPaymentMode = value;
                RaisePropertyChanged(() => IsElectronicPaymentMode);
            }
        }
    }
}
