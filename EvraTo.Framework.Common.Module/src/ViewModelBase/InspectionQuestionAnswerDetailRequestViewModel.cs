using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionQuestionAnswerDetailRequest for binding. With no entity, getters return
	/// null and setters are dropped without notification.
	/// </summary>
	public class InspectionQuestionAnswerDetailRequestViewModel : BaseEntityWrapper<InspectionQuestionAnswerDetailRequest>
	{
	
		#region Properties 
		public string VesselId
		{
			get
			{
				return this.Entity != null ? this.Entity.VesselId : default(string);
			}
			// The entity check comes first, so a value set before an entity is present is lost
			// rather than kept for later.
			set
			{
				if (this.Entity != null)
				{
					// Strings compare by ordinal value, so only a real text difference, including
					// letter case, marks the request dirty.
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					// Raised even when the value was equal, so setting the same value again
					// refreshes bindings without flagging an edit.
					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>
		/// VesselId, VrpId and VstId are stored independently, and changing one never resets the
		/// others.
		/// </summary>
		public string VrpId
		{
			get
			{
				return this.Entity != null ? this.Entity.VrpId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.VrpId, value))
					{
						this.Entity.VrpId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VrpId);
				}
			}
		}
		public string VstId
		{
			get
			{
				return this.Entity != null ? this.Entity.VstId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.VstId, value))
					{
						this.Entity.VstId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VstId);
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
		public InspectionQuestionAnswerDetailRequestViewModel(InspectionQuestionAnswerDetailRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionQuestionAnswerDetailRequestViewModel(InspectionQuestionAnswerDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionQuestionAnswerDetailRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionQuestionAnswerDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionQuestionAnswerDetailRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionQuestionAnswerDetailRequestViewModel() {}
		#endregion
	}
}
