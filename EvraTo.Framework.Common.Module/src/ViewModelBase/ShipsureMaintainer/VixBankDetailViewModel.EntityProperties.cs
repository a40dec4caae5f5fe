/*
 * Exposes the fields of one bank-detail record to a WPF screen as bindable properties that read
 * straight through to the wrapped entity, so the entity is the only store for them. An edit flows
 * from the binding into a setter, then into the entity, the dirty tracking inherited from
 * BaseEntityWrapper, and a change notification. The CountryCode and Iban setters also call the
 * OnCountryCodeChanged and OnIbanChanged hooks, and Iban runs OnIbanChanging before it compares.
 * Constructors decide whether an entity is passed in or created, whether dirty marking starts at
 * once, and which callbacks are kept. Two flags, IsIbanValidated and IsPurposeCodeAvailable, live
 * only in the view model.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    /// <summary>
    /// Wraps a VixBankDetail entity for editing. Each setter writes to the entity and marks it
    /// dirty only when the value differs. It still raises PropertyChanged whenever an entity is
    /// present, even for an unchanged value. With no entity, setters do nothing and getters return
    /// null.
    /// </summary>
    public partial class VixBankDetailViewModel : BaseEntityWrapper<VixBankDetail>
    {
        #region // Wrapper Properties //

        public string AccountNumber
        {
            get { return Entity?.AccountNumber; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively.
                    // Replacing "GB12" with "gb12" therefore stores the new text and marks the
                    // record dirty, while writing the same text back does neither.
                    if (!object.Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        // Reached only after the entity already holds the new value, and never on
                        // a write that leaves the value unchanged.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality test, so even a write of the same value tells
                    // bound controls to re-read AccountNumber.
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        public string Address
        {
            get { return Entity?.Address; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string BankDetailId
        {
            get { return Entity?.BankDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankDetailId, value))
                    {
                        Entity.BankDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankDetailId);
                }
            }
        }

        public string BankName
        {
            get { return Entity?.BankName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        public string Beneficiary
        {
            get { return Entity?.Beneficiary; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Beneficiary, value))
                    {
                        Entity.Beneficiary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Beneficiary);
                }
            }
        }

        public string Country
        {
            get { return Entity?.Country; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        /// <summary>
        /// CountryCode and Iban are the only setters here with extra hooks. Every other property
        /// stops after storing, marking dirty and notifying.
        /// </summary>
        public string CountryCode
        {
            get { return Entity?.CountryCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change and after the new code is stored, so the
                        // callback receives the new CountryCode rather than the old one.
                        OnCountryCodeChanged();
                    }
                    // The CountryCode notification is raised after OnCountryCodeChanged has
                    // returned, so listeners see any state that the hook changed.
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        public string CurrencyCode
        {
            get { return Entity?.CurrencyCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyCode, value))
                    {
                        Entity.CurrencyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Iban
        {
            get { return Entity?.Iban; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check, so re-entering the same IBAN still
                    // recalculates IsIbanValidated. The value is passed by ref but is not altered
                    // here.
                    OnIbanChanging(ref value);
                    // The ref parameter means both the comparison and the stored value use value
                    // as it stands after OnIbanChanging returns, not necessarily what the binding
                    // passed in.
                    if (!object.Equals(Entity.Iban, value))
                    {
                        Entity.Iban = value;
                        AddConditionalIsDirty();

                        // The IBAN refresh callback fires only when the stored IBAN actually
                        // changed, not on every assignment.
                        OnIbanChanged();
                    }
                    // The Iban notification comes after OnIbanChanging and, on a real change,
                    // OnIbanChanged, so listeners run only once both hooks have finished.
                    RaisePropertyChanged(() => Iban);
                }
            }
        }

        public string PostCode
        {
            get { return Entity?.PostCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostCode, value))
                    {
                        Entity.PostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostCode);
                }
            }
        }

        public string SortCode
        {
            get { return Entity?.SortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortCode, value))
                    {
                        Entity.SortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortCode);
                }
            }
        }

        public string SwiftCode
        {
            get { return Entity?.SwiftCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SwiftCode, value))
                    {
                        Entity.SwiftCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwiftCode);
                }
            }
        }

        public string Town
        {
            get { return Entity?.Town; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string IBANValidationStatusName
        {
            get { return Entity?.IBANValidationStatusName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IBANValidationStatusName, value))
                    {
                        Entity.IBANValidationStatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IBANValidationStatusName);
                }
            }
        }

        /// <summary>
        /// Stored and marked dirty exactly like the editable fields. Nothing in this setter keeps
        /// it in step with IBANValidationStatusName or BankValidationStatus, so each status field
        /// must be assigned on its own.
        /// </summary>
        public string IBANValidationStatusID
        {
            get { return Entity?.IBANValidationStatusID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IBANValidationStatusID, value))
                    {
                        Entity.IBANValidationStatusID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IBANValidationStatusID);
                }
            }
        }

        public string BankValidationStatus
        {
            get { return Entity?.BankValidationStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankValidationStatus, value))
                    {
                        Entity.BankValidationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankValidationStatus);
                }
            }
        }

        public bool DefaultBank
        {
            // A missing entity reads as false rather than throwing.
            get { return Entity?.DefaultBank ?? false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value.
                    // Setting true over true is therefore not a change and leaves the dirty state
                    // alone.
                    if (!object.Equals(Entity.DefaultBank, value))
                    {
                        Entity.DefaultBank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultBank);
                }
            }
        }

        public string PpcId
        {
            get { return Entity?.PpcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }
        
        public string BranchCode
        {
            get { return Entity?.BranchCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BranchCode, value))
                    {
                        Entity.BranchCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BranchCode);
                }
            }
        }

        public string GradsId
        {
            get { return Entity?.GradsId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradsId, value))
                    {
                        Entity.GradsId = value;
                        // AddConditionalIsDirty is called with no argument, so the dirty state
                        // does not record which field changed.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradsId);
                }
            }
        }

        #endregion

        #region // Constructors //

        /// <summary>
        /// Starts marking dirty immediately and wires both the IBAN refresh and the country
        /// callback.
        /// </summary>
        public VixBankDetailViewModel(VixBankDetail entity, INavigationContext context, Action ibanRefresh, Action<string, string> countryChanged)
            : this(entity, context, true, ibanRefresh, countryChanged)
        {
        }

        /// <summary>
        /// This overload has no country callback, so OnInitialised reports no initial country, and
        /// later country changes only clear PpcId.
        /// </summary>
        public VixBankDetailViewModel(VixBankDetail entity, INavigationContext context, bool isStartMarkingDirty, Action ibanRefresh)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs before this constructor stores the IBAN refresh action. The
            // action passed in therefore applies only to edits made after construction.
            OnInitialised();
            _refreshIban = ibanRefresh;
        }

        public VixBankDetailViewModel(VixBankDetail entity, INavigationContext context, bool isStartMarkingDirty, Action ibanRefresh, Action<string, string> countryChanged)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must be assigned before OnInitialised, which calls it with the entity's existing
            // country code and purpose code.
            _onCountryChanged = countryChanged;
            // Unlike the country callback assigned above, the refresh action is stored only after
            // this call returns.
            OnInitialised();
            _refreshIban = ibanRefresh;
        }

        /// <summary>
        /// Resolves to the four-argument overload with a null refresh action. The result marks
        /// dirty from the start and has neither an IBAN refresh nor a country callback.
        /// </summary>
        public VixBankDetailViewModel(VixBankDetail entity, INavigationContext context)
            : this(entity, context, true, null)
        {
        }

        /// <summary>
        /// Chains to the constructor that creates its own empty entity, with dirty marking started
        /// immediately.
        /// </summary>
        public VixBankDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh empty VixBankDetail. No IBAN refresh or country callback is supplied, so
        /// both stay null.
        /// </summary>
        public VixBankDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VixBankDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs against the new VixBankDetail created in the base call. The base
            // call's third argument is true here, but false in the constructors that receive an
            // entity.
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so no validation rules are registered and no IBAN baseline
        /// is taken.
        /// </summary>
        public VixBankDetailViewModel()
        {
        }

        #endregion
        #region // Event Handlers //
        #endregion
        /// <summary>
        /// Kept in the view model rather than in VixBankDetail, so setting it neither writes to the
        /// entity nor calls AddConditionalIsDirty.
        /// </summary>
        public bool IsIbanValidated
        {
            get { return _isIbanValidated; }
            // The Set helper compares old and new values and raises PropertyChanged only when they
            // differ, unlike the entity wrappers above, which notify on every write.
            set { Set(() => IsIbanValidated, ref _isIbanValidated, value); }
        }

        /// <summary>
        /// The IBAN value last known to be validated. It is set only in OnInitialised in this class
        /// and is compared against on every IBAN assignment.
        /// </summary>
        public string _validatedIban { get; set; }
        /// <summary>
        /// Follows the same view-model-only pattern as IsIbanValidated. A bound control is notified
        /// only when the flag actually flips, for example from false to true, and not when true is
        /// set again.
        /// </summary>
        public bool IsPurposeCodeAvailable
        {
            get { return _isPurposeCodeAvailable; }
            set { Set(() => IsPurposeCodeAvailable, ref _isPurposeCodeAvailable, value); }
        }

        #region // Methods //
        #endregion
    }

}
