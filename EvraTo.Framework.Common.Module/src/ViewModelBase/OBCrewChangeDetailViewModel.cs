/*
 * Wraps an OBCrewChangeDetail entity for WPF binding and exposes five of its fields as properties
 * that read from and write to the entity. Each getter falls back to false or null when no entity
 * is wrapped, and each setter is ignored then. With an entity, the wrapper is marked dirty only
 * when a value actually changes, while a change notification is raised on every set.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Shared.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no validation rules, save override or side effects; it only maps properties onto
    /// the entity.
    /// </summary>
    public class OBCrewChangeDetailViewModel : BaseEntityWrapper<OBCrewChangeDetail>
    {
        /// <summary>
        /// The bool properties compare boxed values via object.Equals, so writing true over true
        /// leaves the dirty state unchanged but still notifies bindings.
        /// </summary>
        [WpfDispatcher]
        public bool IsChangePersonalRank
        {
            get
            {
                return Entity == null ? false : Entity.IsChangePersonalRank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChangePersonalRank, value))
                    {
                        Entity.IsChangePersonalRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChangePersonalRank);
                }
            }
        }

        [WpfDispatcher]
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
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

        [WpfDispatcher]
        public bool IsCrewStructureApplicable
        {
            get
            {
                return Entity == null ? false : Entity.IsCrewStructureApplicable;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewStructureApplicable, value))
                    {
                        Entity.IsCrewStructureApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewStructureApplicable);
                }
            }
        }

        [WpfDispatcher]
        public bool IsCloseLineup
        {
            get
            {
                return Entity == null ? false : Entity.IsCloseLineup;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCloseLineup, value))
                    {
                        Entity.IsCloseLineup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCloseLineup);
                }
            }
        }

        /// <summary>
        /// object.Equals on strings is ordinal and case-sensitive, so changing only the letter case
        /// counts as a change and marks dirty; null and empty are distinct values here.
        /// </summary>
        [WpfDispatcher]
        public string LnpId
        {
            get
            {
                return Entity == null ? null : Entity.LnpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LnpId, value))
                    {
                        Entity.LnpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LnpId);
                }
            }
        }
    }
}
