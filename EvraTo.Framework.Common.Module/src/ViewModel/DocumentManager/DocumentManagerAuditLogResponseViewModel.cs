/*
 * Wraps a DocumentManagerAuditLogResponse entity so that each of its audit fields can be read and
 * edited through bindable properties. Every getter returns a default (null, or the default
 * DateTime) while the base class holds no entity, and every setter ignores writes in that case. A
 * setter first passes the value to a Changing hook that may replace it. It then writes the value
 * to the entity and records dirtiness only when the value differs, and finally raises a change
 * notification. The constructor creates a fresh empty entity, hands it to the base along with the
 * navigation context, and then runs the OnCreated and OnInitialised hooks in that order.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.DocumentManager;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerAuditLogResponseViewModel: BaseEntityWrapper<DocumentManagerAuditLogResponse>
    {
        #region Properties

        /// <summary>
        /// Every property in this class follows the same guard, hook, compare, write and notify
        /// sequence as this one, so a change to that sequence has to be repeated in each of them.
        /// </summary>
        public string DmlId
        { 
            // Reading before an entity is attached yields null instead of throwing.
            get{ return Entity == null ? null :Entity.DmlId; } 
            set
            {
                // With no entity the assignment is silently dropped: no hook runs, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null) 
                { 
                    // The hook receives the value by reference, so an implementation in another
                    // part of this partial class can rewrite it before the comparison. If no part
                    // implements it, the call does nothing and the caller's value is kept.
                    OnDmlIdChanging(ref value);
                    // object.Equals treats two nulls as equal but null and an empty string as
                    // different, so assigning an empty string over null counts as a change. For
                    // example, with DmlId at "A", assigning "A" skips the write, the dirty call
                    // and OnDmlIdChanged.
                    if( !object.Equals(Entity.DmlId, value)) 
                    { 
                        Entity.DmlId = value;
                        // Dirtiness is recorded only on a real change, and only after the entity
                        // already holds the new value.
                        AddConditionalIsDirty();
                        OnDmlIdChanged();
                    } 
                    // The notification sits outside the equality check, so it fires even when the
                    // value was unchanged or the hook reset it to the current value.
                    RaisePropertyChanged(()=> DmlId); 
                } 
            } 
        }

                
        /// <summary>
        /// Same sequence as DmlId, routed through the VesId hooks.
        /// </summary>
        public string VesId
        { 
            get{ return Entity == null ? null :Entity.VesId; } 
            set
            {
                if (Entity != null) 
                { 
                    OnVesIdChanging(ref value);
                    if( !object.Equals(Entity.VesId, value)) 
                    { 
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    } 
                    RaisePropertyChanged(()=> VesId); 
                } 
            } 
        }

                
        public string EventId
        { 
            get{ return Entity == null ? null :Entity.EventId; } 
            set
            {
                if (Entity != null) 
                { 
                    OnEventIdChanging(ref value);
                    if( !object.Equals(Entity.EventId, value)) 
                    { 
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                        OnEventIdChanged();
                    } 
                    RaisePropertyChanged(()=> EventId); 
                } 
            } 
        }

                
        /// <summary>
        /// Same sequence as DmlId, routed through the EventName hooks.
        /// </summary>
        public string EventName
        { 
            get{ return Entity == null ? null :Entity.EventName; } 
            set
            {
                if (Entity != null) 
                { 
                    OnEventNameChanging(ref value);
                    if( !object.Equals(Entity.EventName, value)) 
                    { 
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    } 
                    RaisePropertyChanged(()=> EventName); 
                } 
            } 
        }

                
        public string TableId
        { 
            get{ return Entity == null ? null :Entity.TableId; } 
            set
            {
                if (Entity != null) 
                { 
                    OnTableIdChanging(ref value);
                    if( !object.Equals(Entity.TableId, value)) 
                    { 
                        Entity.TableId = value;
                        AddConditionalIsDirty();
                        OnTableIdChanged();
                    } 
                    RaisePropertyChanged(()=> TableId); 
                } 
            } 
        }

                
        public string SourceId
        { 
            get{ return Entity == null ? null :Entity.SourceId; } 
            set
            {
                if (Entity != null) 
                { 
                    OnSourceIdChanging(ref value);
                    if( !object.Equals(Entity.SourceId, value)) 
                    { 
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    } 
                    RaisePropertyChanged(()=> SourceId); 
                } 
            } 
        }

                
        /// <summary>
        /// The property is spelled the same as the entity member it forwards to, and the
        /// notification name comes from this lambda.
        /// </summary>
        public string Desciption
        { 
            get{ return Entity == null ? null :Entity.Desciption; } 
            set
            {
                if (Entity != null) 
                { 
                    OnDesciptionChanging(ref value);
                    if( !object.Equals(Entity.Desciption, value)) 
                    { 
                        Entity.Desciption = value;
                        AddConditionalIsDirty();
                        OnDesciptionChanged();
                    } 
                    RaisePropertyChanged(()=> Desciption); 
                } 
            } 
        }

                
        public string OldValue
        { 
            get{ return Entity == null ? null :Entity.OldValue; } 
            set
            {
                if (Entity != null) 
                { 
                    // String comparison through object.Equals is ordinal and case-sensitive, so
                    // replacing "abc" with "ABC" counts as a change and marks the wrapper dirty.
                    OnOldValueChanging(ref value);
                    if( !object.Equals(Entity.OldValue, value)) 
                    { 
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                        OnOldValueChanged();
                    } 
                    RaisePropertyChanged(()=> OldValue); 
                } 
            } 
        }

                
        public string NewValue
        { 
            get{ return Entity == null ? null :Entity.NewValue; } 
            set
            {
                if (Entity != null) 
                { 
                    // As with OldValue, the hook may rewrite the incoming text before it is
                    // compared with the stored NewValue.
                    OnNewValueChanging(ref value);
                    if( !object.Equals(Entity.NewValue, value)) 
                    { 
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                        OnNewValueChanged();
                    } 
                    RaisePropertyChanged(()=> NewValue); 
                } 
            } 
        }

                
        public string StatusId
        { 
            get{ return Entity == null ? null :Entity.StatusId; } 
            set
            {
                if (Entity != null) 
                { 
                    OnStatusIdChanging(ref value);
                    if( !object.Equals(Entity.StatusId, value)) 
                    { 
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    } 
                    RaisePropertyChanged(()=> StatusId); 
                } 
            } 
        }

                
        public string StatusName
        { 
            get{ return Entity == null ? null :Entity.StatusName; } 
            set
            {
                if (Entity != null) 
                { 
                    OnStatusNameChanging(ref value);
                    if( !object.Equals(Entity.StatusName, value)) 
                    { 
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    } 
                    RaisePropertyChanged(()=> StatusName); 
                } 
            } 
        }


        
        /// <summary>
        /// Same sequence as DmlId, routed through the UpdatedById hooks.
        /// </summary>
        public string UpdatedById
        { 
            get{ return Entity == null ? null :Entity.UpdatedById; } 
            set
            {
                if (Entity != null) 
                { 
                    OnUpdatedByIdChanging(ref value);
                    if( !object.Equals(Entity.UpdatedById, value)) 
                    { 
                        Entity.UpdatedById = value;
                        AddConditionalIsDirty();
                        OnUpdatedByIdChanged();
                    } 
                    RaisePropertyChanged(()=> UpdatedById); 
                } 
            } 
        }
                
        public string UpdatedByName
        { 
            get{ return Entity == null ? null :Entity.UpdatedByName; } 
            set
            {
                if (Entity != null) 
                { 
                    OnUpdatedByNameChanging(ref value);
                    if( !object.Equals(Entity.UpdatedByName, value)) 
                    { 
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                        OnUpdatedByNameChanged();
                    } 
                    RaisePropertyChanged(()=> UpdatedByName); 
                } 
            } 
        }
                
        /// <summary>
        /// With no entity the getter returns default(DateTime), which equals DateTime.MinValue,
        /// because a value type cannot be null.
        /// </summary>
        public DateTime UpdatedOn
        { 
            get{ return Entity == null ? new DateTime() :Entity.UpdatedOn; } 
            set
            {
                if (Entity != null) 
                { 
                    OnUpdatedOnChanging(ref value);
                    // object.Equals boxes both DateTime values and compares their ticks only.
                    // Assigning the same instant with a different Kind is therefore treated as no
                    // change, and the stored Kind is left as it was.
                    if( !object.Equals(Entity.UpdatedOn, value)) 
                    { 
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    } 
                    RaisePropertyChanged(()=> UpdatedOn); 
                } 
            } 
        }
                
        /// <summary>
        /// Independent of UpdatedOn: neither setter converts or updates the other, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public DateTime UpdatedOnUtc
        { 
            get{ return Entity == null ? new DateTime() :Entity.UpdatedOnUtc; } 
            set
            {
                if (Entity != null) 
                { 
                    OnUpdatedOnUtcChanging(ref value);
                    if( !object.Equals(Entity.UpdatedOnUtc, value)) 
                    { 
                        Entity.UpdatedOnUtc = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnUtcChanged();
                    } 
                    RaisePropertyChanged(()=> UpdatedOnUtc); 
                } 
            } 
        }

        /// <summary>
        /// Same sequence as DmlId, routed through the RoleId hooks.
        /// </summary>
        public string RoleId
        {
            get { return Entity == null ? null : Entity.RoleId; }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get { return Entity == null ? null : Entity.RoleName; }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        #endregion Properties
        
        /// <summary>
        /// The entity is always a new, empty DocumentManagerAuditLogResponse, so every property
        /// reads its default until set. isStartMarkingDirty is passed straight to the base.
        /// </summary>
        public DocumentManagerAuditLogResponseViewModel (INavigationContext context,
        bool isStartMarkingDirty
           ) : base(new DocumentManagerAuditLogResponse(), context, true, isStartMarkingDirty, true)
        {
           // Both hooks run after the base constructor has received the new entity, with OnCreated
           // always before OnInitialised.
           OnCreated();
           OnInitialised();

        }
        #region Partial Methods
        /// <summary>
        /// These hooks are declared here without bodies. Any hook not implemented in another part
        /// of the partial class is a no-op, so its calls in the setters have no effect.
        /// </summary>
        partial void OnCreated ();
        partial void OnInitialised ();
        partial void OnDmlIdChanging(ref string value);
        partial void OnDmlIdChanged ();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged ();
        partial void OnEventIdChanging(ref string value);
        partial void OnEventIdChanged ();
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged ();
        partial void OnTableIdChanging(ref string value);
        partial void OnTableIdChanged ();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged ();
        partial void OnDesciptionChanging(ref string value);
        partial void OnDesciptionChanged ();
        partial void OnOldValueChanging(ref string value);
        partial void OnOldValueChanged ();
        partial void OnNewValueChanging(ref string value);
        partial void OnNewValueChanged ();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged ();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged ();
        /// <summary>
        /// For UpdatedById and UpdatedByName the Changed hook is declared before the Changing one.
        /// Declaration order has no effect, because the setters fix the call order.
        /// </summary>
        partial void OnUpdatedByIdChanged ();
        partial void OnUpdatedByIdChanging(ref string value);
        partial void OnUpdatedByNameChanged ();
        partial void OnUpdatedByNameChanging(ref string value);
        /// <summary>
        /// The DateTime hooks take a DateTime by reference, matching the type their setters pass.
        /// </summary>
        partial void OnUpdatedOnChanging(ref DateTime value);
        partial void OnUpdatedOnChanged ();
        partial void OnUpdatedOnUtcChanging(ref DateTime value);
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnUpdatedOnUtcChanged ();
        #endregion
    }
}
