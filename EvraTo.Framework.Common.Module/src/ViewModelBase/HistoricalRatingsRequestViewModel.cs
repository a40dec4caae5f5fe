using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a HistoricalRatingsRequest. Its two setters follow the shared pattern: ignored without
	/// an entity, dirty-marked only on a real change, notified regardless.
	/// </summary>
	public class HistoricalRatingsRequestViewModel : BaseEntityWrapper<HistoricalRatingsRequest>
	{
		public String SectionId 
		{ 
			get 
			{ 
				return Entity?.SectionId; 
			} 
			set 
			{
				// Without this guard the setter would throw when the entity is null. As written,
				// the assignment is dropped and no notification is raised.
				if (Entity != null)
				{
					if( !Object.Equals(Entity.SectionId, value) )
					{
						Entity.SectionId = value;
						AddConditionalIsDirty();
                    }
					// This is raised even when the value is unchanged, so listeners can receive a
					// notification for a write that marked nothing dirty.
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
		 /// Viewmodel for HistoricalRatingsRequest entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">HistoricalRatingsRequest entity</param>
		 public HistoricalRatingsRequestViewModel(HistoricalRatingsRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalRatingsRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public HistoricalRatingsRequestViewModel(HistoricalRatingsRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalRatingsRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public HistoricalRatingsRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalRatingsRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public HistoricalRatingsRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new HistoricalRatingsRequest(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// HistoricalRatingsRequestViewModel Constructor
		/// </summary>
		public HistoricalRatingsRequestViewModel() : base()
		{
		}
	}
}
