/*
 * Exposes an InspectionComponentMapping entity as bindable properties: seven string identifiers
 * and an IsDeleted flag. Getters read the entity held by the base class, giving null for the
 * strings and false for the flag when no entity is wrapped. Setters write through only on a real
 * change and call AddConditionalIsDirty in that case, and they raise property-changed whenever an
 * entity is present. The constructors either wrap a supplied entity, passing false to the base, or
 * create an empty entity, passing true; isStartMarkingDirty is true unless given.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class InspectionComponentMappingViewModel : BaseEntityWrapper<InspectionComponentMapping>
	{
		/// <summary>
		/// ItcId is a plain pass-through that keeps no copy of its own, so reads reflect whatever
		/// the entity currently holds, including values set on the entity directly.
		/// </summary>
		public String ItcId 
		{ 
			get 
			{ 
				return Entity?.ItcId; 
			} 
			set 
			{
				if (Entity != null)
				{
					// A differing value, such as "S2" replacing "S1", is written and marks the
					// change; an equal value leaves both the entity and the dirty state untouched.
					if( !Object.Equals(Entity.ItcId, value) )
					{
						Entity.ItcId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.ItcId);
				}
			}
		}

		public String VesselId 
		{ 
			get 
			{ 
				return Entity?.VesselId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VesselId, value) )
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

		public String SectionId 
		{ 
			get 
			{ 
				return Entity?.SectionId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.SectionId, value) )
					{
						Entity.SectionId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SectionId);
				}
			}
		}

		public String PtrId 
		{ 
			get 
			{ 
				return Entity?.PtrId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.PtrId, value) )
					{
						Entity.PtrId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.PtrId);
				}
			}
		}

		/// <summary>
		/// PgrId, TemplateId and InspectionTypeId follow the same rules as the identifiers above:
		/// with a null entity, a read returns null and a write is dropped.
		/// </summary>
		public String PgrId 
		{ 
			get 
			{ 
				return Entity?.PgrId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.PgrId, value) )
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.PgrId);
				}
			}
		}

		public String TemplateId 
		{ 
			get 
			{ 
				return Entity?.TemplateId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.TemplateId, value) )
					{
						Entity.TemplateId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.TemplateId);
				}
			}
		}

		public String InspectionTypeId 
		{ 
			get 
			{ 
				return Entity?.InspectionTypeId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InspectionTypeId, value) )
					{
						Entity.InspectionTypeId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.InspectionTypeId);
				}
			}
		}

		/// <summary>
		/// The only non-string property; Entity?.IsDeleted is a nullable bool, so the ?? falls back
		/// to false when no entity is wrapped, and a binding cannot tell that apart from an entity
		/// whose flag is false.
		/// </summary>
		public Boolean IsDeleted 
		{ 
			get 
			{ 
				return Entity?.IsDeleted ?? default(Boolean); 
			} 
			set 
			{
				if (Entity != null)
				{
					// Both bools are boxed for Object.Equals, which compares their values, so
					// setting true over true does not mark the change.
					if( !Object.Equals(Entity.IsDeleted, value) )
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
                    }
					// Raised on every assignment while an entity exists, so setting false again
					// still notifies listeners.
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}


		 /// <summary>
		 /// Viewmodel for InspectionComponentMapping entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">InspectionComponentMapping entity</param>
		 public InspectionComponentMappingViewModel(InspectionComponentMapping entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionComponentMappingViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionComponentMappingViewModel(InspectionComponentMapping entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionComponentMappingViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public InspectionComponentMappingViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionComponentMappingViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionComponentMappingViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new InspectionComponentMapping(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// InspectionComponentMappingViewModel Constructor
		/// </summary>
		public InspectionComponentMappingViewModel() : base()
		{
		}
	}
}
