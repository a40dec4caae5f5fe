/*
 * Exposes the vessel identifier and six counters of a wrapped DrillAndCampaignLandingPageDetail as
 * bindable properties that read from and write through to base.Entity. Every property follows the
 * same pattern. The getter falls back to a default when no entity is wrapped. The setter writes to
 * the entity, calls AddConditionalIsDirty only on a real change, and then raises a change
 * notification. The wrapper keeps no values of its own, so the entity must be assigned before any
 * property is set, or the value is lost.
 */
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillAndCampaignLandingPageDetailViewModel : BaseEntityWrapper<DrillAndCampaignLandingPageDetail>
    {
        public string VesselId
        {
            get
            {
                // With no entity wrapped this reads null instead of throwing, so bindings see an
                // empty value.
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                // Without an entity the setter does nothing: the value is discarded and no
                // notification is raised.
                if ((base.Entity != null))
                {
                    // object.Equals compares strings by value, so assigning "A1" over "A1" skips
                    // the dirty step.
                    if ((object.Equals(base.Entity.VesselId, value) == false))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged; only the dirty
                    // call depends on a real change.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public int DrillCount
        {
            get
            {
                // Counts read 0 when no entity is wrapped, which a view cannot tell apart from a
                // genuine count of zero.
                return (base.Entity == null) ? 0 : base.Entity.DrillCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // The int is boxed for object.Equals, which still compares by value: setting 5
                    // over 5 skips AddConditionalIsDirty but still notifies.
                    if ((object.Equals(base.Entity.DrillCount, value) == false))
                    {
                        base.Entity.DrillCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DrillCount);
                }
            }
        }

        public int CampaignCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.CampaignCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.CampaignCount, value) == false))
                    {
                        base.Entity.CampaignCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CampaignCount);
                }
            }
        }

        public int TestCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.TestCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.TestCount, value) == false))
                    {
                        base.Entity.TestCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TestCount);
                }
            }
        }

        public int TrainingCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.TrainingCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.TrainingCount, value) == false))
                    {
                        base.Entity.TrainingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TrainingCount);
                }
            }
        }

        public int RescheduleCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.RescheduleCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.RescheduleCount, value) == false))
                    {
                        base.Entity.RescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RescheduleCount);
                }
            }
        }

        /// <summary>
        /// Repeats the guard, compare, dirty and notify steps of the other counters; a new counter
        /// should repeat all four.
        /// </summary>
        public int AwaitingApprovalCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.AwaitingApprovalCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.AwaitingApprovalCount, value) == false))
                    {
                        base.Entity.AwaitingApprovalCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AwaitingApprovalCount);
                }
            }
        }

    }

}
