/*
 * Exposes the contact fields of a SupplierDetailResponse entity to data binding, each property
 * reading and writing the entity field of the same name. Constructors either wrap a supplied
 * entity or create a new one, and both forward isStartMarkingDirty (true unless given) to the base
 * class. Every setter drops the assignment when no entity is attached. Otherwise it writes the
 * value and calls AddConditionalIsDirty only when the value differs, then raises the property's
 * change notification in both cases, so the view re-reads the entity after any edit.
 */
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps supplier contact details. All members are plain strings held on the entity, with the
    /// same dirty and notify rules as the other wrappers.
    /// </summary>
    public class SupplierDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.LandingForm.SupplierDetailResponse>
    {
        /// <summary>
        /// Passes no entity or context to the base class; until an entity is attached, the getters
        /// return null and the setters discard what they are given.
        /// </summary>
        public SupplierDetailResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SupplierDetailResponseViewModel(EvraTo.Contracts.Custom.LandingForm.SupplierDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SupplierDetailResponseViewModel(EvraTo.Contracts.Custom.LandingForm.SupplierDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SupplierDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SupplierDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.LandingForm.SupplierDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public string CompanyId
        {
            get
            {
                // Null here can mean either that no entity is attached or that the entity holds no
                // company id; callers cannot tell the two apart from this value.
                return Entity == null ? default(string) : Entity.CompanyId;
            }
            set
            {
                // With no entity attached, the value is lost and no notification is raised, so a
                // control bound to this property gets no signal that the edit was ignored.
                if (Entity != null)
                {
                    // Changing an identifier here changes only the entity field; no name or lookup
                    // value is refreshed with it.
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        // Runs after the write, so the entity already holds the new value when the
                        // record is flagged.
                        AddConditionalIsDirty();
                    }
                    
                    // Kept outside the equality check on purpose: an unchanged assignment still
                    // notifies, and moving this call inside the check would stop the view
                    // refreshing after a repeated edit.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string Name
        {
            get
            {
                return Entity == null ? default(string) : Entity.Name;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by ordinal value, so a name that differs only in case, such
                    // as "abc" over "ABC", counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public string Address
        {
            get
            {
                return Entity == null ? default(string) : Entity.Address;
            }
            set
            {
                if (Entity != null)
                {
                    // A multi-line address whose line breaks differ, for example "\r\n" against
                    // "\n", compares unequal and marks the record dirty even though it looks the
                    // same on screen.
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string Telephone
        {
            get
            {
                return Entity == null ? default(string) : Entity.Telephone;
            }
            set
            {
                if (Entity != null)
                {
                    // No normalisation is applied, so "1 23" and "123" are different values and
                    // replacing one with the other marks the record dirty.
                    if (!object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }
        /// <summary>
        /// CountryId and CountryName are stored independently, so setting one leaves the other as
        /// it was.
        /// </summary>
        public string CountryId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CountryId;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty compare unequal, so clearing a box that held null to an empty
                    // string marks the record dirty.
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        public string CountryName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CountryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        // Only the name field is written; the stored CountryId keeps whatever
                        // value it had, even if it now names a different country.
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        public string PostalCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.PostalCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Surrounding whitespace is not trimmed, so adding a trailing space to an
                    // otherwise equal postal code counts as a change.
                    if (!object.Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }
        /// <summary>
        /// No format check is done on contact fields; any string is stored as given.
        /// </summary>
        public string Email
        {
            get
            {
                return Entity == null ? default(string) : Entity.Email;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty string replacing a null email marks the record dirty, even though
                    // both display as a blank box.
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Email);
                }
            }
        }
        public string Fax
        {
            get
            {
                return Entity == null ? default(string) : Entity.Fax;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Fax);
                }
            }
        }
        public string Notes
        {
            get
            {
                return Entity == null ? default(string) : Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        // The text is stored whole, with no length limit or trimming applied here,
                        // and any single-character edit counts as a change.
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public string Mobile
        {
            get
            {
                return Entity == null ? default(string) : Entity.Mobile;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Raised last, after the dirty flag is set, so a handler reacting to this
                    // notification sees the new entity value and the updated dirty state together.
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }
    }
}
