using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with CollectorUserAuditLogDetails
    /// </summary>
    public class CollectorUserAuditLogDetailsViewModel : BaseEntityWrapper<CollectorUserAuditLogDetails>{
        /// <summary>
        /// GET/SET the Action property on CollectorUserAuditLogDetails model.
        /// </summary>
        public string Action {
            // With no model attached, reads give the type default and writes are ignored. A write
            // marks the record dirty only when Object.Equals sees a different value, and the
            // comparison is ordinal and case-sensitive for strings. PropertyChanged is raised even
            // for an equal value.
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
                    if( !Object.Equals(Entity.UpdatedBy, value) )
                    {
                        Entity.UpdatedBy = value; 
                        AddConditionalIsDirty( ); 
                    }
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
        /// GET/SET the LocalDateTime property on CollectorUserAuditLogDetails model.
        /// </summary>
        public DateTime? LocalDateTime {
            get { return (Entity == null) ? default(DateTime?) : Entity.LocalDateTime; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.LocalDateTime, value) )
                    {
                        Entity.LocalDateTime = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => LocalDateTime ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the UTCDateTime property on CollectorUserAuditLogDetails model.
        /// </summary>
        public DateTime? UTCDateTime {
            get { return (Entity == null) ? default(DateTime?) : Entity.UTCDateTime; }
            set { 
                if( Entity != null )
                {
                    // UTCDateTime and LocalDateTime are stored independently, so setting one does
                    // not change the other. This setter raises PropertyChanged only for
                    // UTCDateTime.
                    if( !Object.Equals(Entity.UTCDateTime, value) )
                    {
                        Entity.UTCDateTime = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => UTCDateTime ); 
                }
            }
        }

        /// <summary>
        /// The date part of LocalDateTime as "dd MMM yyyy", with the time dropped; for example, 27
        /// Sep 2024 14:05 gives "27 Sep 2024". The result is null when there is no model or no
        /// value. The month name comes from the current culture.
        /// </summary>
        public string LocalDate
        {
            get {
                if (Entity != null && Entity.LocalDateTime.HasValue)
                {
                    return Entity.LocalDateTime.Value.ToString("dd MMM yyyy");
                }
                return null; }
        }


        /// <summary>
        /// Formats UTCDateTime the same way with no time-zone conversion. Near midnight it can
        /// therefore show a different day from LocalDate.
        /// </summary>
        public string UTCDate
        {
            get
            {
                if (Entity != null && Entity.UTCDateTime.HasValue)
                {
                    return Entity.UTCDateTime.Value.ToString("dd MMM yyyy");
                }
                return null;
            }
        }
            /// <summary>
            /// The two-argument constructors always pass true for isStartMarkingDirty.
            /// </summary>
            public CollectorUserAuditLogDetailsViewModel( CollectorUserAuditLogDetails entity, INavigationContext context )
                : this( entity, context, true ) { }
         
        public CollectorUserAuditLogDetailsViewModel( CollectorUserAuditLogDetails entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) { }
        public CollectorUserAuditLogDetailsViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Wraps a newly created CollectorUserAuditLogDetails rather than a supplied one.
        /// </summary>
        public CollectorUserAuditLogDetailsViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new CollectorUserAuditLogDetails( ), context, true, isStartMarkingDirty, true ) { }
        public CollectorUserAuditLogDetailsViewModel( ){}


    }

}
