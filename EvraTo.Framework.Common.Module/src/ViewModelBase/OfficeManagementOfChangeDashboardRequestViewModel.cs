/*
 * Wraps an OfficeManagementOfChangeDashboardRequest entity so its menu item, menu type, fleet,
 * vessel and two display flags can be bound and edited. Each property reads through to Entity and
 * returns null or false when none is attached. In that case writes are dropped without
 * notification. A write that changes the stored value marks the wrapper dirty via
 * AddConditionalIsDirty, and every write that reaches an entity raises PropertyChanged, whether or
 * not the value changed.
 */
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeManagementOfChangeDashboardRequestViewModel : BaseEntityWrapper<OfficeManagementOfChangeDashboardRequest>
    {
        public UserMenuItem Item
        {
            get { return Entity != null ? Entity.Item : default(UserMenuItem); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals defers to UserMenuItem's own Equals, so whether assigning a
                    // different instance counts as a change depends on that type.
                    if (!object.Equals(Entity.Item, value))
                    {
                        Entity.Item = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies even when the same item is assigned again, so bound views refresh
                    // on every write while an entity exists.
                    RaisePropertyChanged(() => Item);
                }
            }
        }

        public string MenuType
        {
            get { return Entity != null ? Entity.MenuType : default(string); }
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
            get { return Entity != null ? Entity.FleetId : default(string); }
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
            get { return Entity != null ? Entity.VesselId : default(string); }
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
            // Reads false when no entity is attached, so an unchecked flag and a missing request
            // look the same to the view.
            get { return Entity != null ? Entity.IsShowExpiredPermit : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // The booleans are boxed for the comparison; writing true over true only
                    // raises the notification and leaves the dirty state alone.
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
            // Same rule as IsShowExpiredPermit: false when no entity is attached.
            get { return Entity != null ? Entity.IsShowOpenEscalation : default(bool); }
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
    }
}
