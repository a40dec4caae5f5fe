/*
 * Presents one BankDetail record to data-bound screens. Every entity-backed property reads from
 * Entity, returns null while no entity is wrapped, and writes back only when object.Equals reports
 * a difference. A real change is marked through AddConditionalIsDirty, and PropertyChanged is
 * raised for every write made while an entity is present. Iban is the only setter with extra
 * steps: OnIbanChanging may rewrite the incoming value before the comparison, and OnIbanChanged
 * runs after a real change is stored. IsIbanValidated and _validatedIban are held on the wrapper
 * itself, and the constructors taking an entity store the refresh callback only after
 * OnInitialised has run.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes;
using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes.BankDetailTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Screen model over one BankDetail. Beyond the pass-through fields, it tracks outside Entity
    /// whether the current IBAN matches the one accepted as validated. It also calls an optional
    /// callback whenever the stored IBAN changes.
    /// </summary>
    public partial class BankDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<BankDetail>
    {

        /// <summary>
        /// This is the pattern for every pass-through property here: the getter yields null when
        /// Entity is null, and the setter compares, stores, marks dirty and then notifies.
        /// </summary>
        public string AccountNumber
        {
            get { return Entity != null ? Entity.AccountNumber : null; }
            set
            {
                // With no Entity the setter does nothing at all, not even PropertyChanged, so a
                // value written before an entity is wrapped is dropped rather than held for later.
                if (Entity != null)
                {
                    // object.Equals compares strings by value. Writing "12345678" over "12345678"
                    // is no change, while going from null to "" is a change and marks the record
                    // dirty.
                    if (!object.Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so a write that changes nothing still
                    // notifies bindings and they re-read the stored value.
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        public string Address
        {
            get { return Entity != null ? Entity.Address : null; }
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
            get { return Entity != null ? Entity.BankDetailId : null; }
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
            get { return Entity != null ? Entity.BankName : null; }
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
            get { return Entity != null ? Entity.Beneficiary : null; }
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

        /// <summary>
        /// Country is a reference type, so object.Equals uses its Equals override if it has one,
        /// otherwise reference identity. A different instance with the same content can then count
        /// as a change and mark the record dirty.
        /// </summary>
        public Country Country
        {
            get { return Entity != null ? Entity.Country : null; }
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
        /// Country and CountryCode are stored separately; setting one here leaves the other as it
        /// was, so the two can disagree.
        /// </summary>
        public string CountryCode
        {
            get { return Entity != null ? Entity.CountryCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }

        public string CurrencyCode
        {
            get { return Entity != null ? Entity.CurrencyCode : null; }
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
            get { return Entity != null ? Entity.Description : null; }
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
            // This returns what is on Entity, which after a set is the value as OnIbanChanging
            // left it, not necessarily what the caller assigned.
            get { return Entity != null ? Entity.Iban : null; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check and on every assignment, so IsIbanValidated
                    // is recalculated even when the value equals the stored one. It takes value by
                    // ref, so whatever it leaves there is what gets compared and stored.
                    OnIbanChanging(ref value);
                    // This compares the possibly rewritten value. If OnIbanChanging turns the
                    // input into the stored IBAN, nothing is stored, the record stays clean and
                    // OnIbanChanged does not run.
                    if (!object.Equals(Entity.Iban, value))
                    {
                        Entity.Iban = value;
                        AddConditionalIsDirty();
                        // Fires only on a real change, after the new IBAN is on Entity and the
                        // dirty mark is added, so the callback sees the updated state.
                        OnIbanChanged();
                    }
                    // It is raised even when nothing was stored, so a bound control re-reads
                    // Entity.Iban and shows the stored IBAN rather than the text that was typed.
                    RaisePropertyChanged(() => Iban);
                }
            }
        }

        public string PostCode
        {
            get { return Entity != null ? Entity.PostCode : null; }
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
            get { return Entity != null ? Entity.SortCode : null; }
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
            get { return Entity != null ? Entity.SwiftCode : null; }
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
            get { return Entity != null ? Entity.Town : null; }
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
            get { return Entity != null ? Entity.IBANValidationStatusName : null; }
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
        /// The ID is held as a string and compared as text, so "01" and "1" count as different
        /// values and switching between them marks the record dirty.
        /// </summary>
        public string IBANValidationStatusID
        {
            get { return Entity != null ? Entity.IBANValidationStatusID : null; }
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
        /// <summary>
        /// These three status strings are compared and marked dirty each on its own. The Iban
        /// setter writes none of them, and IsIbanValidated does not read them.
        /// </summary>
        public string BankValidationStatus
        {
            get { return Entity != null ? Entity.BankValidationStatus : null; }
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

        /// <summary>
        /// Kept only on the view model and never written to Entity. When an entity is wrapped
        /// again, OnInitialised rebuilds it from IBANRequestHistoryId.
        /// </summary>
        public bool IsIbanValidated
        {
            // This reads the backing field directly, so the flag keeps its value whether or not
            // Entity is null.
            get => _isIbanValidated;
            // Unlike the entity-backed setters, this one makes no AddConditionalIsDirty call and
            // writes nothing to Entity.
            set => Set(() => IsIbanValidated, ref _isIbanValidated, value);
        }

        /// <summary>
        /// The IBAN accepted as validated. OnIbanChanging compares against it with ordinal,
        /// case-sensitive string equality, so a change of case or spacing counts as a different
        /// IBAN.
        /// </summary>
        public string _validatedIban { get; set; }

        /// <summary>
        /// This convenience overload defaults isStartMarkingDirty to true and passes the callback
        /// on to the full constructor unchanged.
        /// </summary>
        public BankDetailViewModel(BankDetail entity, INavigationContext context, Action ibanRefresh)
            : this(entity, context, true, ibanRefresh) { }
        /// <summary>
        /// OnInitialised runs before _refreshIban is assigned. Nothing in it sets Iban, so no
        /// callback can fire during construction.
        /// </summary>
        public BankDetailViewModel(BankDetail entity, INavigationContext context, bool isStartMarkingDirty, Action ibanRefresh)
            : base(entity, context, false, isStartMarkingDirty) 
        { 
            OnInitialised();
            _refreshIban = ibanRefresh;

        }

        /// <summary>
        /// This convenience overload for a new blank record defaults isStartMarkingDirty to true;
        /// no callback is involved.
        /// </summary>
        public BankDetailViewModel(INavigationContext context)
            : this(context, true) { }
        /// <summary>
        /// Creates a blank BankDetail with no refresh callback, so IBAN edits here never call out.
        /// </summary>
        public BankDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BankDetail(), context, true, isStartMarkingDirty) 
        {
            // It does the same initialisation as the entity overload, but here the base receives
            // true as its third argument because the BankDetail was just created.
            OnInitialised();
        }
        /// <summary>
        /// Calls neither OnInitialised nor sets the callback. No validation rules are registered,
        /// and IsIbanValidated starts false.
        /// </summary>
        public BankDetailViewModel() { }
    }
}
