using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an IncidentStatusAnalysis. StatusAnalysisId is the value Equals below compares; the
	/// other fields are read and written straight through.
	/// </summary>
	public class IncidentStatusAnalysisViewModel : BaseEntityWrapper<IncidentStatusAnalysis>
	{
		public String Abbreviation 
		{ 
			get 
			{ 
				return Entity?.Abbreviation; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Abbreviation, value) )
					{
						Entity.Abbreviation = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Abbreviation);
				}
			}
		}

		public String Addit 
		{ 
			get 
			{ 
				return Entity?.Addit; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Addit, value) )
					{
						Entity.Addit = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Addit);
				}
			}
		}

		public Boolean Deleted 
		{ 
			get 
			{ 
				// With no entity the getter returns false, which looks the same as a record whose
				// Deleted flag is false.
				return Entity?.Deleted ?? default(Boolean); 
			} 
			set 
			{
				if (Entity != null)
				{
					// Boolean and Int32 values are boxed here and compared by value, so writing
					// the same flag or number again does not mark the record dirty.
					if( !Object.Equals(Entity.Deleted, value) )
					{
						Entity.Deleted = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Deleted);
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

		public String Devision 
		{ 
			get 
			{ 
				return Entity?.Devision; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Devision, value) )
					{
						Entity.Devision = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Devision);
				}
			}
		}

		public String LongDescription 
		{ 
			get 
			{ 
				return Entity?.LongDescription; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.LongDescription, value) )
					{
						Entity.LongDescription = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.LongDescription);
				}
			}
		}

		public Int32 Order 
		{ 
			get 
			{ 
				// Returns 0 when there is no entity, the same as a record whose Order is 0.
				return Entity?.Order ?? default(Int32); 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Order, value) )
					{
						Entity.Order = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Order);
				}
			}
		}

		public String Parent 
		{ 
			get 
			{ 
				return Entity?.Parent; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Parent, value) )
					{
						Entity.Parent = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.Parent);
				}
			}
		}

		public String StatusAnalysisId 
		{ 
			get 
			{ 
				return Entity?.StatusAnalysisId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.StatusAnalysisId, value) )
					{
						Entity.StatusAnalysisId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.StatusAnalysisId);
				}
			}
		}


		 /// <summary>
		 /// Viewmodel for IncidentStatusAnalysis entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">IncidentStatusAnalysis entity</param>
		 public IncidentStatusAnalysisViewModel(IncidentStatusAnalysis entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="IncidentStatusAnalysisViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public IncidentStatusAnalysisViewModel(IncidentStatusAnalysis entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="IncidentStatusAnalysisViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public IncidentStatusAnalysisViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="IncidentStatusAnalysisViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public IncidentStatusAnalysisViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new IncidentStatusAnalysis(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// IncidentStatusAnalysisViewModel Constructor
		/// </summary>
		public IncidentStatusAnalysisViewModel() : base()
		{
		}

		/// <summary>
		/// Compares two view models by their status analysis id.
		/// </summary>
		/// <param name="vm">The view model to compare with.</param>
		public bool Equals(IncidentStatusAnalysisViewModel vm)
		{
			// Two wrappers are equal when their StatusAnalysisId strings match ordinally. Both
			// null, as with two wrappers that have no entity, also counts as equal. No other field
			// is compared, so the rest of the record may differ.
			if (vm == null)
				return false;
			return Object.Equals(vm.StatusAnalysisId, StatusAnalysisId);
		}
	}
}
