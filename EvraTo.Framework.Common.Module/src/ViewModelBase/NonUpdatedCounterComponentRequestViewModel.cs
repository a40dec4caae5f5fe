/*
 * Wraps a NonUpdatedCounterComponentRequest so a view can set its vessel id and hotel-maintenance
 * flag through change-notifying properties. Setters write to the entity, mark the wrapper dirty
 * only on a real change, and then notify. A missing entity makes getters return null or false and
 * setters do nothing.
 */
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class NonUpdatedCounterComponentRequestViewModel : BaseEntityWrapper<NonUpdatedCounterComponentRequest>
	{
		
		///<summary>
		///The wrapper property representing the field NonUpdatedCounterComponentRequest.VesselId
		///</summary>
		public System.String VesselId
		{
			get
			{
				return this.Entity != null ? this.Entity.VesselId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// Assigning null over an empty vessel id counts as a change, because
					// object.Equals treats null and "" as different.
					if(!object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field NonUpdatedCounterComponentRequest.IsFromHotelMaintenance
		///</summary>
		public System.Boolean IsFromHotelMaintenance
		{
			get
			{
				// A missing entity reads as false, the same as an entity whose flag is false.
				return this.Entity != null ? this.Entity.IsFromHotelMaintenance : default(System.Boolean);
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.IsFromHotelMaintenance, value))
					{
						this.Entity.IsFromHotelMaintenance = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => IsFromHotelMaintenance);
				}
			}
		}

		public NonUpdatedCounterComponentRequestViewModel(NonUpdatedCounterComponentRequest entity, INavigationContext context) : this(entity, context, true) { }
		public NonUpdatedCounterComponentRequestViewModel(NonUpdatedCounterComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

		public NonUpdatedCounterComponentRequestViewModel(INavigationContext context) : this(context, true) { }
		/// <summary>
		/// Supplies a new request entity, so the properties work immediately; isStartMarkingDirty
		/// defaults to true through the one-argument overload above.
		/// </summary>
		public NonUpdatedCounterComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new NonUpdatedCounterComponentRequest(), context, true, isStartMarkingDirty, true) { }
		public NonUpdatedCounterComponentRequestViewModel() : base() { }
		
	}
}
