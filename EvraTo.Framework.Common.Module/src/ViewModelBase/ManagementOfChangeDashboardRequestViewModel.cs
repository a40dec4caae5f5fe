/*
 * Wraps a ManagementOfChangeDashboardRequest so a view can bind to its menu item, menu type, fleet
 * and vessel selection and three show flags. Every property forwards to the wrapped Entity.
 * Setters are ignored while no entity is present. Otherwise they write the value and call
 * AddConditionalIsDirty only when it differs under object.Equals, and they call
 * RaisePropertyChanged on every set that reaches an entity.
 */
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ManagementOfChangeDashboardRequestViewModel : BaseEntityWrapper<ManagementOfChangeDashboardRequest>
    {
        public UserMenuItem Item
        {
            get
            {
                // Item is a reference. A caller that edits its members in place bypasses this
                // setter, so neither AddConditionalIsDirty nor RaisePropertyChanged runs.
                return Entity != null ? Entity.Item : default;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals defers to UserMenuItem's own Equals. Without an override that
                    // is reference identity, so assigning a new instance with identical contents
                    // still counts as a change.
                    if (!object.Equals(Entity.Item, value))
                    {
                        Entity.Item = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Item);
                }
            }
        }
        public string MenuType
        {
            get
            {
                return Entity != null ? Entity.MenuType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MenuType, value))
                    {
                        Entity.MenuType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuType);
                }
            }
        }
        public string FleetId
        {
            get
            {
                // This returns null without an entity. FleetId and VesselId are stored separately
                // and neither setter touches the other, so choosing a new fleet leaves the
                // previous VesselId in place.
                return Entity != null ? Entity.FleetId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public bool IsShowExpiredPermit
        {
            get
            {
                // Without an entity this returns false, the same value as an unset flag, so a
                // binding cannot tell the two cases apart.
                return Entity != null ? Entity.IsShowExpiredPermit : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value. Setting true over a stored true
                    // skips the write and AddConditionalIsDirty, but still notifies below.
                    if (!object.Equals(Entity.IsShowExpiredPermit, value))
                    {
                        Entity.IsShowExpiredPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowExpiredPermit);
                }
            }
        }
        public bool IsShowOpenEscalation
        {
            get
            {
                return Entity != null ? Entity.IsShowOpenEscalation : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowOpenEscalation, value))
                    {
                        Entity.IsShowOpenEscalation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowOpenEscalation);
                }
            }
        }
        public bool IsShowApprovedEscalation
        {
            get
            {
                return Entity != null ? Entity.IsShowApprovedEscalation : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsShowApprovedEscalation, value))
                    {
                        Entity.IsShowApprovedEscalation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowApprovedEscalation);
                }
            }
        }
    }
}
