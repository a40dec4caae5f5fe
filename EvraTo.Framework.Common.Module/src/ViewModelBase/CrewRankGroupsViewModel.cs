/*
 * Wraps a CrewRankGroups entity in bindable properties that read and write straight through to it,
 * and adds one validation rule and a display string. Both constructors run OnInitialised, which
 * registers the rule. They differ in whether a fresh entity is created and in the third flag
 * passed to the base. Each setter writes the entity first, then calls AddConditionalIsDirty on a
 * real change, then raises notification.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewRankGroupsViewModel : BaseEntityWrapper<CrewRankGroups>
    {
        /// <summary>
        /// Every property here follows the same setter pattern. With no Entity the assignment is
        /// ignored and no notification is raised. With an Entity, notification is raised even when
        /// the value is unchanged, but AddConditionalIsDirty runs only when object.Equals reports a
        /// difference.
        /// </summary>
        public string RankGroupId
        {
            get
            {
                return Entity?.RankGroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankGroupId, value))
                    {
                        Entity.RankGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankGroupId);
                }
            }
        }

        public string RankGroupDescription
        {
            get
            {
                return Entity?.RankGroupDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankGroupDescription, value))
                    {
                        Entity.RankGroupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankGroupDescription);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // Reads as false when there is no Entity, so a missing entity looks the same as an
                // inactive group, including in DisplayMemberPathWithActiveFlag.
                return Entity?.IsActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsSystemGroup
        {
            get
            {
                return Entity?.IsSystemGroup ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSystemGroup, value))
                    {
                        Entity.IsSystemGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSystemGroup);
                }
            }
        }

        /// <summary>
        /// Creates a new empty CrewRankGroups to wrap and passes true as the third base argument,
        /// where the existing-entity constructor passes false.
        /// </summary>
        public CrewRankGroupsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewRankGroups(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public string DisplayMemberPathWithActiveFlag
        {
            get
            {
                // Recomputed on every read. A blank description or an active group returns the
                // description unchanged. Otherwise the suffix is appended with no separating
                // space, so an inactive "Deck" reads "Deck(In Active)".
                return string.IsNullOrWhiteSpace(RankGroupDescription) || IsActive ? RankGroupDescription : RankGroupDescription + "(In Active)";
            }
        }

        #region Custom Methods
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => RankGroupDescription,
            () =>
            {
                // Null, empty and whitespace-only descriptions are all rejected; an empty string
                // is returned when there is nothing to report.
                if (string.IsNullOrWhiteSpace(RankGroupDescription))
                {
                    return $"Name cannot be blank.";
                }
                return string.Empty;
            });
        }
        #endregion
    
        /// <summary>
        /// Initializes a new instance of <see cref="CrewRankGroupsViewModel"/> over an existing entity.
        /// </summary>
        public CrewRankGroupsViewModel(CrewRankGroups entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the supplied entity, so the rule is
            // registered against that entity.
            OnInitialised();
        }
}
}
