/*
 * Wraps an OnboardCrewTeamDetail entity so its fields can be bound as view-model properties. Each
 * getter reads straight from Entity and falls back to null, false or 0 when no entity is attached.
 * Each setter writes to Entity only when the new value differs, marks the wrapper through
 * AddConditionalIsDirty, and then raises a change notification. A blank-name validation rule for
 * TeamName is registered through AddPropertyValidation.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    ///     Onboard Crew Team Detail ViewModel to expose entity as wrapper view model with
    ///     entity properties for MVVM binding support
    /// </summary>
    public class OnboardCrewTeamDetailViewModel : BaseEntityWrapper<OnboardCrewTeamDetail>
    {
        #region Public Entity properties

        public string CthId
        {
            // With no entity attached, bound controls see null rather than throwing.
            get => Entity != null ? Entity.CthId : null;
            // Like every setter here, it does nothing when Entity is null: no write, no dirty mark
            // and no notification.
            set
            {
                if (Entity != null)
                {
                    // The static Equals treats two nulls as equal, so setting null over null
                    // leaves the dirty state untouched.
                    if (!Equals(Entity.CthId, value))
                    {
                        Entity.CthId = value;
                        AddConditionalIsDirty();
                    }

                    // This runs whenever an entity exists, even if the value was equal and nothing
                    // was written.
                    RaisePropertyChanged(() => CthId);
                }
            }
        }

        public string ParentCthId
        {
            get => Entity != null ? Entity.ParentCthId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentCthId, value))
                    {
                        Entity.ParentCthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentCthId);
                }
            }
        }

        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string TeamName
        {
            get => Entity != null ? Entity.TeamName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TeamName);
                }
            }
        }

        public string Description
        {
            get => Entity != null ? Entity.Description : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public bool IsActive
        {
            // Reports false when no entity is attached, which looks the same as an inactive team.
            get => Entity != null && Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    // The bool values are boxed and compared by value, so setting true over true
                    // marks nothing dirty.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string TeamLevel
        {
            get => Entity != null ? Entity.TeamLevel : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TeamLevel, value))
                    {
                        Entity.TeamLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamLevel);
                }
            }
        }

        public int TeamSeqNo
        {
            // Without an entity this reads 0, which cannot be told apart from a real sequence
            // number of 0.
            get => Entity != null ? Entity.TeamSeqNo : 0;
            set
            {
                if (Entity != null)
                {
                    // The comparison is by value, so assigning 3 over 3 skips the write and the
                    // dirty mark but still notifies.
                    if (!Equals(Entity.TeamSeqNo, value))
                    {
                        Entity.TeamSeqNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamSeqNo);
                }
            }
        }

        #endregion Public Entity properties

        #region Validation

        private void AddValidations()
        {
            // The rule yields the message "Team name cannot be blank" for null, empty or
            // whitespace-only names such as "  ", and returns null, meaning valid, for anything
            // else.
            AddPropertyValidation(() => TeamName, () => string.IsNullOrWhiteSpace(TeamName) ? string.Format(@"{0} cannot be blank", @"Team name") : null);
        }

        #endregion Validation
    }
}
