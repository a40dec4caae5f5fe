/*
 * Wraps a PMEscalatedCrewDetails entity so that its nine text fields can be bound and edited, with
 * each property passing straight through to the entity field of the same name. While no entity is
 * attached, reads return null and writes are dropped. When an entity is attached, a write that
 * changes the stored value updates the entity and then calls AddConditionalIsDirty.
 * Property-changed is raised for every write to an attached entity, so the entity must be in place
 * before edits are expected to stick.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PMEscalatedCrewDetailsViewModel : BaseEntityWrapper<PMEscalatedCrewDetails>
    {
        #region Properties       


        /// <summary>
        /// Every property below repeats this shape. Equals here is the static object.Equals, so two
        /// nulls count as equal and strings compare by content. Setting "A" over a stored "A"
        /// leaves the entity and the dirty call untouched, but the notification still fires.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity == null ? null : Entity.CrewId;
            }
            set
            {
                // With no entity the setter does nothing: the value is lost and no notification
                // fires.
                if (Entity != null)
                {
                    // Comparing first stops a rebind of the same value from reaching
                    // AddConditionalIsDirty. Writing null over a null CrewId is also treated as no
                    // change.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so listeners also hear about repeated
                    // writes of an unchanged value.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewFirstName
        {
            get
            {
                return Entity == null ? null : Entity.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get
            {
                return Entity == null ? null : Entity.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CrewPoolDescription
        {
            get
            {
                return Entity == null ? null : Entity.CrewPoolDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }
        public string CMPCellDescription
        {
            get
            {
                return Entity == null ? null : Entity.CMPCellDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CMPCellDescription, value))
                    {
                        Entity.CMPCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMPCellDescription);
                }
            }
        }
        public string CrewPoolManager
        {
            get
            {
                return Entity == null ? null : Entity.CrewPoolManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPoolManager, value))
                    {
                        Entity.CrewPoolManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolManager);
                }
            }
        }
        public string PlanningHorizonLevel
        {
            get
            {
                return Entity == null ? null : Entity.PlanningHorizonLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningHorizonLevel, value))
                    {
                        Entity.PlanningHorizonLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningHorizonLevel);
                }
            }
        }
        /// <summary>
        /// Rank follows the same entity-guard and change-check rules. Nothing here validates the
        /// text, so any string, including an empty one, is stored as given.
        /// </summary>
        public string Rank
        {
            get
            {
                return Entity == null ? null : Entity.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        #endregion
    }
}
