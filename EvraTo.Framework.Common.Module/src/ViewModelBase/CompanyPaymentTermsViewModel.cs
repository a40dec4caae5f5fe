/*
 * Wraps a CompanyPaymentTerms entity for data binding: each entity-backed property reads from the
 * wrapped Entity and, on set, writes through and raises PropertyChanged, marking the wrapper dirty
 * through AddConditionalIsDirty only when the stored value actually changes. Construction runs
 * OnInitialised, which copies the entity's CopIsOnHold into the separate IsCompanyOnHold flag and
 * then registers the validation rules. Those rules require the hold start date and hold reason
 * while IsCompanyOnHold is true, check two email fields against one shared case-insensitive
 * pattern, and always require SupplierInvoiceMethodId. Changing CopIsOnHold to false clears the
 * hold start date and reason through their own setters.
 */
using System;
using System.Text.RegularExpressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanyPaymentTermsViewModel : BaseEntityWrapper<CompanyPaymentTerms>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyPaymentTermsViewModel(CompanyPaymentTerms entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyPaymentTermsViewModel(CompanyPaymentTerms entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has taken the entity, so the
            // CopIsOnHold read inside it sees the passed entity's value; the new-entity
            // constructor further down makes the same call.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyPaymentTermsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Backing field for IsCompanyOnHold, which the hold validation rules read. It is set from
        /// CopIsOnHold only in OnInitialised and through the IsCompanyOnHold setter; later changes
        /// to CopIsOnHold in this class do not update it. It defaults to false, so an entity whose
        /// CopIsOnHold is null starts as not on hold.
        /// </summary>
        private bool _isCompanyOnHold;

        public CompanyPaymentTermsTypes.Company Company
        {
            get
            {
                return this.Entity != null ? this.Entity.Company : null;
            }
            set
            {
                // With no entity the setter returns at once: nothing is stored, nothing is marked
                // dirty and no change notification is raised. Every entity-backed setter in this
                // class opens with the same guard.
                if (this.Entity == null)
                    return;
                // object.Equals treats two nulls as equal and otherwise defers to the stored
                // value's own Equals, so assigning the value already held (for example null over
                // null) skips both the write and the dirty mark.
                if (!object.Equals(this.Entity.Company, value))
                {
                    this.Entity.Company = value;
                    this.AddConditionalIsDirty();
                }
                // The notification is raised even when the value did not change, so bound views
                // refresh on every assignment; only the dirty mark depends on a real change.
                this.RaisePropertyChanged<CompanyPaymentTermsTypes.Company>((() => this.Company));
            }
        }

        public string CompanyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CompanyId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CompanyId, value))
                {
                    this.Entity.CompanyId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CompanyId));
            }
        }

        public Decimal? CopCreditLimit
        {
            get
            {
                // new Decimal?() is the null decimal, so a wrapper with no entity reads as having
                // no credit limit rather than a limit of zero.
                return this.Entity != null ? this.Entity.CopCreditLimit : new Decimal?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                // Nullable values are boxed for object.Equals, and a null nullable boxes to null,
                // so null over null counts as unchanged; 5000m over 5000.00m is also unchanged
                // because decimal equality ignores trailing zeros.
                if (!object.Equals(this.Entity.CopCreditLimit, value))
                {
                    this.Entity.CopCreditLimit = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((() => this.CopCreditLimit));
            }
        }

        public string CopId
        {
            get
            {
                return this.Entity != null ? this.Entity.CopId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CopId, value))
                {
                    this.Entity.CopId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CopId));
            }
        }

        public bool? CopIsOnHold
        {
            get
            {
                return this.Entity != null ? this.Entity.CopIsOnHold : new bool?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CopIsOnHold, value))
                {
                    this.Entity.CopIsOnHold = value;
                    this.AddConditionalIsDirty();
                    // OnCopIsOnHoldChanged runs only on a real change and after the new value is
                    // written, so it sees the new value; any resets it makes raise their own
                    // notifications before this property's PropertyChanged below.
                    this.OnCopIsOnHoldChanged();
                }
                this.RaisePropertyChanged<bool?>((() => this.CopIsOnHold));
            }
        }

        public int? CopPaymentDays
        {
            get
            {
                return this.Entity != null ? this.Entity.CopPaymentDays : new int?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CopPaymentDays, value))
                {
                    this.Entity.CopPaymentDays = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int?>((() => this.CopPaymentDays));
            }
        }

        /// <summary>
        /// No format check happens in this setter; the value is stored as given, and the email rule
        /// from AddValidationRules reports a malformed address.
        /// </summary>
        public string CopSalesInvoiceEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.CopSalesInvoiceEmail : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CopSalesInvoiceEmail, value))
                {
                    this.Entity.CopSalesInvoiceEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CopSalesInvoiceEmail));
            }
        }

        /// <summary>
        /// OnCopIsOnHoldChanged sets this to null when CopIsOnHold turns false, and a validation
        /// rule requires it while IsCompanyOnHold is true.
        /// </summary>
        public DateTime? CopStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.CopStartDate : new DateTime?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CopStartDate, value))
                {
                    this.Entity.CopStartDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>((() => this.CopStartDate));
            }
        }

        public string CountryId
        {
            get
            {
                return this.Entity != null ? this.Entity.CountryId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CountryId, value))
                {
                    this.Entity.CountryId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CountryId));
            }
        }

        /// <summary>
        /// Kept apart from CopPaymentDays; no code in this class links the two values or checks one
        /// against the other.
        /// </summary>
        public int? CreditDays
        {
            get
            {
                return this.Entity != null ? this.Entity.CreditDays : new int?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CreditDays, value))
                {
                    this.Entity.CreditDays = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int?>((() => this.CreditDays));
            }
        }

        public string LocationCode
        {
            get
            {
                return this.Entity != null ? this.Entity.LocationCode : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.LocationCode, value))
                {
                    this.Entity.LocationCode = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.LocationCode));
            }
        }

        /// <summary>
        /// OnCopIsOnHoldChanged sets this to null when CopIsOnHold turns false; while
        /// IsCompanyOnHold is true, the validation rule rejects null here.
        /// </summary>
        public string PatIdHoldReason
        {
            get
            {
                return this.Entity != null ? this.Entity.PatIdHoldReason : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PatIdHoldReason, value))
                {
                    this.Entity.PatIdHoldReason = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PatIdHoldReason));
            }
        }

        public string PayeeAddress
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeAddress : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeAddress, value))
                {
                    this.Entity.PayeeAddress = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeAddress));
            }
        }

        public string PayeeEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeEmail : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeEmail, value))
                {
                    this.Entity.PayeeEmail = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeEmail));
            }
        }

        public string PayeeFax
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeFax : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeFax, value))
                {
                    this.Entity.PayeeFax = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeFax));
            }
        }

        public string PayeeName
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeName : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeName, value))
                {
                    this.Entity.PayeeName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeName));
            }
        }

        public string PayeePostCode
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeePostCode : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeePostCode, value))
                {
                    this.Entity.PayeePostCode = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeePostCode));
            }
        }

        public string PayeeState
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeState : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeState, value))
                {
                    this.Entity.PayeeState = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeState));
            }
        }

        public string PayeeTown
        {
            get
            {
                return this.Entity != null ? this.Entity.PayeeTown : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PayeeTown, value))
                {
                    this.Entity.PayeeTown = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PayeeTown));
            }
        }

        public string PreferredCommunication
        {
            get
            {
                return this.Entity != null ? this.Entity.PreferredCommunication : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PreferredCommunication, value))
                {
                    this.Entity.PreferredCommunication = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PreferredCommunication));
            }
        }

        public string ChdDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.ChdDesc : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ChdDesc, value))
                {
                    this.Entity.ChdDesc = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.ChdDesc));
            }
        }

        public string ChhId
        {
            get
            {
                return this.Entity != null ? this.Entity.ChhId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ChhId, value))
                {
                    this.Entity.ChhId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.ChhId));
            }
        }

        public Decimal? ExpectedMonthlyBilling
        {
            get
            {
                return this.Entity != null ? this.Entity.ExpectedMonthlyBilling : new Decimal?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ExpectedMonthlyBilling, value))
                {
                    this.Entity.ExpectedMonthlyBilling = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((() => this.ExpectedMonthlyBilling));
            }
        }

        public Decimal? ProjectValue
        {
            get
            {
                return this.Entity != null ? this.Entity.ProjectValue : new Decimal?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ProjectValue, value))
                {
                    this.Entity.ProjectValue = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((() => this.ProjectValue));
            }
        }

        /// <summary>
        /// A nullable decimal, so fractional values such as 2.5 are stored as given; nothing here
        /// rounds or range-checks it.
        /// </summary>
        public Decimal? YearsInBusiness
        {
            get
            {
                return this.Entity != null ? this.Entity.YearsInBusiness : new Decimal?();
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.YearsInBusiness, value))
                {
                    this.Entity.YearsInBusiness = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<Decimal?>((() => this.YearsInBusiness));
            }
        }

        public string Hfmc1ShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.Hfmc1ShortCode : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.Hfmc1ShortCode, value))
                {
                    this.Entity.Hfmc1ShortCode = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.Hfmc1ShortCode));
            }
        }

        public string Hfmc1Desc
        {
            get
            {
                return this.Entity != null ? this.Entity.Hfmc1Desc : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.Hfmc1Desc, value))
                {
                    this.Entity.Hfmc1Desc = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.Hfmc1Desc));
            }
        }

        public string Hfmc3ShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.Hfmc3ShortCode : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.Hfmc3ShortCode, value))
                {
                    this.Entity.Hfmc3ShortCode = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.Hfmc3ShortCode));
            }
        }

        public string Hfmc3Desc
        {
            get
            {
                return this.Entity != null ? this.Entity.Hfmc3Desc : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.Hfmc3Desc, value))
                {
                    this.Entity.Hfmc3Desc = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.Hfmc3Desc));
            }
        }

        public string SupplierInvoiceMethodId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierInvoiceMethodId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.SupplierInvoiceMethodId, value))
                {
                    this.Entity.SupplierInvoiceMethodId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.SupplierInvoiceMethodId));
            }
        }

        /// <summary>
        /// Unlike the nullable properties, this plain bool is compared with != and reads false when
        /// there is no entity, so a missing entity and an inactive flag look the same to a binding.
        /// </summary>
        public bool IsCASActive
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCASActive : false;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (this.Entity.IsCASActive != value)
                {
                    this.Entity.IsCASActive = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<bool>((() => this.IsCASActive));
            }
        }

        /// <summary>
        /// Each instance creates this one pattern, and both email rules share it. The ^ and $
        /// anchors require the whole value to match, and IgnoreCase lets capital letters pass
        /// classes written in lower case. Blank input never reaches the pattern, because both rules
        /// test IsNullOrWhiteSpace first.
        /// </summary>
        private readonly Regex _emailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Creates a wrapper around a fresh CompanyPaymentTerms, passing true where the
        /// existing-entity constructors pass false, and then runs the same OnInitialised step as
        /// they do.
        /// </summary>
        public CompanyPaymentTermsViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new CompanyPaymentTerms(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        private void OnInitialised()
        {
            // The flag is copied only when CopIsOnHold has a value; for null the field keeps its
            // false default and no notification is raised. Example: CopIsOnHold true gives
            // IsCompanyOnHold true, and CopIsOnHold false stores false and still raises the
            // change.
            if (this.CopIsOnHold.HasValue && this.CopIsOnHold.HasValue)
            {
                this._isCompanyOnHold = this.CopIsOnHold.Value;
                this.RaisePropertyChanged<bool>((() => this.IsCompanyOnHold));
            }
            // The rules are registered after the flag is set, and each rule reads IsCompanyOnHold
            // when it is evaluated, not when it is registered.
            this.AddValidationRules();
        }

        /// <summary>
        /// Reacts to a real change of CopIsOnHold. When the new value is false, it clears the hold
        /// start date and the hold reason; a change to true or to null leaves both untouched.
        /// Example: true to false clears both, and null to true changes nothing.
        /// </summary>
        private void OnCopIsOnHoldChanged()
        {
            bool? isOnHold;
            int holdLifted;
            if (this.CopIsOnHold.HasValue)
            {
                isOnHold = this.CopIsOnHold;
                // holdLifted is 1 only when CopIsOnHold holds false; true and null both give 0.
                holdLifted = !isOnHold.Value ? 1 : 0;
            }
            else
                holdLifted = 0;
            if (holdLifted == 0)
                return;
            // Both resets go through the public setters, so each one marks the wrapper dirty only
            // if it held a value, and each raises its own PropertyChanged.
            this.CopStartDate = new DateTime?();
            this.PatIdHoldReason = null;
        }

        /// <summary>
        /// Each rule is a lambda that reads current values when validation runs. The two hold rules
        /// return string.Empty when the value is valid, and the other three return null.
        /// </summary>
        private void AddValidationRules()
        {
            // Example: with IsCompanyOnHold true and CopStartDate null, this returns the error;
            // once IsCompanyOnHold is false, the date may be empty.
            this.AddPropertyValidation<DateTime?>((() => this.CopStartDate), () => this.IsCompanyOnHold && !this.CopStartDate.HasValue ? "Start date cannot be blank." : string.Empty);
            // Only null fails here: an empty or whitespace-only reason passes, unlike the
            // SupplierInvoiceMethodId rule below, which also rejects those.
            this.AddPropertyValidation<string>((() => this.PatIdHoldReason), () => this.IsCompanyOnHold && this.PatIdHoldReason == null ? "Reason cannot be blank." : string.Empty);
            this.AddPropertyValidation<string>((() => this.CopSalesInvoiceEmail), () =>
            {
                // An empty or whitespace-only address counts as not given and passes; any other
                // text must match the whole pattern or gets the error message.
                return !string.IsNullOrWhiteSpace(this.CopSalesInvoiceEmail) && !this._emailRegex.IsMatch(this.CopSalesInvoiceEmail) ? "Entered email address is invalid." : null;
            });
            this.AddPropertyValidation<string>((() => this.PayeeEmail), () =>
            {
                return !string.IsNullOrWhiteSpace(this.PayeeEmail) && !this._emailRegex.IsMatch(this.PayeeEmail) ? "Entered email address is invalid." : null;
            });
            // Required whatever the hold state: null, empty and whitespace-only values all fail.
            this.AddPropertyValidation<string>((() => this.SupplierInvoiceMethodId), () => string.IsNullOrWhiteSpace(this.SupplierInvoiceMethodId) ? "SupplierInvoiceMethodId cannot be blank." : null);
        }

        /// <summary>
        /// Not stored on the entity, so setting it neither marks the wrapper dirty nor changes
        /// CopIsOnHold; it only changes which hold fields the rules require. The setter raises
        /// PropertyChanged even when the value is the same.
        /// </summary>
        public bool IsCompanyOnHold
        {
            get { return _isCompanyOnHold; }
            set
            {
                _isCompanyOnHold = value;
                RaisePropertyChanged(() => IsCompanyOnHold);
            }
        }
    }
}
