/*
 * Wraps a CollectorUserAuditLogDetails entity, exposing Action, Description, UpdatedBy and
 * RoleIdentifier as bindable strings. Each setter acts only when Entity is set. It stores the new
 * value, calls AddConditionalIsDirty if Object.Equals finds a difference, and then raises the
 * change notification whether or not anything changed. Getters return null when there is no
 * entity. Constructors either adopt a given entity or create a new one, and they forward
 * isStartMarkingDirty, which defaults to true in the shorter overloads.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with CollectorUserAuditLogDetails
    /// </summary>
    public partial class CollectorUserAuditLogDetailsViewModel : BaseEntityWrapper<CollectorUserAuditLogDetails>{
        /// <summary>
        /// GET/SET the Action property on CollectorUserAuditLogDetails model.
        /// </summary>
        public string Action {
            get { return (Entity == null) ? default(string) : Entity.Action; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Action, value) )
                    {
                        Entity.Action = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Action ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the Description property on CollectorUserAuditLogDetails model.
        /// </summary>
        public string Description {
            get { return (Entity == null) ? default(string) : Entity.Description; }
            set { 
                if( Entity != null )
                {
                    // A null description replacing a non-null one counts as a change and marks the
                    // model dirty.
                    if( !Object.Equals(Entity.Description, value) )
                    {
                        Entity.Description = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Description ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the UpdatedBy property on CollectorUserAuditLogDetails model.
        /// </summary>
        public string UpdatedBy {
            get { return (Entity == null) ? default(string) : Entity.UpdatedBy; }
            set { 
                if( Entity != null )
                {
                    // Setting UpdatedBy while Entity is null is silently lost, and the getter
                    // still returns null afterwards.
                    if( !Object.Equals(Entity.UpdatedBy, value) )
                    {
                        Entity.UpdatedBy = value; 
                        AddConditionalIsDirty( ); 
                    }
                    // Fires even when the same value is reassigned, so bound views always re-read
                    // the property.
                    RaisePropertyChanged( () => UpdatedBy ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the RoleIdentifier property on CollectorUserAuditLogDetails model.
        /// </summary>
        public string RoleIdentifier {
            get { return (Entity == null) ? default(string) : Entity.RoleIdentifier; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.RoleIdentifier, value) )
                    {
                        Entity.RoleIdentifier = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => RoleIdentifier ); 
                }
            }
        }
            /// <summary>
            /// Chains to the three-argument overload with isStartMarkingDirty true.
            /// </summary>
            public CollectorUserAuditLogDetailsViewModel( CollectorUserAuditLogDetails entity, INavigationContext context )
                : this( entity, context, true ) { }
         
        /// <summary>
        /// Passes false as the third base argument, where the constructor that creates its own
        /// entity passes true.
        /// </summary>
        public CollectorUserAuditLogDetailsViewModel( CollectorUserAuditLogDetails entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) { }
        public CollectorUserAuditLogDetailsViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Builds an empty CollectorUserAuditLogDetails to wrap.
        /// </summary>
        public CollectorUserAuditLogDetailsViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new CollectorUserAuditLogDetails( ), context, true, isStartMarkingDirty, true ) { }
        public CollectorUserAuditLogDetailsViewModel( ){}


    }

}
