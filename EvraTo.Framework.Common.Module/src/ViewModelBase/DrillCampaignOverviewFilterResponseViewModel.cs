/*
 * Exposes a DrillCampaignOverviewFilterResponse entity's Description, Value and IsDefault as
 * bindable properties. They read from and write to the inherited Entity and mark it dirty only
 * when a value changes.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignOverviewFilterResponseViewModel : BaseEntityWrapper<DrillCampaignOverviewFilterResponse>
    {
		public System.String Description
		{

			get
            {
				return this.Entity != null ? this.Entity.Description : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Description);
				}
			}
		}

		public System.Int32 Value
		{

			get
            {
				// Falls back to 0 with no Entity, so callers cannot tell a missing entity from a
				// stored Value of 0.
				return this.Entity != null ? this.Entity.Value : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					// Boxed Int32 values compare numerically: 5 over 5 is no change, while 6 over
					// 5 is written and marks dirty.
					if (!object.Equals(this.Entity.Value, value))
					{
						this.Entity.Value = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Value);
				}
			}
		}

		public System.Boolean IsDefault
		{

			get
            {
				return this.Entity != null ? this.Entity.IsDefault : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsDefault, value))
					{
						this.Entity.IsDefault = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsDefault);
				}
			}
		}

    }
}
