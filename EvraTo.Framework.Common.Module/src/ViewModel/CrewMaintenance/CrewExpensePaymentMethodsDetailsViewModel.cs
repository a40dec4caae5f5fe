/*
 * Holds display details for one crew expense payment method: its id and type, plus three separate
 * field sets for a payment card, an allotment bank account and portage bills. Each property reads
 * its private field and writes through BaseViewModel's Set with a property expression, so
 * notification is handled by the base class. All three sets exist at once; nothing here clears or
 * hides one set based on PaymentMethodType, so callers decide which set applies. The view model
 * takes an INavigationContext at construction and passes it straight to the base class.
 */
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance
{
    /// <summary>
    /// Represents the crew expense payment methods details view model.
    /// </summary>
    public class CrewExpensePaymentMethodsDetailsViewModel : BaseViewModel
    {
        #region Constructors
        /// <summary>
        /// The only constructor, so a navigation context must be supplied; it is handed to the
        /// BaseViewModel constructor and no other setup happens here.
        /// </summary>
        public CrewExpensePaymentMethodsDetailsViewModel(INavigationContext context) : base(context) { }
        #endregion

        #region Private Members
        /// <summary>
        /// Backing fields: strings start as null and bools as false until a setter runs.
        /// </summary>
        private string _expensePaymentMethodId;
        /// <summary>
        /// An enum field starts at the enum's zero value, whatever member that is, until
        /// PaymentMethodType is set.
        /// </summary>
        private CrewExpensePaymentTypeEnum _paymentMethodType;
        private bool _isExpenseTypePaymentMethod;
        private string _paymentCardBankName;
        private bool _isPaymentCardActive;
        private string _paymentCardOwnerName;
        private string _paymentCardRegistrationStatusDescription;
        private string _paymentCardIdentifierTypeDescription;
        private string _paymentCardIdentifierReference;
        private bool _allotmentActive;
        private string _allotmentBankName;
        private string _allotmentAccountNumber;
        private string _allotmentCountry;
        private bool _allotmentIsActive;
        /// <summary>
        /// Nullable, so an unknown salary-account flag (null) stays distinct from a known false.
        /// </summary>
        private bool? _allotmentIsSalaryAccount;
        private string _portageBillsPayName;
        private string _portageBillsClientName;
        private string _portageBillsStatus;
        private string _portageBillsCurrency;
        #endregion

        #region Public Properties
        /// <summary>
        /// Identifier of the payment method as a string; nothing here checks its format or that it
        /// is non-empty.
        /// </summary>
        public string ExpensePaymentMethodId
        {
            get
            {
                return _expensePaymentMethodId;
            }
            set
            {
                Set(() => ExpensePaymentMethodId, ref _expensePaymentMethodId, value);
            }
        }
        /// <summary>
        /// Not linked to IsExpenseTypePaymentMethod; setting one leaves the other untouched, so
        /// callers set each on its own.
        /// </summary>
        public CrewExpensePaymentTypeEnum PaymentMethodType
        {
            get
            {
                return _paymentMethodType;
            }
            set
            {
                Set(() => PaymentMethodType, ref _paymentMethodType, value);
            }
        }
        public bool IsExpenseTypePaymentMethod
        {
            get
            {
                return _isExpenseTypePaymentMethod;
            }
            set
            {
                Set(() => IsExpenseTypePaymentMethod, ref _isExpenseTypePaymentMethod, value);
            }
        }
        /// <summary>
        /// Card details are descriptions and references held as text; none of these setters
        /// validates or formats the value.
        /// </summary>
        public string PaymentCardBankName
        {
            get
            {
                return _paymentCardBankName;
            }
            set
            {
                Set(() => PaymentCardBankName, ref _paymentCardBankName, value);
            }
        }
        /// <summary>
        /// Card active flag; reads false both when the card is inactive and when nothing was ever
        /// assigned.
        /// </summary>
        public bool IsPaymentCardActive
        {
            get
            {
                return _isPaymentCardActive;
            }
            set
            {
                Set(() => IsPaymentCardActive, ref _isPaymentCardActive, value);
            }
        }
        public string PaymentCardOwnerName
        {
            get
            {
                return _paymentCardOwnerName;
            }
            set
            {
                Set(() => PaymentCardOwnerName, ref _paymentCardOwnerName, value);
            }
        }
        public string PaymentCardRegistrationStatusDescription
        {
            get
            {
                return _paymentCardRegistrationStatusDescription;
            }
            set
            {
                Set(() => PaymentCardRegistrationStatusDescription, ref _paymentCardRegistrationStatusDescription, value);
            }
        }
        public string PaymentCardIdentifierTypeDescription
        {
            get
            {
                return _paymentCardIdentifierTypeDescription;
            }
            set
            {
                Set(() => PaymentCardIdentifierTypeDescription, ref _paymentCardIdentifierTypeDescription, value);
            }
        }
        public string PaymentCardIdentifierReference
        {
            get
            {
                return _paymentCardIdentifierReference;
            }
            set
            {
                Set(() => PaymentCardIdentifierReference, ref _paymentCardIdentifierReference, value);
            }
        }
        /// <summary>
        /// AllotmentActive and AllotmentIsActive are two separate flags with separate fields;
        /// setting one never changes the other, so a binding must target the intended name.
        /// </summary>
        public bool AllotmentActive
        {
            get
            {
                return _allotmentActive;
            }
            set
            {
                Set(() => AllotmentActive, ref _allotmentActive, value);
            }                    
        }
        public string AllotmentBankName
        {
            get
            {
                return _allotmentBankName;
            }
            set
            {
                Set(() => AllotmentBankName, ref _allotmentBankName, value);
            }
        }
        /// <summary>
        /// The account number is kept as a string, so leading zeros and separators survive as
        /// given.
        /// </summary>
        public string AllotmentAccountNumber
        {
            get
            {
                return _allotmentAccountNumber;
            }
            set
            {
                Set(() => AllotmentAccountNumber, ref _allotmentAccountNumber, value);
            }
        }
        public string AllotmentCountry
        {
            get
            {
                return _allotmentCountry;
            }
            set
            {
                Set(() => AllotmentCountry, ref _allotmentCountry, value);
            }
        }
        public bool AllotmentIsActive
        {
            get
            {
                return _allotmentIsActive;
            }
            set
            {
                Set(() => AllotmentIsActive, ref _allotmentIsActive, value);
            }
        }
        public bool? AllotmentIsSalaryAccount
        {
            get
            {
                return _allotmentIsSalaryAccount;
            }
            set
            {
                Set(() => AllotmentIsSalaryAccount, ref _allotmentIsSalaryAccount, value);
            }
        }
        /// <summary>
        /// Portage bills data is four plain strings; status and currency are free text here, not
        /// enums.
        /// </summary>
        public string PortageBillsPayName
        {
            get
            {
                return _portageBillsPayName;
            }
            set
            {
                Set(() => PortageBillsPayName, ref _portageBillsPayName, value);
            }
        }
        public string PortageBillsClientName
        {
            get
            {
                return _portageBillsClientName;
            }
            set
            {
                Set(() => PortageBillsClientName, ref _portageBillsClientName, value);
            }
        }
        public string PortageBillsStatus
        {
            get
            {
                return _portageBillsStatus;
            }
            set
            {
                Set(() => PortageBillsStatus, ref _portageBillsStatus, value);
            }
        }
        /// <summary>
        /// Currency text is returned as stored; no conversion or rounding happens in this view
        /// model.
        /// </summary>
        public string PortageBillsCurrency
        {
            get
            {
                return _portageBillsCurrency;
            }
            set
            {
                Set(() => PortageBillsCurrency, ref _portageBillsCurrency, value);
            }
        }
        #endregion
    }
}
