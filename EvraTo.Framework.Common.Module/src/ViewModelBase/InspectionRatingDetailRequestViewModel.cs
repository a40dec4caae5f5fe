using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps an InspectionRatingDetailRequest for binding. Without an entity, getters return
	/// defaults, including null for Rating, and setters are ignored.
	/// </summary>
	public class InspectionRatingDetailRequestViewModel : BaseEntityWrapper<InspectionRatingDetailRequest>
	{
	
		#region Properties 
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
					// String ids compare case-sensitively, so a difference in letter case alone
					// counts as an edit.
					if (!Object.Equals(this.Entity.RatingId, value))
					{
						this.Entity.RatingId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => RatingId);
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
		/// Holds a reference to an InspectionRatingPresentDetail object. Changing members inside
		/// that object does not go through this setter, so such edits neither mark the request
		/// dirty nor raise a notification for Rating.
		/// </summary>
		public InspectionRatingPresentDetail Rating
		{
			get
			{
				return this.Entity != null ? this.Entity.Rating : default(InspectionRatingPresentDetail);
			}
			set
			{
				if (this.Entity != null)
				{
					// Change detection uses InspectionRatingPresentDetail's own Equals. Assigning
					// the same instance again is never treated as a change.
					if (!Object.Equals(this.Entity.Rating, value))
					{
						this.Entity.Rating = value;
						this.AddConditionalIsDirty();
					}
					// Raised on every set while an entity exists, whether or not the value
					// changed.
					this.RaisePropertyChanged(() => Rating);
				}
			}
		}
		/// <summary>
		/// SectionId, SdlId and TopLevelSectionId are stored independently, and nothing here keeps
		/// them consistent with one another.
		/// </summary>
		public string SectionId
		{
			get
			{
				return this.Entity != null ? this.Entity.SectionId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.SectionId, value))
					{
						this.Entity.SectionId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => SectionId);
				}
			}
		}
		public string SdlId
		{
			get
			{
				return this.Entity != null ? this.Entity.SdlId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.SdlId, value))
					{
						this.Entity.SdlId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => SdlId);
				}
			}
		}
		public string TopLevelSectionId
		{
			get
			{
				return this.Entity != null ? this.Entity.TopLevelSectionId : default(string);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.TopLevelSectionId, value))
					{
						this.Entity.TopLevelSectionId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => TopLevelSectionId);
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
		public InspectionRatingDetailRequestViewModel(InspectionRatingDetailRequest entity, INavigationContext context) : this(entity,context, true) {}

		/// <summary>   
		///  Public constructor with entity, context, bool value if start editing should be marked as new or modified  
		/// </summary>   
		/// <param name="entity">Entity.</param>    
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingDetailRequestViewModel(InspectionRatingDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public constructor with navigationContext with "IsStartMarkingDirty" = true
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		public InspectionRatingDetailRequestViewModel(INavigationContext context) : this(context, true) {}
		/// <summary>    
		///  Public constructor with navigationContext and bool value, if start editing should be marked as new or modified
		/// </summary> 
		/// <param name="context">Class implementing INavigationContext interface, to be used with logic, that use INavigationContext.</param>    
		/// <param name="isStartMarkingDirty">Bool value, if start marking dirty.</param>    
		public InspectionRatingDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionRatingDetailRequest(), context, true, isStartMarkingDirty, true) {}

		/// <summary>    
		///  Public parameterless constructor
		/// </summary> 
		public InspectionRatingDetailRequestViewModel() {}
		#endregion
	}
}
