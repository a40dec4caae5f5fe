/*
 * Wraps a MaintenanceAttributeLookupCode in the shared entity base class without adding any
 * properties, offering only the usual constructors.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MaintenanceAttributeLookupCodeViewModel : BaseEntityWrapper<MaintenanceAttributeLookupCode>
    {
        #region Constructors

        public MaintenanceAttributeLookupCodeViewModel(MaintenanceAttributeLookupCode entity, INavigationContext context)
            : this(entity, context, true) { }

        public MaintenanceAttributeLookupCodeViewModel(MaintenanceAttributeLookupCode entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public MaintenanceAttributeLookupCodeViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Unlike the other view models, which construct a new entity here, this passes the type's
        /// default value to the base while still passing true as the third argument.
        /// </summary>
        public MaintenanceAttributeLookupCodeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(default, context, true, isStartMarkingDirty, true) { }

        public MaintenanceAttributeLookupCodeViewModel()
        {

        }

        #endregion
    }
}
