/*
 * Holds the filter settings of a DrillCampaignVesselDetailFilter entity as bindable properties
 * over the inherited Entity: a vessel id, a date range, display flags, a day count and a title.
 * Every setter writes through to Entity, marks it dirty through AddConditionalIsDirty only on a
 * change, and then raises PropertyChanged.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignVesselDetailFilterViewModel : BaseEntityWrapper<DrillCampaignVesselDetailFilter>
    {
		public System.String VesId
		{

			get
            {
				// Null with no Entity, the same as a stored null VesId.
				return this.Entity != null ? this.Entity.VesId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesId);
				}
			}
		}

		public System.DateTime StartDate
		{

			get
            {
				// No Entity yields default(DateTime), which is DateTime.MinValue, since the type
				// is not nullable.
				return this.Entity != null ? this.Entity.StartDate : default(System.DateTime);
            }
			set
			{
				if (this.Entity != null)
				{
					// Dates compare by ticks only, so a value that differs just in Kind is treated
					// as unchanged and not written.
					if (!object.Equals(this.Entity.StartDate, value))
					{
						this.Entity.StartDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.StartDate);
				}
			}
		}

		public System.DateTime EndDate
		{

			get
            {
				return this.Entity != null ? this.Entity.EndDate : default(System.DateTime);
            }
			set
			{
				if (this.Entity != null)
				{
					// StartDate and EndDate are stored independently. No setter compares the two,
					// so an end before the start is kept as given.
					if (!object.Equals(this.Entity.EndDate, value))
					{
						this.Entity.EndDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.EndDate);
				}
			}
		}

		public System.Boolean IsCritical
		{

			get
            {
				return this.Entity != null ? this.Entity.IsCritical : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsCritical, value))
					{
						this.Entity.IsCritical = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsCritical);
				}
			}
		}

		public System.Boolean IsShowDue
		{

			get
            {
				return this.Entity != null ? this.Entity.IsShowDue : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					// IsShowDue and IsShowOverDue are separate flags. Setting one leaves the other
					// as it was, so both can be true or both false.
					if (!object.Equals(this.Entity.IsShowDue, value))
					{
						this.Entity.IsShowDue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsShowDue);
				}
			}
		}

		public System.Boolean IsShowOverDue
		{

			get
            {
				return this.Entity != null ? this.Entity.IsShowOverDue : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsShowOverDue, value))
					{
						this.Entity.IsShowOverDue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsShowOverDue);
				}
			}
		}

		public System.Int32 InDays
		{

			get
            {
				// Reads 0 with no Entity, like a stored 0; any Int32 is accepted on set.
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

		public System.String Title
		{

			get
            {
				return this.Entity != null ? this.Entity.Title : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// Title is compared ordinally: "Fire" over "fire" is a change.
					if (!object.Equals(this.Entity.Title, value))
					{
						this.Entity.Title = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Title);
				}
			}
		}

    }
}
