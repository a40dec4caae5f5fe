/*
 * Wraps a header reports request entity for binding, with each property forwarding to the Entity
 * held by BaseEntityWrapper. Setters do nothing without an entity. When an entity is present, they
 * call AddConditionalIsDirty only if the new value differs and then raise a change notification.
 * Getters fall back to the type's default when no entity is attached.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HeaderReportsRequestViewModel : BaseEntityWrapper<HeaderReportsRequest>
    {
        public string CoyOrFleetId
        {
            get
            {
                return Entity != null ? Entity.CoyOrFleetId : default;

            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyOrFleetId, value))
                    {
                        Entity.CoyOrFleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyOrFleetId);
                }
            }
        }

        public bool isVessel
        {
            get
            {
                // Forwarded under the same lowercase name the entity uses; false when no entity is
                // attached.
                return Entity != null ? Entity.isVessel : default;

            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.isVessel, value))
                    {
                        Entity.isVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isVessel);
                }
            }
        }

        /// <summary>
        /// Has no getter, so a view or caller can push the report type into the entity, but it
        /// cannot be read back through this wrapper.
        /// </summary>
        public ReportMasterType MasterReportsType
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterReportsType, value))
                    {
                        Entity.MasterReportsType = value;
                        AddConditionalIsDirty();
                    }
                    // The name is passed through nameof rather than a lambda, because a lambda
                    // reading a property that has no getter would not compile.
                    RaisePropertyChanged(nameof(MasterReportsType));
                }
            }

        }

        public string ChartId
        {
            get
            {
                return Entity != null ? Entity.ChartId : default;

            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartId, value))
                    {
                        Entity.ChartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartId);
                }
            }
        }

        public bool? IsFetchForQuarterly
        {
            get
            {
                // Null both when no entity is attached and when the entity itself holds null.
                return Entity?.IsFetchForQuarterly;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFetchForQuarterly, value))
                    {
                        Entity.IsFetchForQuarterly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchForQuarterly);
                }
            }
        }
    }
}
