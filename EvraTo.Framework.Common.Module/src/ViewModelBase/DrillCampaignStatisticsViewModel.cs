/*
 * Exposes the DueCount and OverDueCount of a DrillCampaignStatistics entity as bindable integers
 * read from and written to the inherited Entity, marking it dirty only on a change.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignStatisticsViewModel : BaseEntityWrapper<DrillCampaignStatistics>
    {
		public System.Int32 DueCount
		{

			get
            {
				// Reads 0 when there is no Entity, which cannot be told apart from a stored count
				// of zero.
				return this.Entity != null ? this.Entity.DueCount : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DueCount, value))
					{
						this.Entity.DueCount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DueCount);
				}
			}
		}

		public System.Int32 OverDueCount
		{

			get
            {
				return this.Entity != null ? this.Entity.OverDueCount : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					// The two counts are set independently; neither setter changes the other.
					if (!object.Equals(this.Entity.OverDueCount, value))
					{
						this.Entity.OverDueCount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.OverDueCount);
				}
			}
		}

    }
}
