using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionChapterReferenceRequest with two string fields. Its setters have no
	/// effect without an entity, mark dirty only on a real change, and notify on every write while
	/// an entity is present.
	/// </summary>
	public class InspectionChapterReferenceRequestViewModel : BaseEntityWrapper<InspectionChapterReferenceRequest>
	{
		public String InspectionReferenceNumber 
		{ 
			get 
			{ 
				return Entity?.InspectionReferenceNumber; 
			} 
			set 
			{
				if (Entity != null)
				{
					// The comparison is ordinal and case-sensitive, so retyping a reference number
					// in a different case counts as a change and marks the record dirty.
					if( !Object.Equals(Entity.InspectionReferenceNumber, value) )
					{
						Entity.InspectionReferenceNumber = value;
						// Runs only after the entity holds the new value, and only when the value
						// actually changed.
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.InspectionReferenceNumber);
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
		 /// Viewmodel for InspectionChapterReferenceRequest entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">InspectionChapterReferenceRequest entity</param>
		 public InspectionChapterReferenceRequestViewModel(InspectionChapterReferenceRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionChapterReferenceRequestViewModel(InspectionChapterReferenceRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public InspectionChapterReferenceRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionChapterReferenceRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new InspectionChapterReferenceRequest(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// InspectionChapterReferenceRequestViewModel Constructor
		/// </summary>
		public InspectionChapterReferenceRequestViewModel() : base()
		{
		}
	}
}
