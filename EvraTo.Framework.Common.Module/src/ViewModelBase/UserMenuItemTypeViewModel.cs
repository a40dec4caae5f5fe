/*
 * Wraps a UserMenuItemType entity in BaseEntityWrapper without adding any properties; the
 * constructors only decide which entity, context and flags reach the base constructor.
 */
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserMenuItemTypeViewModel : BaseEntityWrapper<UserMenuItemType>
    {
        #region Properties
        #endregion Properties
        #region Constructors

        /// <summary>
        /// Delegates to the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public UserMenuItemTypeViewModel(UserMenuItemType entity, INavigationContext context) : this(entity, context, true)
        {
            ;
        }

        public UserMenuItemTypeViewModel(UserMenuItemType entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public UserMenuItemTypeViewModel(INavigationContext context) : this(context, true)
        {
            ;
        }

        /// <summary>
        /// Builds a fresh UserMenuItemType and passes true as the third base argument, where the
        /// overload taking a caller's entity passes false.
        /// </summary>
        public UserMenuItemTypeViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new UserMenuItemType(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        public UserMenuItemTypeViewModel()
        {
            ;
        }
        #endregion Constructors
    }
}
