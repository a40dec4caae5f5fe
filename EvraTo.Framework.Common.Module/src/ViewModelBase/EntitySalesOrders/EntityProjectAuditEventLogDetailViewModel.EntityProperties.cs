/*
 * Exposes the audit event log detail entity's seven string fields as bindable view model
 * properties. Each getter reads through to the wrapped Entity and yields null when there is none.
 * Each setter writes through to Entity, calls AddConditionalIsDirty only when the value really
 * differs, and raises a change notification whenever an Entity exists. The constructors either
 * wrap a supplied entity or create a new one, and pass that choice to the base wrapper along with
 * the dirty-marking flag.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
	public partial class EntityProjectAuditEventLogDetailViewModel : BaseEntityWrapper<EntityProjectAuditEventLogDetail>
	{
		public System.String Action
		{
			// Every getter here falls back to null when Entity is null, so a binding reads an
			// empty value instead of throwing.
			get
			{	
				if (Entity != null)
				{
					return Entity.Action;
				}
				return default(System.String);
			}
			// A value set while Entity is null is dropped, and no notification is raised.
			set
			{
				if (Entity != null)
				{
					// Static object.Equals treats two nulls as equal and compares strings by
					// content, so setting "A" over "A" leaves dirty state alone, while setting
					// null over "" counts as a change.
					if(!object.Equals(Entity.Action, value))
					{
						Entity.Action = value;
						AddConditionalIsDirty();
					}
					// This sits outside the equality check, so listeners are notified even when an
					// assignment changed nothing.
					RaisePropertyChanged(() => Action);
				}
			}
		}
		
		public System.String ProjectId
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ProjectId;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ProjectId, value))
					{
						Entity.ProjectId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectId);
				}
			}
		}
		
		public System.String Event
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.Event;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.Event, value))
					{
						Entity.Event = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Event);
				}
			}
		}
		
		public System.String NewValue
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.NewValue;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.NewValue, value))
					{
						Entity.NewValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NewValue);
				}
			}
		}
		
		public System.String OldValue
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.OldValue;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.OldValue, value))
					{
						Entity.OldValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OldValue);
				}
			}
		}
		
		public System.String UpdatedByName
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.UpdatedByName;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.UpdatedByName, value))
					{
						Entity.UpdatedByName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedByName);
				}
			}
		}
		
		public System.String UserRole
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.UserRole;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.UserRole, value))
					{
						Entity.UserRole = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserRole);
				}
			}
		}
		

		/// <summary>
		/// Wraps an existing entity and turns dirty marking on from the start by chaining with
		/// true.
		/// </summary>
		public EntityProjectAuditEventLogDetailViewModel(EntityProjectAuditEventLogDetail entity,
            INavigationContext context)
            : this(entity, context, true)
        {
		}
		
		/// <summary>
		/// The third base argument is false here and true in the constructor that builds a new
		/// entity, so the base wrapper can tell a supplied entity from a freshly created one.
		/// </summary>
		public EntityProjectAuditEventLogDetailViewModel(EntityProjectAuditEventLogDetail entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
		}
		
		public EntityProjectAuditEventLogDetailViewModel(INavigationContext context) :
			this(context, true)
        {
		}
		
		/// <summary>
		/// Builds a fresh empty entity to wrap and passes true to mark it as newly created.
		/// </summary>
		public EntityProjectAuditEventLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityProjectAuditEventLogDetail(), context, true, isStartMarkingDirty, true)
        {
		}
		
		/// <summary>
		/// No entity is supplied here; if Entity stays unset, the null checks make reads return
		/// null and writes do nothing.
		/// </summary>
		public EntityProjectAuditEventLogDetailViewModel() : base()
		{
		}
	}
}
