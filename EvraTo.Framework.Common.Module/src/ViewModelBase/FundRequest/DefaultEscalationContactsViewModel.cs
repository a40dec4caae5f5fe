/*
 * Wraps a DefaultEscalationContacts entity and exposes six of its string fields as bindable
 * properties. Every setter follows one pattern: when an entity is present, it writes the value
 * through only if it differs, marks the wrapper dirty through AddConditionalIsDirty, and then
 * raises a property change. Without an entity, getters return null and setters do nothing. The
 * constructors either wrap a given entity or create a new one, and they pass different flags to
 * the base class for each case.
 */
using System;

using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public class DefaultEscalationContactsViewModel : BaseEntityWrapper<DefaultEscalationContacts>
    {
        
        /// <summary>
        /// The other five properties repeat this getter and setter pattern for their own entity
        /// field.
        /// </summary>
        public String CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    // The static object.Equals accepts nulls on either side and compares strings
                    // by value and case, so "Abc" replacing "abc" counts as a change and marks the
                    // entity dirty, while assigning an identical string does not.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, including unchanged
                    // values, so bound views refresh even when nothing was marked dirty.
                    this.RaisePropertyChanged(() => CoyId );
                }
            }
        }
        public String VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselName );
                }
            }
        }
        public String FltId
        {
            get { return this.Entity != null ? this.Entity.FltId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FltId, value))
                    {
                        this.Entity.FltId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FltId );
                }
            }
        }
        public String UserRoles
        {
            get { return this.Entity != null ? this.Entity.UserRoles : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRoles, value))
                    {
                        this.Entity.UserRoles = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserRoles );
                }
            }
        }
        public String UserNames
        {
            get { return this.Entity != null ? this.Entity.UserNames : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserNames, value))
                    {
                        this.Entity.UserNames = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserNames );
                }
            }
        }
        public String UserEmail
        {
            get { return this.Entity != null ? this.Entity.UserEmail : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserEmail, value))
                    {
                        this.Entity.UserEmail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserEmail );
                }
            }
        }
    
        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public DefaultEscalationContactsViewModel(DefaultEscalationContacts entity, INavigationContext context) : this(entity, context, true)
        {
        }
    
        /// <summary>
        /// Wraps an entity supplied by the caller and passes false as the base's third argument,
        /// where the constructor that creates a new entity passes true.
        /// </summary>
        public DefaultEscalationContactsViewModel(DefaultEscalationContacts entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }

        public DefaultEscalationContactsViewModel(INavigationContext context) : this(context, true)
        {
        }
    
        /// <summary>
        /// Creates a fresh DefaultEscalationContacts for the wrapper to own.
        /// </summary>
        public DefaultEscalationContactsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new DefaultEscalationContacts(), context, true, isStartMarkingDirty, true)
        {
            
        }

        /// <summary>
        /// Leaves setup to the base's parameterless constructor; if that leaves Entity null, every
        /// getter returns null and every setter is ignored.
        /// </summary>
        public DefaultEscalationContactsViewModel()
        {
        }
    }
}
