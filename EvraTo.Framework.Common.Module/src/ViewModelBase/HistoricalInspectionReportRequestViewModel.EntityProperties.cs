using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a HistoricalInspectionReportRequest for binding. With no entity, every setter ignores
	/// the call and raises nothing. Otherwise it writes the entity and marks the record dirty only
	/// when the value differs, and it raises the change notification either way.
	/// </summary>
	public partial class HistoricalInspectionReportRequestViewModel : BaseEntityWrapper<HistoricalInspectionReportRequest>
	{
		public String VstId 
		{ 
			get 
			{ 
				return Entity?.VstId; 
			} 
			set 
			{
				if (Entity != null)
				{
					// Object.Equals treats two nulls as equal and compares strings ordinally and
					// case-sensitively. So "abc" written over "ABC" marks the record dirty, and an
					// empty string written over null also counts as a change.
					if( !Object.Equals(Entity.VstId, value) )
					{
						Entity.VstId = value;
						AddConditionalIsDirty();
                    }
					// MVVM Light takes the property name from the lambda, so renaming the property
					// keeps the notification in step with it.
					RaisePropertyChanged(() => this.VstId);
				}
			}
		}

		public String VesselId 
		{ 
			get 
			{ 
				return Entity?.VesselId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VesselId, value) )
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

		public String VrpId 
		{ 
			get 
			{ 
				return Entity?.VrpId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VrpId, value) )
					{
						Entity.VrpId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.VrpId);
				}
			}
		}

		public String TplId 
		{ 
			get 
			{ 
				return Entity?.TplId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.TplId, value) )
					{
						Entity.TplId = value;
						AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.TplId);
				}
			}
		}

		public String SectionId 
		{ 
			get 
			{ 
				return Entity?.SectionId; 
			} 
			set 
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.SectionId, value) )
					{
						Entity.SectionId = value;
						AddConditionalIsDirty();
                    }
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
		 /// Viewmodel for HistoricalInspectionReportRequest entity to keep track of entity changes (IsDirty)
		 /// </summary>
		 /// <param name="entity">HistoricalInspectionReportRequest entity</param>
		 public HistoricalInspectionReportRequestViewModel(HistoricalInspectionReportRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) 
            : this(entity, context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalInspectionReportRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="entity">The entity.</param>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public HistoricalInspectionReportRequestViewModel(HistoricalInspectionReportRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (entity, context, false, isStartMarkingDirty, true)
		{
			
		}
		

		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalInspectionReportRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 public HistoricalInspectionReportRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context) 
			: this(context, true)
		{
			
		}
		
		 /// <summary>
		 /// Initializes a new instance of the <see cref="HistoricalInspectionReportRequestViewModel"/> class.
		 /// </summary>
		 /// <param name="context">The context.</param>
		 /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		 public HistoricalInspectionReportRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) 
			: base (new HistoricalInspectionReportRequest(), context, true, isStartMarkingDirty, true)
		{
			
		}

		/// <summary>
		/// HistoricalInspectionReportRequestViewModel Constructor
		/// </summary>
		public HistoricalInspectionReportRequestViewModel() : base()
		{
		}
	}
}
