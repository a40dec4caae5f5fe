/*
 * Binds the fields of a DrillCampaignStatisticsRequest entity to the view: a UserMenuItem, a
 * vessel id, an optional date range, a view type and a day count. Each value lives on the
 * inherited Entity. Setters write through, call AddConditionalIsDirty on a change and then raise
 * PropertyChanged.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignStatisticsRequestViewModel : BaseEntityWrapper<DrillCampaignStatisticsRequest>
    {
			public UserMenuItem Item
		{

			get
            {
				return this.Entity != null ? this.Entity.Item : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// object.Equals defers to UserMenuItem's own Equals, so whether a different
					// instance counts as a change depends on how that type defines equality.
					if (!object.Equals(this.Entity.Item, value))
					{
						this.Entity.Item = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Item);
				}
			}
		}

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
					if (!object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

		public Nullable<System.DateTime> FromDate
		{

			get
            {
				// default(Nullable<DateTime>) is null, so a missing Entity and an unset FromDate
				// read the same.
				return this.Entity != null ? this.Entity.FromDate : default(Nullable<System.DateTime>);
            }
			set
			{
				if (this.Entity != null)
				{
					// A null Nullable boxes to null, so null over null is equal and skipped. A
					// date over null, or null over a date, is written.
					if (!object.Equals(this.Entity.FromDate, value))
					{
						this.Entity.FromDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.FromDate);
				}
			}
		}

		public Nullable<System.DateTime> ToDate
		{

			get
            {
				return this.Entity != null ? this.Entity.ToDate : default(Nullable<System.DateTime>);
            }
			set
			{
				if (this.Entity != null)
				{
					// ToDate is set on its own; neither date setter compares its value with the
					// other date.
					if (!object.Equals(this.Entity.ToDate, value))
					{
						this.Entity.ToDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ToDate);
				}
			}
		}

		public System.Int32 ViewType
		{

			get
            {
				// ViewType and InDays both fall back to 0 with no Entity, the same as a stored 0.
				return this.Entity != null ? this.Entity.ViewType : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ViewType, value))
					{
						this.Entity.ViewType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ViewType);
				}
			}
		}

		public System.Int32 InDays
		{

			get
            {
				return this.Entity != null ? this.Entity.InDays : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.InDays, value))
					{
						this.Entity.InDays = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.InDays);
				}
			}
		}

    }
}
