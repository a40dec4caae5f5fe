/*
 * Exposes two engine fields of the wrapped entity for binding; each setter marks the wrapper dirty
 * only on a real change and always raises notification.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselEngineDetailViewModel: BaseEntityWrapper<VesselEngineDetail>
    { 
        #region --Properties--

        /// <summary>
        /// The property is non-nullable, so with no Entity the getter returns DateTime.MinValue and
        /// the setter ignores writes.
        /// </summary>
        public DateTime ParticularServiceDate
        {
            get { return Entity?.ParticularServiceDate ?? default(DateTime); }
            set
            {
                if (null != Entity)
                {
                    // Both values are boxed for object.Equals, so writing the same date again adds
                    // no dirty mark.
                    if (!object.Equals(Entity.ParticularServiceDate, value))
                    {
                        Entity.ParticularServiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParticularServiceDate);
                }
            }
        }

        public decimal? VesselPropellerPitch
        {
            get { return Entity?.VesselPropellerPitch; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.VesselPropellerPitch, value))
                    {
                        Entity.VesselPropellerPitch = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselPropellerPitch);
                }
            }
        }
        #endregion
    }
}
