/*
 * Exposes the nullable project cargo flag of a vessel cargo detail for binding; with no entity it
 * reads null and ignores writes, and a new value is written and marks the wrapper dirty only when
 * it differs, while the change notice fires on every write.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselCargoDetailViewModel : BaseEntityWrapper<VesselCargoDetail>
    {
        public bool? IsProjectCargoRequired
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.IsProjectCargoRequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsProjectCargoRequired, value))
                    {
                        this.Entity.IsProjectCargoRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsProjectCargoRequired);
                }
            }
        }
    }
}
