/*
 * Wraps a CrewOilMajorRequirementsDetails entity so its fields can be bound and edited while
 * tracking whether edits changed anything. Each property forwards to the matching member of
 * Entity. With no entity, the getter returns the type's default and the setter does nothing.
 * Otherwise, a differing value is written through and AddConditionalIsDirty is called, and change
 * notification is raised whether or not the value differed. The properties are independent; none
 * reads or updates another.
 */
using System;

using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewOilMajorRequirementsDetailsViewModel : BaseEntityWrapper<CrewOilMajorRequirementsDetails>
    {
        public string OmrId
        {
            // Returns null when there is no entity, the same as an entity whose id is unset, so
            // null here cannot be used to detect a missing entity.
            get => Entity != null ? Entity.OmrId : default;
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value: null and an empty string differ, so switching
                    // between them marks the entity dirty.
                    if (!object.Equals(Entity.OmrId, value))
                    {
                        Entity.OmrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrId);
                }
            }
        }

        public string OmrName
        {
            get => Entity != null ? Entity.OmrName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OmrName, value))
                    {
                        Entity.OmrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrName);
                }
            }
        }

        public decimal? OmrRank
        {
            get => Entity != null ? Entity.OmrRank : default;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on decimals ignores trailing zeros. Writing 1.00 over a stored
                    // 1.0 is therefore not a change and leaves the dirty state alone, though
                    // notification still fires.
                    if (!object.Equals(Entity.OmrRank, value))
                    {
                        Entity.OmrRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrRank);
                }
            }
        }

        public decimal? OmrOperator
        {
            get => Entity != null ? Entity.OmrOperator : default;
            set
            {
                if (Entity != null)
                {
                    // Null and 0 are distinct values here, so setting 0 over null marks the entity
                    // dirty.
                    if (!object.Equals(Entity.OmrOperator, value))
                    {
                        Entity.OmrOperator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrOperator);
                }
            }
        }

        public decimal? OmrType
        {
            get => Entity != null ? Entity.OmrType : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OmrType, value))
                    {
                        Entity.OmrType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrType);
                }
            }
        }

        public bool? OmrIsVMS
        {
            // Three states: null, false and true. Without an entity this reads null, and moving
            // from null to false counts as a change that marks the entity dirty.
            get => Entity != null ? Entity.OmrIsVMS : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OmrIsVMS, value))
                    {
                        Entity.OmrIsVMS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrIsVMS);
                }
            }
        }

        public string OmrNotes
        {
            get => Entity != null ? Entity.OmrNotes : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OmrNotes, value))
                    {
                        Entity.OmrNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrNotes);
                }
            }
        }
        private bool _isInRankRequirement;

        public decimal? OmrRankMinimum
        {
            get => Entity != null ? Entity.OmrRankMinimum : default;
            set
            {
                if (Entity != null)
                {
                    // Same comparison as the other decimal members: 5 over 5.0 is no change, while
                    // 0 over null is one.
                    if (!object.Equals(Entity.OmrRankMinimum, value))
                    {
                        Entity.OmrRankMinimum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrRankMinimum);
                }
            }
        }
        private bool _isExpRequirement;
        private bool _isTypeRequirement;

        /// <summary>
        /// A null Entity silently discards any assignment here, including clearing the value to
        /// null, and raises no notification.
        /// </summary>
        public decimal? OmrAllTanker
        {
            get => Entity != null ? Entity.OmrAllTanker : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OmrAllTanker, value))
                    {
                        Entity.OmrAllTanker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OmrAllTanker);
                }
            }
        }
        private bool _isInAllTanker;
    }
}
