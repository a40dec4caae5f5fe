/*
 * Wraps a per-vessel order summary for a buyer so a view can bind to the vessel identifiers,
 * current position and order count. Each property reads through to the entity and returns null or
 * 0 without one. Its setter writes back and marks the wrapper dirty only on a real change, and it
 * notifies whenever an entity is present.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BuyerVesselsOrderSummaryViewModel : BaseEntityWrapper<BuyerVesselsOrderSummary>
    {
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so a VesId value that
                    // differs only in letter case counts as a change.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesName
        {
            get => Entity?.VesName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public VesselPosition VesselCurrentPosition
        {
            get => Entity?.VesselCurrentPosition;
            set
            {
                if (Entity != null)
                {
                    // Compared with object.Equals, so unless the position type overrides Equals, a
                    // new instance with the same contents still counts as a change and marks the
                    // wrapper dirty.
                    if (!object.Equals(Entity.VesselCurrentPosition, value))
                    {
                        Entity.VesselCurrentPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselCurrentPosition);
                }
            }
        }

        public int TotalOrdersForVessel
        {
            // Reads 0 without an entity; equal counts compare equal after boxing, so setting the
            // same total again leaves the dirty state alone.
            get => Entity != null ? Entity.TotalOrdersForVessel : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalOrdersForVessel, value))
                    {
                        Entity.TotalOrdersForVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalOrdersForVessel);
                }
            }
        }

        public string FleetId
        {
            get => Entity?.FleetId;
            set
            {
                if (Entity != null)
                {
                    // With no entity the setter stores nothing and raises no notification.
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
    }
}
