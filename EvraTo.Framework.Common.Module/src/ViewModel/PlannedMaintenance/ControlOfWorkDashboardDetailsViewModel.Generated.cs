/*
 * Wraps a ControlOfWorkDashboardDetails entity so its fields can be bound and edited. Each getter
 * reads through to base.Entity and returns the type's default when no entity is attached. Each
 * setter runs the same steps: a Changing hook that may replace the value, an equality check, the
 * store, a conditional dirty mark, a Changed hook, and then a property-changed notification. One
 * constructor builds a fresh entity and the other wraps an existing one. Both end in
 * OnInitialised, which lives in the hand-written partial half and may rewrite WorkOrderStatusCode.
 */
using System;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using RelayCommand = GalaSoft.MvvmLight.CommandWpf.RelayCommand;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;



using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;















namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
	public partial class ControlOfWorkDashboardDetailsViewModel :EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ControlOfWorkDashboardDetails>{
	///<param name="context">The navigation context for this view model</param>
	///<param name="isStartMarkingDirty">True to mark this view model as dirty, false otherwise.</param>
			public ControlOfWorkDashboardDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.PlannedMaintenance.ControlOfWorkDashboardDetails(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs only on the fresh-entity path and always before OnInitialised, so any
			// setup it does is already in place when OnInitialised derives IsWorkOrder.
			OnCreated();
						OnInitialised();
		}

			/// <summary>
			/// Wraps an entity that already exists. The fourth base argument, which the other
			/// constructor fills from isStartMarkingDirty, is fixed to true here, and the second
			/// flag is false instead of true.
			/// </summary>
			public ControlOfWorkDashboardDetailsViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.ControlOfWorkDashboardDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: base(entity, context, false, true, true)
		{
			// OnCreated is not called on this path. OnInitialised still runs, and its
			// WorkOrderStatusCode assignment goes through the setter, so a changed value marks the
			// wrapper dirty right after construction.
			OnInitialised();
		}
			#region Properties
		/// <summary>
		/// This is the pattern every property below follows, so a change to the steps here should
		/// be applied to all of them.
		/// </summary>
		public string PpwId
		{
			get
			{
				// With no entity attached the getter returns null rather than throwing, so
				// bindings can read before an entity exists.
				return (base.Entity != null) ? base.Entity.PpwId : default(string);
			}

			set
			{
				// A set with no entity is dropped silently: no hook runs, nothing is stored and no
				// notification is raised.
				if(base.Entity == null)
				{
					return ;
				}

				// The hook gets the value by ref, so an implementation can normalise or replace
				// it, and the comparison and store below then use the replaced value.
				OnPpwIdChanging(ref value);
				// object.Equals handles null on either side, so assigning null over null, or the
				// same string again, skips the store, the dirty mark and the Changed hook.
				if(!object.Equals(base.Entity.PpwId, value))
				{				
					base.Entity.PpwId = value;
					// Dirty marking happens only on a real change and before OnPpwIdChanged, so a
					// Changed handler already sees the updated dirty state.
					this.AddConditionalIsDirty();
					OnPpwIdChanged();
				}
				// The notification is raised even when nothing changed. For example, assigning "A"
				// twice raises two notifications but marks the wrapper dirty only once.
				this.RaisePropertyChanged(()=>PpwId);
			}
		}
		/// <summary>
		/// VesselId becomes the menu item Identifier when ViewAdhocJoc navigates to the work
		/// planning view.
		/// </summary>
		public string VesselId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.VesselId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnVesselIdChanging(ref value);
				if(!object.Equals(base.Entity.VesselId, value))
				{				
					base.Entity.VesselId = value;
					this.AddConditionalIsDirty();
					OnVesselIdChanged();
				}
				this.RaisePropertyChanged(()=>VesselId);
			}
		}
		public string VesselName
		{
			get
			{
				return (base.Entity != null) ? base.Entity.VesselName : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnVesselNameChanging(ref value);
				if(!object.Equals(base.Entity.VesselName, value))
				{				
					base.Entity.VesselName = value;
					this.AddConditionalIsDirty();
					OnVesselNameChanged();
				}
				this.RaisePropertyChanged(()=>VesselName);
			}
		}
		/// <summary>
		/// JobNumber is passed on as WorkPlanningJobNumber in the navigation parameter.
		/// </summary>
		public string JobNumber
		{
			get
			{
				return (base.Entity != null) ? base.Entity.JobNumber : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnJobNumberChanging(ref value);
				if(!object.Equals(base.Entity.JobNumber, value))
				{				
					base.Entity.JobNumber = value;
					this.AddConditionalIsDirty();
					OnJobNumberChanged();
				}
				this.RaisePropertyChanged(()=>JobNumber);
			}
		}
		public string JobTitle
		{
			get
			{
				return (base.Entity != null) ? base.Entity.JobTitle : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnJobTitleChanging(ref value);
				if(!object.Equals(base.Entity.JobTitle, value))
				{				
					base.Entity.JobTitle = value;
					this.AddConditionalIsDirty();
					OnJobTitleChanged();
				}
				this.RaisePropertyChanged(()=>JobTitle);
			}
		}
		/// <summary>
		/// When non-empty, StatusId becomes the only status filter on navigation. When null or
		/// empty, the eight default statuses are used instead.
		/// </summary>
		public string StatusId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.StatusId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnStatusIdChanging(ref value);
				if(!object.Equals(base.Entity.StatusId, value))
				{				
					base.Entity.StatusId = value;
					this.AddConditionalIsDirty();
					OnStatusIdChanged();
				}
				this.RaisePropertyChanged(()=>StatusId);
			}
		}
		/// <summary>
		/// OnInitialised compares this value with the WorkOrder source key to set IsWorkOrder. This
		/// setter does not recompute IsWorkOrder itself.
		/// </summary>
		public string MLAID_Source_type
		{
			get
			{
				return (base.Entity != null) ? base.Entity.MLAID_Source_type : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnMLAID_Source_typeChanging(ref value);
				if(!object.Equals(base.Entity.MLAID_Source_type, value))
				{				
					base.Entity.MLAID_Source_type = value;
					this.AddConditionalIsDirty();
					OnMLAID_Source_typeChanged();
				}
				this.RaisePropertyChanged(()=>MLAID_Source_type);
			}
		}
		public string WorkOrderStatusId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.WorkOrderStatusId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnWorkOrderStatusIdChanging(ref value);
				if(!object.Equals(base.Entity.WorkOrderStatusId, value))
				{				
					base.Entity.WorkOrderStatusId = value;
					this.AddConditionalIsDirty();
					OnWorkOrderStatusIdChanged();
				}
				this.RaisePropertyChanged(()=>WorkOrderStatusId);
			}
		}
		/// <summary>
		/// For rows whose source is not WorkOrder, OnInitialised overwrites this value with "Adhoc"
		/// through this setter.
		/// </summary>
		public string WorkOrderStatusCode
		{
			get
			{
				return (base.Entity != null) ? base.Entity.WorkOrderStatusCode : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnWorkOrderStatusCodeChanging(ref value);
				if(!object.Equals(base.Entity.WorkOrderStatusCode, value))
				{				
					base.Entity.WorkOrderStatusCode = value;
					this.AddConditionalIsDirty();
					OnWorkOrderStatusCodeChanged();
				}
				this.RaisePropertyChanged(()=>WorkOrderStatusCode);
			}
		}
		/// <summary>
		/// For the DateTime? properties, object.Equals compares the boxed values: two nulls are
		/// equal, equal dates are equal, and null against any date counts as a change.
		/// </summary>
		public DateTime? PlannedDate
		{
			get
			{
				return (base.Entity != null) ? base.Entity.PlannedDate : default(DateTime?);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnPlannedDateChanging(ref value);
				// Two values with the same ticks but a different DateTimeKind still compare equal
				// here, so such a set does not mark the wrapper dirty.
				if(!object.Equals(base.Entity.PlannedDate, value))
				{				
					base.Entity.PlannedDate = value;
					this.AddConditionalIsDirty();
					OnPlannedDateChanged();
				}
				this.RaisePropertyChanged(()=>PlannedDate);
			}
		}
		/// <summary>
		/// DueDate follows the same nullable comparison as PlannedDate.
		/// </summary>
		public DateTime? DueDate
		{
			get
			{
				return (base.Entity != null) ? base.Entity.DueDate : default(DateTime?);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnDueDateChanging(ref value);
				if(!object.Equals(base.Entity.DueDate, value))
				{				
					base.Entity.DueDate = value;
					this.AddConditionalIsDirty();
					OnDueDateChanged();
				}
				this.RaisePropertyChanged(()=>DueDate);
			}
		}
		public string JobClassId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.JobClassId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnJobClassIdChanging(ref value);
				if(!object.Equals(base.Entity.JobClassId, value))
				{				
					base.Entity.JobClassId = value;
					this.AddConditionalIsDirty();
					OnJobClassIdChanged();
				}
				this.RaisePropertyChanged(()=>JobClassId);
			}
		}
		public string Type
		{
			get
			{
				return (base.Entity != null) ? base.Entity.Type : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnTypeChanging(ref value);
				if(!object.Equals(base.Entity.Type, value))
				{				
					base.Entity.Type = value;
					this.AddConditionalIsDirty();
					OnTypeChanged();
				}
				this.RaisePropertyChanged(()=>Type);
			}
		}
		public string JobClassDescription
		{
			get
			{
				return (base.Entity != null) ? base.Entity.JobClassDescription : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnJobClassDescriptionChanging(ref value);
				if(!object.Equals(base.Entity.JobClassDescription, value))
				{				
					base.Entity.JobClassDescription = value;
					this.AddConditionalIsDirty();
					OnJobClassDescriptionChanged();
				}
				this.RaisePropertyChanged(()=>JobClassDescription);
			}
		}
		/// <summary>
		/// A non-empty RiskFactorId becomes a one-item RiskFactorIds list on navigation. An empty
		/// one sends null.
		/// </summary>
		public string RiskFactorId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.RiskFactorId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnRiskFactorIdChanging(ref value);
				if(!object.Equals(base.Entity.RiskFactorId, value))
				{				
					base.Entity.RiskFactorId = value;
					this.AddConditionalIsDirty();
					OnRiskFactorIdChanged();
				}
				this.RaisePropertyChanged(()=>RiskFactorId);
			}
		}
		public string RiskFactorName
		{
			get
			{
				return (base.Entity != null) ? base.Entity.RiskFactorName : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnRiskFactorNameChanging(ref value);
				if(!object.Equals(base.Entity.RiskFactorName, value))
				{				
					base.Entity.RiskFactorName = value;
					this.AddConditionalIsDirty();
					OnRiskFactorNameChanged();
				}
				this.RaisePropertyChanged(()=>RiskFactorName);
			}
		}
		public string RiskColor
		{
			get
			{
				return (base.Entity != null) ? base.Entity.RiskColor : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnRiskColorChanging(ref value);
				if(!object.Equals(base.Entity.RiskColor, value))
				{				
					base.Entity.RiskColor = value;
					this.AddConditionalIsDirty();
					OnRiskColorChanged();
				}
				this.RaisePropertyChanged(()=>RiskColor);
			}
		}
		/// <summary>
		/// SourceId is sent as WorkOrderId in the navigation parameter.
		/// </summary>
		public string SourceId
		{
			get
			{
				return (base.Entity != null) ? base.Entity.SourceId : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnSourceIdChanging(ref value);
				if(!object.Equals(base.Entity.SourceId, value))
				{				
					base.Entity.SourceId = value;
					this.AddConditionalIsDirty();
					OnSourceIdChanged();
				}
				this.RaisePropertyChanged(()=>SourceId);
			}
		}
		/// <summary>
		/// RiskDescription is the last generated property and uses the same set sequence. It is not
		/// read by the hand-written half.
		/// </summary>
		public string RiskDescription
		{
			get
			{
				return (base.Entity != null) ? base.Entity.RiskDescription : default(string);
			}

			set
			{
				if(base.Entity == null)
				{
					return ;
				}

				OnRiskDescriptionChanging(ref value);
				if(!object.Equals(base.Entity.RiskDescription, value))
				{				
					base.Entity.RiskDescription = value;
					this.AddConditionalIsDirty();
					OnRiskDescriptionChanged();
				}
				this.RaisePropertyChanged(()=>RiskDescription);
			}
		}

		#endregion
		/// <summary>
		/// A partial method with no implementing body is removed by the compiler together with its
		/// call sites. An unimplemented Changing hook therefore leaves the value exactly as
		/// assigned.
		/// </summary>
		partial void OnPpwIdChanging(ref string value);
		partial void OnPpwIdChanged();
		partial void OnVesselIdChanging(ref string value);
		partial void OnVesselIdChanged();
		partial void OnVesselNameChanging(ref string value);
		partial void OnVesselNameChanged();
		partial void OnJobNumberChanging(ref string value);
		partial void OnJobNumberChanged();
		partial void OnJobTitleChanging(ref string value);
		partial void OnJobTitleChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();
		partial void OnMLAID_Source_typeChanging(ref string value);
		partial void OnMLAID_Source_typeChanged();
		partial void OnWorkOrderStatusIdChanging(ref string value);
		partial void OnWorkOrderStatusIdChanged();
		partial void OnWorkOrderStatusCodeChanging(ref string value);
		partial void OnWorkOrderStatusCodeChanged();
		/// <summary>
		/// The date hooks take DateTime? by ref, so an implementation can clear or adjust the date
		/// before the comparison.
		/// </summary>
		partial void OnPlannedDateChanging(ref DateTime? value);
		partial void OnPlannedDateChanged();
		partial void OnDueDateChanging(ref DateTime? value);
		partial void OnDueDateChanged();
		partial void OnJobClassIdChanging(ref string value);
		partial void OnJobClassIdChanged();
		partial void OnTypeChanging(ref string value);
		partial void OnTypeChanged();
		partial void OnJobClassDescriptionChanging(ref string value);
		partial void OnJobClassDescriptionChanged();
		partial void OnRiskFactorIdChanging(ref string value);
		partial void OnRiskFactorIdChanged();
		partial void OnRiskFactorNameChanging(ref string value);
		partial void OnRiskFactorNameChanged();
		partial void OnRiskColorChanging(ref string value);
		partial void OnRiskColorChanged();
		partial void OnSourceIdChanging(ref string value);
		partial void OnSourceIdChanged();
		/// <summary>
		/// Implementing a Changed hook is the way to react to a field changing, since it runs only
		/// after a real change has been stored.
		/// </summary>
		partial void OnRiskDescriptionChanging(ref string value);
		partial void OnRiskDescriptionChanged();
	}

}
