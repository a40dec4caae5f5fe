using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionOverviewPlanningRequest for binding. Every property reads and writes
	/// straight through to the entity. Without an entity, getters return the type default and
	/// setters do nothing, not even raise a change notification.
	/// </summary>
	public partial class InspectionOverviewPlanningRequestViewModel : BaseEntityWrapper<InspectionOverviewPlanningRequest>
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
					// Object.Equals boxes both values before comparing. Strings compare
					// case-sensitively, so a change in letter case alone counts as an edit and
					// marks the request dirty.
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					// Raised on every set while an entity exists, even when the value was equal
					// and nothing was marked dirty, so bound controls always re-read the value.
					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// Stored as given with no range check, so zero or negative values pass through.
		/// </summary>
		public int InDays
		{
			get
			{
				return this.Entity != null ? this.Entity.InDays : default(int);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InDays, value))
					{
						this.Entity.InDays = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => InDays);
				}
			}
		}
		/// <summary>
		/// IsDue, IsOverdue and IsNeverDone are stored independently, and setting one never clears
		/// the others.
		/// </summary>
		public bool IsDue
		{
			get
			{
				return this.Entity != null ? this.Entity.IsDue : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IsDue, value))
					{
						this.Entity.IsDue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsDue);
				}
			}
		}
		public bool IsOverdue
		{
			get
			{
				return this.Entity != null ? this.Entity.IsOverdue : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IsOverdue, value))
					{
						this.Entity.IsOverdue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsOverdue);
				}
			}
		}
		public bool IsNeverDone
		{
			get
			{
				return this.Entity != null ? this.Entity.IsNeverDone : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IsNeverDone, value))
					{
						this.Entity.IsNeverDone = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsNeverDone);
				}
			}
		}
		public string MenuType
		{
			get
			{
				return this.Entity != null ? this.Entity.MenuType : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.MenuType, value))
					{
						this.Entity.MenuType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => MenuType);
				}
			}
		}
		public string FleetId
		{
			get
			{
				return this.Entity != null ? this.Entity.FleetId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.FleetId, value))
					{
						this.Entity.FleetId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => FleetId);
				}
			}
		}
		/// <summary>
		/// Kept apart from FromDate and ToDate, so toggling it leaves the dates untouched.
		/// </summary>
		public bool ApplyDateFilter
		{
			get
			{
				return this.Entity != null ? this.Entity.ApplyDateFilter : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.ApplyDateFilter, value))
					{
						this.Entity.ApplyDateFilter = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => ApplyDateFilter);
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
		public InspectionOverviewPlanningRequestViewModel(InspectionOverviewPlanningRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionOverviewPlanningRequestViewModel(InspectionOverviewPlanningRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionOverviewPlanningRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionOverviewPlanningRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionOverviewPlanningRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionOverviewPlanningRequestViewModel() {}
		#endregion
	}
}
