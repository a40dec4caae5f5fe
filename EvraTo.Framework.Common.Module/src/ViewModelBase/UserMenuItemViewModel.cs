/*
 * Wraps a UserMenuItem entity for binding in menu lists. Each getter returns the type's default
 * when there is no entity. Each setter writes through, marks the wrapper dirty only on a real
 * change, and always raises the notification. One constructor hands an entity and navigation
 * context to the base. The parameterless one leaves wrapping to the base class's own default.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserMenuItemViewModel : BaseEntityWrapper<UserMenuItem>
    {
        public string Identifier { get { return Entity == null ? null : Entity.Identifier; } set { if (Entity != null) { if (!object.Equals(Entity.Identifier, value)) { Entity.Identifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Identifier); } } }
        public string DisplayText { get { return Entity == null ? null : Entity.DisplayText; } set { if (Entity != null) { if (!object.Equals(Entity.DisplayText, value)) { Entity.DisplayText = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DisplayText); } } }
        /// <summary>
        /// Without an entity this yields default(UserMenuItemType), the enum's zero value, whether
        /// or not that value is a named member.
        /// </summary>
        public UserMenuItemType UserMenuItemType { get { return Entity == null ? default(UserMenuItemType) : Entity.UserMenuItemType; } set { if (Entity != null) { if (!object.Equals(Entity.UserMenuItemType, value)) { Entity.UserMenuItemType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UserMenuItemType); } } }
        public bool HasChildren { get { return Entity == null ? false : Entity.HasChildren; } set { if (Entity != null) { if (!object.Equals(Entity.HasChildren, value)) { Entity.HasChildren = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => HasChildren); } } }
        /// <summary>
        /// Returns false when there is no entity, which looks the same as an entity where this is
        /// explicitly false.
        /// </summary>
        public bool IsVesForwardPlanningApplicable { get { return Entity == null ? false : Entity.IsVesForwardPlanningApplicable; } set { if (Entity != null) { if (!object.Equals(Entity.IsVesForwardPlanningApplicable, value)) { Entity.IsVesForwardPlanningApplicable = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsVesForwardPlanningApplicable); } } }
        public bool IsOptimiserEnabled { get { return Entity == null ? false : Entity.IsOptimiserEnabled; } set { if (Entity != null) { if (!object.Equals(Entity.IsOptimiserEnabled, value)) { Entity.IsOptimiserEnabled = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsOptimiserEnabled); } } }
        public string VesselGenType { get { return Entity == null ? null : Entity.VesselGenType; } set { if (Entity != null) { if (!object.Equals(Entity.VesselGenType, value)) { Entity.VesselGenType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselGenType); } } }
        /// <summary>
        /// An int despite the Is prefix. It returns 0 without an entity, and comparisons go through
        /// boxed int equality.
        /// </summary>
        public int IsVesselWithNoCoyId { get { return Entity == null ? 0 : Entity.IsVesselWithNoCoyId; } set { if (Entity != null) { if (!object.Equals(Entity.IsVesselWithNoCoyId, value)) { Entity.IsVesselWithNoCoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsVesselWithNoCoyId); } } }
        /// <summary>
        /// Nullable, so null is returned both for a missing entity and for an entity whose value is
        /// unset.
        /// </summary>
        public bool? IsVesselWithPostFixture { get { return Entity == null ? null : Entity.IsVesselWithPostFixture; } set { if (Entity != null) { if (!object.Equals(Entity.IsVesselWithPostFixture, value)) { Entity.IsVesselWithPostFixture = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsVesselWithPostFixture); } } }

        /// <summary>
        /// Passes only entity and context to the base, so whatever defaults the base's two-argument
        /// constructor applies are used here.
        /// </summary>
        public UserMenuItemViewModel(UserMenuItem entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new menu item with no navigation context, for lists that create their items
        /// themselves.
        /// </summary>
        public UserMenuItemViewModel()
        {
        }
    }
}
