/*
 * Wraps a VesselDischargeDetailsRequest entity, exposing its date range, discharge method and
 * inactive flag for binding. Setters write through only when an entity exists, mark the wrapper
 * dirty only on a real change, and raise PropertyChanged whenever an entity is present.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDischargeDetailsRequestViewModel : BaseEntityWrapper<VesselDischargeDetailsRequest>
    {
		#region Properties

		public DateTime StartDate
		{
			// With no entity attached the getter returns DateTime.MinValue rather than null,
			// because the property is not nullable.
			get { return Entity?.StartDate ?? default(DateTime); }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StartDate, value))
					{
						Entity.StartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartDate);
				}
			}
		}

		public DateTime EndDate
		{
			get { return Entity?.EndDate ?? default(DateTime); }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EndDate, value))
					{
						Entity.EndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndDate);
				}
			}
		}

		/// <summary>
		/// Returns null both when no entity is attached and when the entity has no discharge method
		/// set.
		/// </summary>
		public DischargeMethod? DischargeMethod
		{
			get { return Entity?.DischargeMethod; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DischargeMethod, value))
					{
						Entity.DischargeMethod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DischargeMethod);
				}
			}
		}

		public bool? Inactive
		{
			get { return Entity?.Inactive; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Inactive, value))
					{
						Entity.Inactive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Inactive);
				}
			}
		}

		#endregion
	}
}
