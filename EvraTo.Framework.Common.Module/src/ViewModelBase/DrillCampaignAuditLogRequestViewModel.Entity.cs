/*
 * Wraps a DrillCampaignAuditLogRequest so that its two string identifiers can be bound and edited,
 * with each change written straight through to base.Entity. A setter is ignored while no entity is
 * wrapped. Otherwise it calls AddConditionalIsDirty only when the new string differs by value from
 * the stored one, and then raises a change notification regardless.
 */
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignAuditLogRequestViewModel : BaseEntityWrapper<DrillCampaignAuditLogRequest>
    {
        public string VesselId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.VesselId, value) == false))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VdcId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VdcId;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // A change from null to an empty string counts as a difference here, so it
                    // triggers AddConditionalIsDirty.
                    if ((object.Equals(base.Entity.VdcId, value) == false))
                    {
                        base.Entity.VdcId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdcId);
                }
            }
        }

    }

}
