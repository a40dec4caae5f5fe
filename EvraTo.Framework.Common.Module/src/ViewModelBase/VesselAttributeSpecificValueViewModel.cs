/*
 * Exposes the nullable bit value of the wrapped attribute value for binding; with no entity it
 * reads null and ignores writes, and only a value different from the stored one, including a move
 * between null and false, marks the wrapper dirty.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAttributeSpecificValueViewModel : BaseEntityWrapper<VesselAttributeSpecificValue>
    {

        public bool? BitValue
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.BitValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BitValue, value))
                    {
                        this.Entity.BitValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BitValue);
                }
            }
        }

    }
}
