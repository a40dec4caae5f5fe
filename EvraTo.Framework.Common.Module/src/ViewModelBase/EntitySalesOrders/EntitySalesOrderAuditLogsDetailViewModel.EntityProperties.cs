/*
 * Presents four string fields of a sales order audit log detail entity as bindable properties that
 * read and write through to the wrapped Entity. Setters ignore writes when no entity is wrapped
 * and call AddConditionalIsDirty only when the value differs. They raise a change notification for
 * every write made while an entity is present. Constructors either wrap a given entity or build a
 * new empty one, and pass that choice and the dirty-marking flag on to the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
	public partial class EntitySalesOrderAuditLogsDetailViewModel : BaseEntityWrapper<EntitySalesOrderAuditLogsDetail>
	{
		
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
					// Comparison uses static object.Equals, so null and an empty string count as
					// different, while two equal strings count as the same even when they are
					// distinct instances.
					if(!object.Equals(Entity.Event, value))
					{
						Entity.Event = value;
						AddConditionalIsDirty();
					}
					// This sits outside the equality check, so an assignment that changes nothing
					// still raises the notification.
					RaisePropertyChanged(() => Event);
				}
			}
		}
		
		public System.String Action
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.Action;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.Action, value))
					{
						Entity.Action = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Action);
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
		/// Turns dirty marking on by default by chaining with true.
		/// </summary>
		public EntitySalesOrderAuditLogsDetailViewModel(EntitySalesOrderAuditLogsDetail entity,
            INavigationContext context)
            : this(entity, context, true)
        {
		}
		
		public EntitySalesOrderAuditLogsDetailViewModel(EntitySalesOrderAuditLogsDetail entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
		}
		
		public EntitySalesOrderAuditLogsDetailViewModel(INavigationContext context) :
			this(context, true)
        {
		}
		
		/// <summary>
		/// Wraps a newly constructed empty entity and passes true where the wrapping constructor
		/// passes false, so the base wrapper knows the entity is new.
		/// </summary>
		public EntitySalesOrderAuditLogsDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntitySalesOrderAuditLogsDetail(), context, true, isStartMarkingDirty, true)
        {
		}
		
		/// <summary>
		/// No entity is supplied here; if Entity stays unset, the accessors' null checks make reads
		/// return null and writes do nothing.
		/// </summary>
		public EntitySalesOrderAuditLogsDetailViewModel() : base()
		{
		}
	}
}
