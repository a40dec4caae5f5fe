/*
 * Wraps a FleetVesselDetail entity for binding, exposing three of its fields as properties that
 * read from the entity and write back to it. Reads return null or false while no entity is
 * attached, and writes are then dropped without raising any notification. A write that changes the
 * stored value calls AddConditionalIsDirty, while a write of an equal value skips that call but
 * still raises PropertyChanged.
 */
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FleetVesselDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<FleetVesselDetail>
    {
        public string FleetVesselId
        {
            get => Entity == null ? null : Entity.FleetVesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetVesselId, value))
                    {
                        Entity.FleetVesselId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => FleetVesselId);
                }
            }
        }

        public string VesselManagementId
        {
            get => Entity == null ? null : Entity.VesselManagementId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        public bool IsDeleted
        {
            // With no entity the flag reads as false, so a view bound here shows it unchecked
            // rather than empty.
            get => Entity == null ? false : Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        private string _vesselName;
    }
}
