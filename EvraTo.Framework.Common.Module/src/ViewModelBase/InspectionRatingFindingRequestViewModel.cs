using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionRatingFindingRequest for binding. Every property reads and writes through
	/// the entity. Without one, getters return null and setters are dropped.
	/// </summary>
	public class InspectionRatingFindingRequestViewModel : BaseEntityWrapper<InspectionRatingFindingRequest>
	{
	
		#region Properties 
		public string VesselId
		{
			get
			{
				return this.Entity != null ? this.Entity.VesselId : default(string);
			}
			set
			{
				// A value set while no entity exists is discarded, not held for later.
				if (this.Entity != null)
				{
					// Only a value that differs by Object.Equals, which is case-sensitive for
					// strings, marks the request dirty.
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					// The notification is raised even when nothing changed, as long as an entity
					// exists.
					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// VesselId, RatingId and InspectionId are independent, so setting one leaves the others
		/// untouched.
		/// </summary>
		public string RatingId
		{
			get
			{
				return this.Entity != null ? this.Entity.RatingId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.RatingId, value))
					{
						this.Entity.RatingId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => RatingId);
				}
			}
		}
		public string InspectionId
		{
			get
			{
				return this.Entity != null ? this.Entity.InspectionId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InspectionId, value))
					{
						this.Entity.InspectionId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => InspectionId);
				}
			}
		}

		#endregion
		#region Constructors

		/// <summary>   
		///  Public constructor with entity and navigationContext with  "IsStartMarkingDirty" = true        
		/// </summary>   
		/// <param name="entity">Entity.</param>
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionRatingFindingRequestViewModel(InspectionRatingFindingRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingFindingRequestViewModel(InspectionRatingFindingRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionRatingFindingRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingFindingRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionRatingFindingRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionRatingFindingRequestViewModel() {}
		#endregion
	}
}
