/*
 * Carries the two string keys of a DrillCampaignVesselTrackerHistoryRequest entity, VdcId and
 * VesselId, as bindable properties that read from and write to the inherited Entity.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignVesselTrackerHistoryRequestViewModel : BaseEntityWrapper<DrillCampaignVesselTrackerHistoryRequest>
    {
		public System.String VdcId
		{

			get
            {
				return this.Entity != null ? this.Entity.VdcId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// Only an ordinal difference counts: "A" over "A" skips the write and the
					// dirty mark but still notifies.
					if (!object.Equals(this.Entity.VdcId, value))
					{
						this.Entity.VdcId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VdcId);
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
				// A set is ignored entirely while Entity is null, notification included.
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

    }
}
