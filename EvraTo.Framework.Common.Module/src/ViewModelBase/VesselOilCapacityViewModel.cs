/*
 * Binds the Volume and Weight of a VesselOilCapacity to the view and stores edits directly on
 * Entity. A setter marks the wrapper dirty only when the value actually changes, and raises
 * PropertyChanged after every write made while an Entity is attached.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceClass.Resources.CommonModule;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOilCapacityViewModel : BaseEntityWrapper<VesselOilCapacity>
    {
        private bool? _isOilTypeAlert;
        private bool _bunkerOilLabelTypeMandatory;

        public decimal? Volume
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.Volume; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 1.0 with 1.00 leaves the
                    // wrapper clean. Replacing null with 0 counts as a change.
                    if (!object.Equals(this.Entity.Volume, value))
                    {
                        this.Entity.Volume = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Volume);
                }
            }
        }

        public decimal? Weight
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.Weight; }
            set
            {
                if (this.Entity != null)
                {
                    // Weight is compared the same way as Volume, and a null Entity makes the whole
                    // assignment a no-op.
                    if (!object.Equals(this.Entity.Weight, value))
                    {
                        this.Entity.Weight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Weight);
                }
            }
        }
    }
}
