using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionAuditLogLight row. ValId is the value Equals below compares.
	/// </summary>
	public partial class InspectionAuditLogLightViewModel : BaseEntityWrapper<InspectionAuditLogLight>
	{
		public String Action 
		{ 
			get 
			{ 
				return Entity?.Action; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Action, value) )
					{
						Entity.Action = value;
						AddConditionalIsDirty();
                    }
					// The notification goes out after the entity is written, so a handler that
					// reads the property back sees the new value.
					RaisePropertyChanged(() => this.Action);
				}
			}
		}

		public String EventTypeName 
		{ 
			get 
			{ 
				return Entity?.EventTypeName; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.EventTypeName, value) )
					{
						Entity.EventTypeName = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.EventTypeName);
				}
			}
		}

		public String InspectionId 
		{ 
			get 
			{ 
				return Entity?.InspectionId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InspectionId, value) )
					{
						Entity.InspectionId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.InspectionId);
				}
			}
		}

		public String RoleId 
		{ 
			get 
			{ 
				return Entity?.RoleId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.RoleId, value) )
					{
						Entity.RoleId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.RoleId);
				}
			}
		}

		public String UpdatedBy 
		{ 
			get 
			{ 
				return Entity?.UpdatedBy; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.UpdatedBy, value) )
					{
						Entity.UpdatedBy = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.UpdatedBy);
				}
			}
		}

		public String UserDisplayName 
		{ 
			get 
			{ 
				return Entity?.UserDisplayName; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.UserDisplayName, value) )
					{
						Entity.UserDisplayName = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.UserDisplayName);
				}
			}
		}

		public String VaeId 
		{ 
			get 
			{ 
				return Entity?.VaeId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VaeId, value) )
					{
						Entity.VaeId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.VaeId);
				}
			}
		}

		public String ValId 
		{ 
			get 
			{ 
				return Entity?.ValId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.ValId, value) )
					{
						Entity.ValId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.ValId);
				}
			}
		}

		public String UserRole 
		{ 
			get 
			{ 
				return Entity?.UserRole; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.UserRole, value) )
					{
						Entity.UserRole = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.UserRole);
				}
			}
		}


		 /// <summary>
		 /// Viewmodel for InspectionAuditLogLight entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">InspectionAuditLogLight entity</param>
		 public InspectionAuditLogLightViewModel(InspectionAuditLogLight entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionAuditLogLightViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionAuditLogLightViewModel(InspectionAuditLogLight entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionAuditLogLightViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public InspectionAuditLogLightViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionAuditLogLightViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionAuditLogLightViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new InspectionAuditLogLight(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// InspectionAuditLogLightViewModel Constructor
		/// </summary>
		public InspectionAuditLogLightViewModel() : base()
		{
		}

		/// <summary>
		/// Compares two view models by their audit log id.
		/// </summary>
		/// <param name="vm">The view model to compare with.</param>
		public bool Equals(InspectionAuditLogLightViewModel vm)
		{
			// Equality rests on ValId alone, compared ordinally. Two wrappers whose ValId is null,
			// such as two without an entity, compare equal.
			return Object.Equals(vm.ValId, ValId);
		}
	}
}
