/*
 * Exposes the wrapped fuel request's bunker oil type as a bindable property. Reads give the enum
 * default when no entity is wrapped, and writes are dropped in that case.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class POSBunkeringFuelDetailRequestViewModel : BaseEntityWrapper<POSBunkeringFuelDetailRequest>
    {
        public VesselBunkerOilType BunkerOilType
        {
            get => Entity?.BunkerOilType ?? default(VesselBunkerOilType);
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, but the change notification is
                    // raised either way.
                    if (!Equals(Entity.BunkerOilType, value))
                    {
                        Entity.BunkerOilType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BunkerOilType);
                }
            }
        }
    }
}
