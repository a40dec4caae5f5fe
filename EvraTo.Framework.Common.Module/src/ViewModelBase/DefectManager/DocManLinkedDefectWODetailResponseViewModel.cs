/*
 * Wraps a DocManLinkedDefectWODetailResponse so that each of its fields can be bound as a view
 * model property. Each property reads straight through to Entity and yields null when no entity is
 * wrapped, and each setter does nothing without an entity. A setter first passes the incoming
 * value by ref to its Changing hook, then compares the result with the stored field. Only when
 * they differ does it write the field, call AddConditionalIsDirty and then run the Changed hook.
 * The property-changed notification is raised after the comparison whether or not anything
 * changed, and constructors either wrap a supplied entity or create a fresh one before running the
 * lifecycle hooks.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel; 
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DefectManager 
{
	public partial class DocManLinkedDefectWODetailResponseViewModel : BaseEntityWrapper<DocManLinkedDefectWODetailResponse>
	{
		/// <summary>
		/// Receives the incoming value by reference, so whatever it leaves in value is what gets
		/// compared and stored; it runs before the equality check.
		/// </summary>
		private void OnVesIdChanging(ref string value) { }
		/// <summary>
		/// Runs only when the stored value actually changed, after the entity field has been
		/// written and AddConditionalIsDirty has been called.
		/// </summary>
		private void OnVesIdChanged() { }
		public string VesId
		{
			get { return Entity != null ? Entity.VesId : null; }
			set 
			{
				if(Entity != null)
				{
					OnVesIdChanging(ref value);
					// Object.Equals treats two nulls as equal and compares strings by content, so
					// setting "A" over an existing "A" skips the write, AddConditionalIsDirty and
					// the Changed hook, but still reaches the notification below.
					if(!Object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
						OnVesIdChanged();
					}
					// Raised even when the value was unchanged, so bindings refresh on every
					// assignment made while an entity is present.
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		private void OnVesNameChanging(ref string value) { }
		private void OnVesNameChanged() { }
		public string VesName
		{
			get { return Entity != null ? Entity.VesName : null; }
			set 
			{
				if(Entity != null)
				{
					OnVesNameChanging(ref value);
					if(!Object.Equals(Entity.VesName, value))
					{
						Entity.VesName = value;
						AddConditionalIsDirty();
						OnVesNameChanged();
					}
					RaisePropertyChanged(() => VesName);
				}
			}
		}
		private void OnDwoIdChanging(ref string value) { }
		private void OnDwoIdChanged() { }
		public string DwoId
		{
			get { return Entity != null ? Entity.DwoId : null; }
			set 
			{
				if(Entity != null)
				{
					OnDwoIdChanging(ref value);
					if(!Object.Equals(Entity.DwoId, value))
					{
						Entity.DwoId = value;
						AddConditionalIsDirty();
						OnDwoIdChanged();
					}
					RaisePropertyChanged(() => DwoId);
				}
			}
		}
		private void OnDefectNumberChanging(ref string value) { }
		private void OnDefectNumberChanged() { }
		public string DefectNumber
		{
			get { return Entity != null ? Entity.DefectNumber : null; }
			set 
			{
				if(Entity != null)
				{
					OnDefectNumberChanging(ref value);
					if(!Object.Equals(Entity.DefectNumber, value))
					{
						Entity.DefectNumber = value;
						AddConditionalIsDirty();
						OnDefectNumberChanged();
					}
					RaisePropertyChanged(() => DefectNumber);
				}
			}
		}
		private void OnDefectNameChanging(ref string value) { }
		private void OnDefectNameChanged() { }
		public string DefectName
		{
			get { return Entity != null ? Entity.DefectName : null; }
			set 
			{
				if(Entity != null)
				{
					OnDefectNameChanging(ref value);
					if(!Object.Equals(Entity.DefectName, value))
					{
						Entity.DefectName = value;
						AddConditionalIsDirty();
						OnDefectNameChanged();
					}
					RaisePropertyChanged(() => DefectName);
				}
			}
		}
		private void OnStatusChanging(ref string value) { }
		private void OnStatusChanged() { }
		public string Status
		{
			get { return Entity != null ? Entity.Status : null; }
			set 
			{
				if(Entity != null)
				{
					OnStatusChanging(ref value);
					if(!Object.Equals(Entity.Status, value))
					{
						Entity.Status = value;
						AddConditionalIsDirty();
						OnStatusChanged();
					}
					RaisePropertyChanged(() => Status);
				}
			}
		}
		private void OnStatusIdChanging(ref string value) { }
		private void OnStatusIdChanged() { }
		public string StatusId
		{
			get { return Entity != null ? Entity.StatusId : null; }
			set 
			{
				if(Entity != null)
				{
					OnStatusIdChanging(ref value);
					if(!Object.Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
						OnStatusIdChanged();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}
		private void OnStatusDescriptionChanging(ref string value) { }
		private void OnStatusDescriptionChanged() { }
		public string StatusDescription
		{
			get { return Entity != null ? Entity.StatusDescription : null; }
			set 
			{
				if(Entity != null)
				{
					OnStatusDescriptionChanging(ref value);
					if(!Object.Equals(Entity.StatusDescription, value))
					{
						Entity.StatusDescription = value;
						AddConditionalIsDirty();
						OnStatusDescriptionChanged();
					}
					RaisePropertyChanged(() => StatusDescription);
				}
			}
		}
		private void OnReportedDateChanging(ref DateTime? value) { }
		private void OnReportedDateChanged() { }
		public DateTime? ReportedDate
		{
			// default(DateTime?) is null, so an unwrapped view model reports no date rather than
			// DateTime.MinValue.
			get { return Entity != null ? Entity.ReportedDate : default(DateTime?); }
			set 
			{
				if(Entity != null)
				{
					OnReportedDateChanging(ref value);
					// The nullable dates are boxed for Object.Equals, which compares the dates
					// themselves; null against null counts as equal, while null against a date
					// does not.
					if(!Object.Equals(Entity.ReportedDate, value))
					{
						Entity.ReportedDate = value;
						AddConditionalIsDirty();
						OnReportedDateChanged();
					}
					RaisePropertyChanged(() => ReportedDate);
				}
			}
		}
		private void OnSystemAreaChanging(ref string value) { }
		private void OnSystemAreaChanged() { }
		public string SystemArea
		{
			get { return Entity != null ? Entity.SystemArea : null; }
			set 
			{
				if(Entity != null)
				{
					OnSystemAreaChanging(ref value);
					if(!Object.Equals(Entity.SystemArea, value))
					{
						Entity.SystemArea = value;
						AddConditionalIsDirty();
						OnSystemAreaChanged();
					}
					RaisePropertyChanged(() => SystemArea);
				}
			}
		}
		private void OnCategoryChanging(ref string value) { }
		private void OnCategoryChanged() { }
		public string Category
		{
			get { return Entity != null ? Entity.Category : null; }
			set 
			{
				if(Entity != null)
				{
					OnCategoryChanging(ref value);
					if(!Object.Equals(Entity.Category, value))
					{
						Entity.Category = value;
						AddConditionalIsDirty();
						OnCategoryChanged();
					}
					RaisePropertyChanged(() => Category);
				}
			}
		}
		private void OnSiteTypeDescriptionChanging(ref string value) { }
		private void OnSiteTypeDescriptionChanged() { }
		public string SiteTypeDescription
		{
			get { return Entity != null ? Entity.SiteTypeDescription : null; }
			set 
			{
				if(Entity != null)
				{
					OnSiteTypeDescriptionChanging(ref value);
					if(!Object.Equals(Entity.SiteTypeDescription, value))
					{
						Entity.SiteTypeDescription = value;
						AddConditionalIsDirty();
						OnSiteTypeDescriptionChanged();
					}
					RaisePropertyChanged(() => SiteTypeDescription);
				}
			}
		}
		private void OnPriorityChanging(ref string value) { }
		private void OnPriorityChanged() { }
		public string Priority
		{
			get { return Entity != null ? Entity.Priority : null; }
			set 
			{
				if(Entity != null)
				{
					OnPriorityChanging(ref value);
					if(!Object.Equals(Entity.Priority, value))
					{
						Entity.Priority = value;
						AddConditionalIsDirty();
						OnPriorityChanged();
					}
					RaisePropertyChanged(() => Priority);
				}
			}
		}
		#region Constructors
		
		/// <summary>
		/// Wraps an existing entity and defaults isStartMarkingDirty to true.
		/// </summary>
		public DocManLinkedDefectWODetailResponseViewModel(DocManLinkedDefectWODetailResponse entity, INavigationContext context)
			: this(entity,context,true)
		{		
		}
		/// <summary>
		/// Passes false as the third base argument, where the constructor that builds a new entity
		/// passes true; only OnInitialised runs here, not OnCreated.
		/// </summary>
		public DocManLinkedDefectWODetailResponseViewModel(DocManLinkedDefectWODetailResponse entity, INavigationContext context, bool isStartMarkingDirty):
			base(entity,context,false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		public DocManLinkedDefectWODetailResponseViewModel(INavigationContext context)
			: this(context,true)
		{			
		}
		/// <summary>
		/// Builds an empty DocManLinkedDefectWODetailResponse to wrap, then runs OnCreated before
		/// OnInitialised.
		/// </summary>
		public DocManLinkedDefectWODetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new DocManLinkedDefectWODetailResponse(),context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Supplies no entity and runs neither hook; each accessor above guards against Entity
		/// being null.
		/// </summary>
		public DocManLinkedDefectWODetailResponseViewModel()
		{
		}
		#endregion	
		private void OnCreated() { }
		private void OnInitialised() { }
	}
}
