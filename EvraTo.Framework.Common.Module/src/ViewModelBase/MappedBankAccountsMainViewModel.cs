/*
 * Wraps a mapped bank account record for editing, exposing each entity field as a bindable
 * property that writes through to the entity, marks it dirty only on a real change and raises a
 * change notice whenever an entity is present. The two-argument constructor derives the selected
 * payment type and the offered type list from the stored payment key, then starts dirty tracking,
 * computes the country flags and registers the validation rules, in that order. Assigning the
 * payment key first updates the Electronic and Manual flags and, on a real change, recomputes the
 * UK and non-UK flags; assigning the country recomputes the latter too. The validation rules and
 * IsSwiftCodeMandatory read those four flags when they are evaluated, so which fields are required
 * follows the payment type and country currently held.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class MappedBankAccountsMainViewModel : BaseEntityWrapper<MappedBankAccountsMain>
    {
        #region Variables

        /// <summary>
        /// Holds the pairs the payment type picker offers; only the two-argument constructor
        /// assigns it in this class, and it changes afterwards only through PaymentTypeList.
        /// </summary>
        IEnumerable<KeyValuePair<InvoicePaymentTypeEnum, string>> _paymentTypeList;
        /// <summary>
        /// Stays null until the constructor finds a non-blank payment id, so a record built without
        /// one starts with no selection and fails the SelectedPaymentType rule.
        /// </summary>
        InvoicePaymentTypeEnum? _selectedPaymentType;
        bool? _isInvalid;

        /// <summary>
        /// These four flags start false; OnCountryIdChanged sets the country pair,
        /// OnBankPaymentIdChanging sets the payment pair, and the rules and IsSwiftCodeMandatory
        /// read them.
        /// </summary>
        bool _isCountryNonUK;
        bool _isCountryUK;
        bool _isPaymentTypeElectronic;
        bool _isPaymentTypeManual;

        public bool IsItemNew;
        #endregion

        #region Constructors

        /// <summary>
        /// Starts dirty tracking only after the payment type, list and country flags are set, so
        /// setting them up does not mark the record changed.
        /// </summary>
        public MappedBankAccountsMainViewModel(INavigationContext context, MappedBankAccountsMain entity)
           : this(entity, context, false)
        {
            // A null, empty or whitespace-only id counts as having no payment type, so the record
            // is offered the restricted list and SelectedPaymentType stays null.
            if (!string.IsNullOrWhiteSpace(this.BankPaymentId))
            {
                // Maps the stored key back to its enum name and parses it; a key with no matching
                // member makes Parse throw.
                this.SelectedPaymentType = (InvoicePaymentTypeEnum)Enum.Parse(typeof(InvoicePaymentTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoicePaymentTypeEnum), this.BankPaymentId));

                // Only a record already held as AllPaymentType gets the full list, so that value
                // can still be shown; every other record picks from the five usable types.
                if (this.BankPaymentId == EnumsHelper.GetKeyValue(InvoicePaymentTypeEnum.AllPaymentType))
                {
                    // The unfiltered source still contains AllPaymentType, so the selection parsed
                    // above has a matching entry for the picker to show.
                    this.PaymentTypeList = EnumsHelper.GetEnumDataSource<InvoicePaymentTypeEnum>();
                }
                else
                {
                    // Where is deferred, so this filter runs again each time the bound list is
                    // enumerated; the same five-type filter is repeated in the else branch below,
                    // so a change to the offered types must be made in both places.
                    this.PaymentTypeList = EnumsHelper.GetEnumDataSource<InvoicePaymentTypeEnum>()
                                                           .Where(x => x.Key == InvoicePaymentTypeEnum.Cheque
                                                                    || x.Key == InvoicePaymentTypeEnum.REM
                                                                    || x.Key == InvoicePaymentTypeEnum.Electronic
                                                                    || x.Key == InvoicePaymentTypeEnum.Manual
                                                                    || x.Key == InvoicePaymentTypeEnum.DirectDebit);
                }
            }
            else
            {
                // A record with no payment id, such as a new one, gets the same five types as a
                // stored record whose key is anything other than AllPaymentType.
                this.PaymentTypeList = EnumsHelper.GetEnumDataSource<InvoicePaymentTypeEnum>()
                                                           .Where(x => x.Key == InvoicePaymentTypeEnum.Cheque
                                                                    || x.Key == InvoicePaymentTypeEnum.REM
                                                                    || x.Key == InvoicePaymentTypeEnum.Electronic
                                                                    || x.Key == InvoicePaymentTypeEnum.Manual
                                                                    || x.Key == InvoicePaymentTypeEnum.DirectDebit);
            }

            // The flag and rule setup that follow write no entity field, so doing them after this
            // call still leaves a freshly loaded record unmarked.
            this.SetStartMarkDirty();
            // Runs once here because CountryId comes from the entity without its setter, which is
            // what normally sets the UK flags.
            this.OnCountryIdChanged();
            // Each rule is a lambda that reads the current values and flags when validation runs,
            // not when it is added, so later changes to payment type or country change what is
            // required.
            this.AddValidationRules();
        }
        #endregion

        #region Validation Rules

        /// <summary>
        /// Rules for address, country, town and beneficiary apply to every payment type except
        /// Manual.
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule returns null for a valid value and a message otherwise; the bank name is
            // required for every payment type, Manual included.
            this.AddPropertyValidation(() => this.Name,() =>
            {
                if (string.IsNullOrWhiteSpace(this.Name))
                    return "Bank name is missing.";

                return null;
            });
            // With the Manual key stored, an empty address passes; with any other key, or none,
            // the same empty address fails.
            this.AddPropertyValidation(() => this.Address, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Address) && !this.IsPaymentTypeManual)
                    return "Address is missing.";

                return null;
            });
            this.AddPropertyValidation(() => this.CountryId,() =>
            {
                // A blank country also leaves both country flags false, so the sort code rule and
                // the country part of the Swift code rule then require nothing.
                if (string.IsNullOrWhiteSpace(this.CountryId) && !this.IsPaymentTypeManual)
                    return "Country is missing.";

                return null;
            });
            this.AddPropertyValidation(() => this.Town,() =>
            {
                if (string.IsNullOrWhiteSpace(this.Town) && !this.IsPaymentTypeManual)
                    return "Town is missing.";

                return null;
            });
            // The beneficiary account number and name carry the same Manual exemption as address,
            // country and town.
            this.AddPropertyValidation(() => this.BenificiaryAccountNumber,() =>
            {
                if (string.IsNullOrWhiteSpace(this.BenificiaryAccountNumber) && !this.IsPaymentTypeManual)
                    return "Beneficiary account number is missing.";

                return null;
            });
            this.AddPropertyValidation(() => this.BenificiaryName,() =>
            {
                if (string.IsNullOrWhiteSpace(this.BenificiaryName) && !this.IsPaymentTypeManual)
                    return "Beneficiary name is missing.";

                return null;
            });
            // Reads IsPaymentTypeManual, which is true only when BankPaymentId holds the Manual
            // key, so in practice this fires on any empty id.
            this.AddPropertyValidation(() => this.BankPaymentId,() =>
            {
                if (string.IsNullOrWhiteSpace(this.BankPaymentId) && !this.IsPaymentTypeManual)
                    return "Payment type is missing.";

                return null;
            });
            // Swift code is needed for Electronic payments anywhere, and for any non-Manual
            // payment outside the UK. A UK cheque, for example, needs a sort code and no Swift
            // code.
            this.AddPropertyValidation(() => this.SwiftCode,() =>
            {
                // Worked cases: CountryId "FRA" with a cheque key and an empty Swift code fails
                // through the non-UK branch; "GBR" with the Electronic key fails through the
                // Electronic branch; "FRA" with the Manual key passes.
                if (string.IsNullOrWhiteSpace(this.SwiftCode) && (this.IsPaymentTypeElectronic || (this.IsCountryNonUK && !this.IsPaymentTypeManual)))
                    return "Swift code is missing.";

                return null;
            });
            // IsCountryUK is true only for the exact code "GBR"; any other spelling or case counts
            // as non-UK.
            this.AddPropertyValidation(() => this.SortCode,() =>
            {
                // With "GBR", a cheque key and an empty sort code this fails; with the Manual key
                // OnCountryIdChanged clears IsCountryUK, so the same empty sort code passes.
                if (string.IsNullOrWhiteSpace(this.SortCode) && this.IsCountryUK && !this.IsPaymentTypeManual)
                    return "Sort code is missing.";

                return null;
            });

            // Checks the enum selection and not the stored key string, so both can report "Payment
            // type is missing." at once.
            this.AddPropertyValidation(() => this.SelectedPaymentType,() =>
            {
                // The BankPaymentId setter does not update SelectedPaymentType, so this rule
                // tracks the selection property alone.
                if (this.SelectedPaymentType == null)
                    return "Payment type is missing.";

                return null;
            });
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property below follows one pattern: the getter returns null or the
        /// type default when there is no entity, the setter does nothing without an entity, and the
        /// entity write plus AddConditionalIsDirty happen only when the value differs.
        /// </summary>
        public string AccountCompanyId
        {
            get { return this.Entity != null ? this.Entity.AccountCompanyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on strings compares by ordinal value, so writing "" over null,
                    // or "abc" over "ABC", counts as a change and marks the record dirty.
                    if (!object.Equals(this.Entity.AccountCompanyId, value))
                    {
                        this.Entity.AccountCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCompanyId);
                }
            }
        }
        public string Address
        {
            get { return this.Entity != null ? this.Entity.Address : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Address, value))
                    {
                        this.Entity.Address = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Address);
                }
            }
        }
        public string BadId
        {
            get { return this.Entity != null ? this.Entity.BadId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BadId, value))
                    {
                        this.Entity.BadId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BadId);
                }
            }
        }

        /// <summary>
        /// The payment type flags are updated before the equality check, so assigning the same key
        /// again still refreshes them.
        /// </summary>
        public string BankPaymentId
        {
            // With no entity this returns null, which OnCountryIdChanged treats as not Manual.
            get { return this.Entity != null ? this.Entity.BankPaymentId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Gets value by ref so it could alter the value before storing; the body shown
                    // only reads it.
                    this.OnBankPaymentIdChanging(ref value);

                    // Compared after the changing hook, so the value checked and stored is
                    // whatever the hook left in value.
                    if (!object.Equals(this.Entity.BankPaymentId, value))
                    {
                        this.Entity.BankPaymentId = value;
                        this.AddConditionalIsDirty();
                        // Recomputes the country flags because they depend on whether the new key
                        // is Manual; for example, switching from a cheque key to the Manual key
                        // with CountryId "GBR" clears IsCountryUK, so the sort code stops being
                        // required.
                        this.OnCountryIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.BankPaymentId);
                }
            }
        }

        public string BenificiaryAccountNumber
        {
            get { return this.Entity != null ? this.Entity.BenificiaryAccountNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BenificiaryAccountNumber, value))
                    {
                        this.Entity.BenificiaryAccountNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BenificiaryAccountNumber);
                }
            }
        }
        public string BenificiaryName
        {
            get { return this.Entity != null ? this.Entity.BenificiaryName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BenificiaryName, value))
                    {
                        this.Entity.BenificiaryName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BenificiaryName);
                }
            }
        }

        /// <summary>
        /// A change of country recomputes the UK flags; a change of payment type does too, so they
        /// reflect the payment type currently held.
        /// </summary>
        public string CountryId
        {
            get { return this.Entity != null ? this.Entity.CountryId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                        // Runs only on a real change, so assigning the same country again raises
                        // CountryId but not IsSwiftCodeMandatory.
                        this.OnCountryIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string CurrencyId
        {
            get { return this.Entity != null ? this.Entity.CurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        public string Description
        {
            get { return this.Entity != null ? this.Entity.Description : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string Iban
        {
            get { return this.Entity != null ? this.Entity.Iban : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Iban, value))
                    {
                        this.Entity.Iban = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Iban);
                }
            }
        }
        public string Name
        {
            get { return this.Entity != null ? this.Entity.Name : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public string OtherDetails
        {
            get { return this.Entity != null ? this.Entity.OtherDetails : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OtherDetails, value))
                    {
                        this.Entity.OtherDetails = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OtherDetails);
                }
            }
        }
        public string PostCode
        {
            get { return this.Entity != null ? this.Entity.PostCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PostCode, value))
                    {
                        this.Entity.PostCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PostCode);
                }
            }
        }

        public string SortCode
        {
            get { return this.Entity != null ? this.Entity.SortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SortCode, value))
                    {
                        this.Entity.SortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SortCode);
                }
            }
        }

        public string State
        {
            get { return this.Entity != null ? this.Entity.State : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.State, value))
                    {
                        this.Entity.State = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.State);
                }
            }
        }
        public string SwiftCode
        {
            get { return this.Entity != null ? this.Entity.SwiftCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SwiftCode, value))
                    {
                        this.Entity.SwiftCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SwiftCode);
                }
            }
        }
        public string Town
        {
            get { return this.Entity != null ? this.Entity.Town : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Town, value))
                    {
                        this.Entity.Town = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Town);
                }
            }
        }

        /// <summary>
        /// Type is a nullable int; object.Equals boxes both sides, so null against null counts as
        /// unchanged while null against 0 counts as a change.
        /// </summary>
        public int? Type
        {
            // default(int?) is null, so without an entity the getter yields null rather than 0.
            get { return this.Entity == null ? default(int?) : this.Entity.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        public string ChartDescription
        {
            get { return this.Entity != null ? this.Entity.ChartDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartDescription, value))
                    {
                        this.Entity.ChartDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartDescription);
                }
            }
        }

        public string ChartDetailId
        {
            get { return this.Entity != null ? this.Entity.ChartDetailId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartDetailId, value))
                    {
                        this.Entity.ChartDetailId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChartDetailId);
                }
            }
        }

        /// <summary>
        /// No validation rule reads BranchCode; among the bank codes only SortCode and SwiftCode
        /// depend on country and payment type.
        /// </summary>
        public string BranchCode
        {
            get { return this.Entity != null ? this.Entity.BranchCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BranchCode, value))
                    {
                        this.Entity.BranchCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BranchCode);
                }
            }
        }

        public string ClientAccId
        {
            get { return this.Entity != null ? this.Entity.ClientAccId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientAccId, value))
                    {
                        this.Entity.ClientAccId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClientAccId);
                }
            }
        }
        #endregion



        #region Private & Protected Methods

        /// <summary>
        /// Electronic and Manual are exclusive; any other key, including null, clears both.
        /// </summary>
        private void OnBankPaymentIdChanging(ref string value)
        {
            // A plain string == is ordinal and case-sensitive, so a key that differs from the
            // Electronic or Manual key only in case falls to the else branch and clears both
            // flags.
            if (value == EnumsHelper.GetKeyValue(InvoicePaymentTypeEnum.Electronic))
            {
                // Each flag setter raises its notice without an equality check, so every
                // BankPaymentId assignment notifies both payment flags.
                this.IsPaymentTypeElectronic = true;
                this.IsPaymentTypeManual = false;
            }
            else if (value == EnumsHelper.GetKeyValue(InvoicePaymentTypeEnum.Manual))
            {
                this.IsPaymentTypeManual = true;
                this.IsPaymentTypeElectronic = false;
            }
            else
            {
                this.IsPaymentTypeManual = false;
                this.IsPaymentTypeElectronic = false;
            }
        }

        /// <summary>
        /// Manual payments clear both country flags, so neither sort code nor Swift code is
        /// required by country.
        /// </summary>
        private void OnCountryIdChanged()
        {
            // A null BankPaymentId is not the Manual key, so a record with no payment type still
            // takes its country flags from CountryId.
            if (this.BankPaymentId != EnumsHelper.GetKeyValue(InvoicePaymentTypeEnum.Manual))
            {
                // The match is exact: "GBR" sets the UK flag, while "gbr" or " GBR" falls to the
                // next branch and counts as non-UK.
                if (this.CountryId == "GBR")
                {
                    this.IsCountryUK = true;
                    this.IsCountryNonUK = false;
                }
                else if (this.CountryId != "GBR" && !string.IsNullOrWhiteSpace(this.CountryId))
                {
                    this.IsCountryUK = false;
                    this.IsCountryNonUK = true;
                }
                else
                {
                    // A null, empty or whitespace country clears both flags, so neither the sort
                    // code nor a country-driven Swift code is required.
                    IsCountryNonUK = false;
                    IsCountryUK = false;
                }
            }
            else
            {
                this.IsCountryNonUK = false;
                this.IsCountryUK = false;
            }

            // Raised on every call because the flags may change while IsSwiftCodeMandatory has no
            // setter of its own to raise it.
            this.RaisePropertyChanged(() => this.IsSwiftCodeMandatory);
        }
        #endregion
        /// <summary>
        /// Reads the fields directly and does not exclude Manual, unlike the Swift code rule; it
        /// depends on OnCountryIdChanged having cleared the non-UK flag for Manual.
        /// </summary>
        public bool IsSwiftCodeMandatory
        {
            // Worked cases: the Electronic key with "GBR" gives true, a cheque key with "FRA"
            // gives true, and a cheque key with "GBR" gives false.
            get { return _isPaymentTypeElectronic || _isCountryNonUK; }
        }
        public InvoicePaymentTypeEnum? SelectedPaymentType
        {
            get { return _selectedPaymentType; }
            set
            {
                // This setter and the flag and list setters below raise their notice without an
                // equality check, so assigning the same value again still notifies.
                _selectedPaymentType = value;
                RaisePropertyChanged(() => SelectedPaymentType);
            }
        }

        public bool IsPaymentTypeManual
        {
            get { return _isPaymentTypeManual; }
            set
            {
                // Writing this directly leaves BankPaymentId unchanged and does not recompute the
                // country flags.
                _isPaymentTypeManual = value;
                RaisePropertyChanged(() => IsPaymentTypeManual);
            }
        }

        public bool IsPaymentTypeElectronic
        {
            get { return _isPaymentTypeElectronic; }
            set
            {
                // IsSwiftCodeMandatory reads this field, but this setter does not raise that
                // property; only OnCountryIdChanged does.
                _isPaymentTypeElectronic = value;
                RaisePropertyChanged(() => IsPaymentTypeElectronic);
            }
        }

        public bool IsCountryNonUK
        {
            get { return _isCountryNonUK; }
            set
            {
                // Like the payment flags, setting this directly does not raise
                // IsSwiftCodeMandatory, though the getter of that property reads this field.
                _isCountryNonUK = value;
                RaisePropertyChanged(() => IsCountryNonUK);
            }
        }

        public bool IsCountryUK
        {
            get { return _isCountryUK; }
            set
            {
                _isCountryUK = value;
                RaisePropertyChanged(() => IsCountryUK);
            }
        }
        public IEnumerable<KeyValuePair<InvoicePaymentTypeEnum, string>> PaymentTypeList
        {
            get { return _paymentTypeList; }
            set
            {
                // The constructor stores an unmaterialised query, so consumers that enumerate it
                // more than once re-run the filter each time.
                _paymentTypeList = value;
                RaisePropertyChanged(() => PaymentTypeList);
            }
        }

        /// <summary>
        /// The third base argument is false for a supplied entity; used alone, this constructor
        /// sets up no payment list, selection, flags or validation rules, which the two-argument
        /// constructor adds.
        /// </summary>
        public MappedBankAccountsMainViewModel(MappedBankAccountsMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
