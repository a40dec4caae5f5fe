/*
 * Exposes the MaintainerId of a DrillCampaignVesselTrackerRequest entity as one bindable string
 * over the inherited Entity.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignVesselTrackerRequestViewModel : BaseEntityWrapper<DrillCampaignVesselTrackerRequest>
    {
		public System.String MaintainerId
		{

			get
            {
				return this.Entity != null ? this.Entity.MaintainerId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// Writes and marks dirty only when the new id differs, case-sensitively, from
					// the stored one.
					if (!object.Equals(this.Entity.MaintainerId, value))
					{
						this.Entity.MaintainerId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.MaintainerId);
				}
			}
		}

    }
}
