/*
 * Wraps one WorkFlowMaintainerRoleResponse so its role id, role name and module id can be bound
 * and edited. Each property forwards to the Entity: reads give null without one, and writes are
 * dropped without one. A write of a different value calls AddConditionalIsDirty, and every write
 * that reaches an Entity raises a change notification.
 */
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkFlowMaintainerRoleResponseViewModel : BaseEntityWrapper<WorkFlowMaintainerRoleResponse>
    {
        #region All Properties

        public string RoleId
        {
            get => Entity != null ? Entity.RoleId : default;
            set
            {
                if (Entity != null)
                {
                    // Ordinal string comparison, so re-assigning the same role id leaves the dirty
                    // state as it was, though the notification is still raised.
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get => Entity != null ? Entity.RoleName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string ModuleId
        {
            get => Entity != null ? Entity.ModuleId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }

        #endregion
    }
}
