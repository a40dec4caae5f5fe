using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionRatingDocumentRequest for binding. With no entity, getters return
	/// defaults and setters are ignored without notification.
	/// </summary>
	public partial class InspectionRatingDocumentRequestViewModel : BaseEntityWrapper<InspectionRatingDocumentRequest>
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
					// String ids compare case-sensitively, so a difference in letter case alone
					// counts as an edit.
					if (!Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					// Raised on every set while an entity exists, even for an unchanged value, so
					// bindings re-read it.
					this.RaisePropertyChanged(() => VesselId);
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
		/// <summary>
		/// A plain bool that reads false when no entity is present. It is stored independently of
		/// VesselId and VstId.
		/// </summary>
		public bool IsVesselView
		{
			get
			{
				return this.Entity != null ? this.Entity.IsVesselView : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.IsVesselView, value))
					{
						this.Entity.IsVesselView = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsVesselView);
				}
			}
		}
		/// <summary>
		/// Stored as given, and no check ties it to VisId or VstId.
		/// </summary>
		public string InspectionReportAttributeId
		{
			get
			{
				return this.Entity != null ? this.Entity.InspectionReportAttributeId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.InspectionReportAttributeId, value))
					{
						this.Entity.InspectionReportAttributeId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => InspectionReportAttributeId);
				}
			}
		}
		public string VisId
		{
			get
			{
				return this.Entity != null ? this.Entity.VisId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.VisId, value))
					{
						this.Entity.VisId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VisId);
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
		public InspectionRatingDocumentRequestViewModel(InspectionRatingDocumentRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingDocumentRequestViewModel(InspectionRatingDocumentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionRatingDocumentRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingDocumentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionRatingDocumentRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionRatingDocumentRequestViewModel() {}
		#endregion
	}
}
