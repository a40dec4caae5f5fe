using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionOverviewStatisticRequest for binding. Reads and writes go through the
	/// entity. With no entity, getters return defaults and setters are ignored.
	/// </summary>
	public partial class InspectionOverviewStatisticRequestViewModel : BaseEntityWrapper<InspectionOverviewStatisticRequest>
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
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					// The notification goes out on every set while an entity exists. Only a value
					// that differs by Object.Equals marks the request dirty.
					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// Compared case-sensitively, so an id that differs only in letter case counts as a change.
		/// </summary>
		public string InspectionTypeId
		{
			get
			{
				return this.Entity != null ? this.Entity.InspectionTypeId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InspectionTypeId, value))
					{
						this.Entity.InspectionTypeId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => InspectionTypeId);
				}
			}
		}
		/// <summary>
		/// Holds only true or false, and it reads false when no entity is present.
		/// </summary>
		public bool IsDetention
		{
			get
			{
				return this.Entity != null ? this.Entity.IsDetention : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IsDetention, value))
					{
						this.Entity.IsDetention = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsDetention);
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
		public InspectionOverviewStatisticRequestViewModel(InspectionOverviewStatisticRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionOverviewStatisticRequestViewModel(InspectionOverviewStatisticRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionOverviewStatisticRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionOverviewStatisticRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionOverviewStatisticRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionOverviewStatisticRequestViewModel() {}
		#endregion
	}
}
