/*
 * Wraps an InspectionChapterReferenceResponse entity so bindings can read and write its seven
 * string fields through view-model properties. Each getter reads straight from the base class's
 * Entity and yields null when no entity is wrapped. Each setter writes to the entity only when the
 * value differs, calls AddConditionalIsDirty in that case, and then raises a change notification.
 * The constructors that take an entity pass false as the third base argument, while the
 * context-only ones create a fresh entity and pass true. isStartMarkingDirty is true unless the
 * caller supplies it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class InspectionChapterReferenceResponseViewModel : BaseEntityWrapper<InspectionChapterReferenceResponse>
	{
		/// <summary>
		/// Reads and writes the wrapped entity's IcrId; every property below repeats the same get,
		/// compare, set and notify pattern, so a change to that pattern has to be made in each one.
		/// </summary>
		public String IcrId 
		{ 
			get 
			{ 
				return Entity?.IcrId; 
			} 
			set 
			{
				// With no wrapped entity the assignment is dropped silently and no notification is
				// raised, so a bound control keeps showing the null that the getter returns.
				if (Entity != null)
				{
					// Object.Equals compares strings by value and treats two nulls as equal, so
					// assigning "Q1" over "Q1", or null over null, skips both the write and the
					// dirty call.
					if( !Object.Equals(Entity.IcrId, value) )
					{
						Entity.IcrId = value;
						AddConditionalIsDirty();
                    }
					// The notification is raised even when the value was unchanged, so listeners
					// still hear about a same-value assignment; only the dirty marking depends on
					// a real change.
					RaisePropertyChanged(() => this.IcrId);
				}
			}
		}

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
					if( !Object.Equals(Entity.InspectionReferenceNumber, value) )
					{
						Entity.InspectionReferenceNumber = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.InspectionReferenceNumber);
				}
			}
		}

		public String Chapter 
		{ 
			get 
			{ 
				return Entity?.Chapter; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Chapter, value) )
					{
						Entity.Chapter = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Chapter);
				}
			}
		}

		public String QuestionNumber 
		{ 
			get 
			{ 
				return Entity?.QuestionNumber; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.QuestionNumber, value) )
					{
						Entity.QuestionNumber = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.QuestionNumber);
				}
			}
		}

		public String Description 
		{ 
			get 
			{ 
				return Entity?.Description; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Description, value) )
					{
						Entity.Description = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Description);
				}
			}
		}

		public String NtyId 
		{ 
			get 
			{ 
				return Entity?.NtyId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.NtyId, value) )
					{
						Entity.NtyId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.NtyId);
				}
			}
		}

		/// <summary>
		/// Last of the seven pass-through string properties; none of them validates, trims or
		/// normalizes its value, so an empty string is stored as given and counts as a change from
		/// null.
		/// </summary>
		public String RiskAssessmentArea 
		{ 
			get 
			{ 
				return Entity?.RiskAssessmentArea; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.RiskAssessmentArea, value) )
					{
						Entity.RiskAssessmentArea = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.RiskAssessmentArea);
				}
			}
		}


		 /// <summary>
		 /// Viewmodel for InspectionChapterReferenceResponse entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">InspectionChapterReferenceResponse entity</param>
		 public InspectionChapterReferenceResponseViewModel(InspectionChapterReferenceResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceResponseViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionChapterReferenceResponseViewModel(InspectionChapterReferenceResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceResponseViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public InspectionChapterReferenceResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="InspectionChapterReferenceResponseViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public InspectionChapterReferenceResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new InspectionChapterReferenceResponse(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// InspectionChapterReferenceResponseViewModel Constructor
		/// </summary>
		public InspectionChapterReferenceResponseViewModel() : base()
		{
		}
	}
}
