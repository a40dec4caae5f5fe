/*
 * Wraps an AgentDetailResponse entity in a bindable view model, so that edits made in the UI flow
 * straight into the entity. Each settable property reads from and writes to the wrapped Entity. It
 * re-evaluates the dirty state through the base class only when the value really changes, and it
 * raises PropertyChanged for bindings. AgentFullName is the one derived value, worked out from
 * Name on every read. The four constructors pair either a supplied entity or a newly created one
 * with a navigation context, and hand the dirty-tracking choice to BaseEntityWrapper.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Adds no fields, commands or validation rules of its own; every value it exposes lives on the
    /// wrapped Entity, so two wrappers around the same entity object see each other's writes.
    /// </summary>
    public class AgentDetailResponseViewModel : BaseEntityWrapper<AgentDetailResponse>
    {
        #region Properties
        /// <summary>
        /// This property is read-only and not entity-backed. It returns the trimmed name, or null
        /// when Name is null, empty or whitespace. Example: "  Ann Lee " gives "Ann Lee".
        /// </summary>
        public string AgentFullName
        {
            // This property raises no notification of its own, so changing Name does not refresh
            // bindings to AgentFullName unless something else raises PropertyChanged for it.
            get { return !string.IsNullOrWhiteSpace(Name) ? Name.Trim() : null; }
        }
        /// <summary>
        /// Like all properties below, the getter returns null without an Entity, and the setter is
        /// then ignored with no notification. A real change marks the wrapper dirty, and
        /// PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public string CompanyId
        {
            get { return Entity == null ? null : Entity.CompanyId; }
            set
            {
                // With no Entity the setter returns silently, so a value bound before an entity
                // exists is dropped, not kept for later.
                if (Entity != null)
                {
                    // object.Equals compares strings by ordinal value and tolerates null on either
                    // side. For example, "C1" to "C1" is no change, "c1" to "C1" is a change, and
                    // null to "" is also a change, so clearing a field with an empty string still
                    // re-evaluates the dirty state.
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        // The entity is written before the dirty check runs, so
                        // AddConditionalIsDirty sees the new value rather than the old one.
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // The property name comes from the expression rather than from a string
                    // literal, so renaming the property keeps the notification in step with it.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string PortId
        {
            get { return Entity == null ? null : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string CpoId
        {
            get { return Entity == null ? null : Entity.CpoId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CpoId);
                }
            }
        }
        /// <summary>
        /// This is the source of AgentFullName, stored untrimmed exactly as set.
        /// </summary>
        public string Name
        {
            get { return Entity == null ? null : Entity.Name; }
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? null : Entity.Address; }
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
        /// <summary>
        /// Telephone, like Fax and Mobile, is stored as free text; this class applies no format or
        /// length check to any of them.
        /// </summary>
        public string Telephone
        {
            get { return Entity == null ? null : Entity.Telephone; }
            set
            {
                if (Entity != null)
                {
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
        /// CountryId and CountryName are separate entity fields and neither setter updates the
        /// other, so a caller who changes the country must set both to keep them consistent.
        /// </summary>
        public string CountryId
        {
            get { return Entity == null ? null : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? null : Entity.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        public string PostalCode
        {
            get { return Entity == null ? null : Entity.PostalCode; }
            set
            {
                if (Entity != null)
                {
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
        /// Any string is accepted here, including null and empty, because this class does no format
        /// checking on Email.
        /// </summary>
        public string Email
        {
            get { return Entity == null ? null : Entity.Email; }
            set
            {
                if (Entity != null)
                {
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
            get { return Entity == null ? null : Entity.Fax; }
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
            get { return Entity == null ? null : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public string Mobile
        {
            get { return Entity == null ? null : Entity.Mobile; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Mobile);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Passes true for isStartMarkingDirty, so the short form always takes the default
        /// dirty-tracking behaviour.
        /// </summary>
        public AgentDetailResponseViewModel(AgentDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity as it is. The third base argument is false here and true in the
        /// constructor that creates a new AgentDetailResponse, which is the only difference between
        /// the two paths; the last argument is true in both.
        /// </summary>
        public AgentDetailResponseViewModel(AgentDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Same defaulting as the entity constructor above, passing true for isStartMarkingDirty.
        /// </summary>
        public AgentDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A new AgentDetailResponse is built here instead of being supplied, so the caller cannot
        /// pass null. The property guards against a null Entity then matter only if the base class
        /// replaces it later.
        /// </summary>
        public AgentDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AgentDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
