/*
 * Wraps a CrewAgentDetail entity so that its ten string contact fields (company, address, town,
 * country, postal code and four contact numbers or addresses) can be bound and edited. Every
 * property reads from and writes to the wrapped Entity held by BaseEntityWrapper, and this class
 * keeps no data of its own. Each setter does the same three things in order: it compares the new
 * value with the old one, writes it and calls AddConditionalIsDirty only when the value differs,
 * and then raises the change notification. When Entity is null, the getters return null and the
 * setters do nothing.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property here uses the same setter pattern, so a new field added to CrewAgentDetail
    /// should copy it unchanged to keep dirty tracking consistent.
    /// </summary>
    public class CrewAgentDetailViewModel : BaseEntityWrapper<CrewAgentDetail>
    {
        public string CompanyId
        {
            // The null-conditional returns null instead of throwing when no entity is wrapped.
            get { return Entity?.CompanyId; }
            set
            {
                // With no entity, the assigned value is dropped and no notification is raised, so
                // bound controls keep showing their previous text.
                if (Entity != null)
                {
                    // The static Equals treats two nulls as equal and compares strings by value,
                    // so assigning null over null, or "ABC" over "ABC", leaves the dirty state
                    // untouched.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        // Dirty marking happens only on a real change, after the entity has
                        // already been updated.
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change, so bindings
                    // refresh after every assignment.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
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
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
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
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string CountryId
        {
            get { return Entity?.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        // CountryId holds only the identifier; no country name is kept or looked
                        // up in this wrapper.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string PostalCode
        {
            get { return Entity?.PostalCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        // PostalCode is stored as the raw string; the wrapper applies no format
                        // check or trimming.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }

        public string Telephone
        {
            get { return Entity?.Telephone; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }

        public string Mobile
        {
            get { return Entity?.Mobile; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }

        public string Fax
        {
            get { return Entity?.Fax; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }

        public string Email
        {
            get { return Entity?.Email; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    // Email follows the same rule: assigning an equal string still raises the
                    // notification but does not mark the entity dirty.
                    RaisePropertyChanged(() => Email);
                }
            }
        }
    }
}
