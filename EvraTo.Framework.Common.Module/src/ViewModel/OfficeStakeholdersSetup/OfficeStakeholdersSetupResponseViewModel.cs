/*
 * Exposes one company's stakeholder setup response as bindable properties, each reading and
 * writing a field of the wrapped entity. A read returns the type default when no entity is
 * attached, and a write is then ignored. A write passes through the matching Changing hook, stores
 * the value only when it differs, calls AddConditionalIsDirty, runs the Changed hook and raises a
 * change notification. Every constructor hands an entity to the base class and then calls
 * OnCreated followed by OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup
{
    using System;
    using GalaSoft.MvvmLight;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
    public partial class OfficeStakeholdersSetupResponseViewModel : BaseEntityWrapper<OfficeStakeholdersSetupResponse>
    {
        /// <summary>
        /// Chains to the overload below with true as isStartMarkingDirty, so the creation hooks run
        /// once, from a single constructor body.
        /// </summary>
        public OfficeStakeholdersSetupResponseViewModel(OfficeStakeholdersSetupResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the empty-entity constructor passes true;
        /// the base class decides what that flag means.
        /// </summary>
        public OfficeStakeholdersSetupResponseViewModel(OfficeStakeholdersSetupResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both hooks run after the base constructor has returned, and OnCreated always comes
            // before OnInitialised.
            OnCreated();
            OnInitialised();
        }

        #region Properties
        /// <summary>
        /// Each property copies the detail pattern. A Changing hook may coerce the value. The row
        /// becomes dirty only on a real change, and a notification is raised on every assignment
        /// while an entity exists.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return  Entity != null ? Entity.CompanyId : default(string);
            }
            set
            {
                // With a null Entity the whole setter does nothing: no hook, no dirty marking and
                // no notification.
                if (Entity != null)
                {
                    // The hook gets the value by ref, so whatever it leaves in value is what gets
                    // compared and stored; if it trims " A1 " to "A1" and the entity already holds
                    // "A1", the row stays clean.
                    OnCompanyIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning null over null, or an equal string, leaves the row clean.
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        // Dirty marking comes after the entity is updated and before the Changed
                        // hook, so that hook already sees the new value stored.
                        AddConditionalIsDirty();
                        OnCompanyIdChanged();
                    }
                    // Raised even when nothing changed, so a view re-reads and shows any value the
                    // Changing hook coerced instead of the text it sent.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string CompanyName
        {
            get
            {
                return  Entity != null ? Entity.CompanyName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyNameChanging(ref value);
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Reads 0 without an entity, so a bound count shows zero instead of failing.
        /// </summary>
        public int AssignedCount
        {
            get
            {
                return Entity != null ? Entity.AssignedCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // If the hook turns 5 into 4 and the entity already holds 4, nothing is stored
                    // or marked dirty, but the notification below still fires.
                    OnAssignedCountChanging(ref value);
                    // The int is boxed for Object.Equals. Two equal counts still compare equal, so
                    // setting the same count does not mark the row dirty.
                    if (!Object.Equals(Entity.AssignedCount, value))
                    {
                        Entity.AssignedCount = value;
                        AddConditionalIsDirty();
                        OnAssignedCountChanged();
                    }
                    RaisePropertyChanged(() => AssignedCount);
                }
            }
        }
        /// <summary>
        /// The code and its description are stored separately. Setting one never updates the other,
        /// so callers keep them consistent.
        /// </summary>
        public string CompanyType
        {
            get
            {
                return  Entity != null ? Entity.CompanyType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyTypeChanging(ref value);
                    // String comparison here is case-sensitive, so changing only letter case, such
                    // as "ltd" to "LTD", counts as an edit and marks the row dirty.
                    if (!Object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                        OnCompanyTypeChanged();
                    }
                    RaisePropertyChanged(() => CompanyType);
                }
            }
        }
        public string CompanyTypeDesc
        {
            get
            {
                return  Entity != null ? Entity.CompanyTypeDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyTypeDescChanging(ref value);
                    // The description has its own dirty marking, so a change here alone marks the
                    // row dirty even when CompanyType is untouched.
                    if (!Object.Equals(Entity.CompanyTypeDesc, value))
                    {
                        Entity.CompanyTypeDesc = value;
                        AddConditionalIsDirty();
                        OnCompanyTypeDescChanged();
                    }
                    RaisePropertyChanged(() => CompanyTypeDesc);
                }
            }
        }
        public string Address
        {
            get
            {
                return  Entity != null ? Entity.Address : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnAddressChanging(ref value);
                    if (!Object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                        OnAddressChanged();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string Town
        {
            get
            {
                return  Entity != null ? Entity.Town : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnTownChanging(ref value);
                    if (!Object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                        OnTownChanged();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }
        public string Country
        {
            get
            {
                return  Entity != null ? Entity.Country : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);
                    // As with every string here, the value is stored as given; no trimming or
                    // lookup happens in this setter.
                    if (!Object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
        public string Email
        {
            get
            {
                return  Entity != null ? Entity.Email : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnEmailChanging(ref value);
                    // No format check is made; an empty string differs from null, so replacing
                    // null with "" counts as a change and marks the row dirty.
                    if (!Object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                        OnEmailChanged();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }
        public string Telephone
        {
            get
            {
                return  Entity != null ? Entity.Telephone : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnTelephoneChanging(ref value);
                    // Telephone is kept as text, so "0123" and "123" are different values and
                    // switching between them marks the row dirty.
                    if (!Object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                        OnTelephoneChanged();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Starts from an empty response entity. All strings are null and AssignedCount is 0 until
        /// loaded.
        /// </summary>
        public OfficeStakeholdersSetupResponseViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new OfficeStakeholdersSetupResponse(), context, true, isStartMarkingDirty, true)
        {
            // Unlike the two entity constructors, this one creates the entity itself and passes
            // true as the third base argument; the same hook order follows.
            OnCreated();
            OnInitialised();
        }
        #endregion Constructor
        /// <summary>
        /// When a partial hook has no implementing declaration, C# removes its calls along with
        /// their argument evaluation, so the setters above then only compare, store, mark dirty and
        /// notify.
        /// </summary>
        partial void OnCompanyIdChanging(ref string value);
        partial void OnCompanyIdChanged();
        partial void OnCompanyNameChanging(ref string value);
        partial void OnCompanyNameChanged();
        partial void OnAssignedCountChanging(ref int value);
        partial void OnAssignedCountChanged();
        partial void OnCompanyTypeChanging(ref string value);
        partial void OnCompanyTypeChanged();
        partial void OnCompanyTypeDescChanging(ref string value);
        partial void OnCompanyTypeDescChanged();
        partial void OnAddressChanging(ref string value);
        partial void OnAddressChanged();
        partial void OnTownChanging(ref string value);
        partial void OnTownChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();
        partial void OnEmailChanging(ref string value);
        partial void OnEmailChanged();
        partial void OnTelephoneChanging(ref string value);
        partial void OnTelephoneChanged();
    }
}
