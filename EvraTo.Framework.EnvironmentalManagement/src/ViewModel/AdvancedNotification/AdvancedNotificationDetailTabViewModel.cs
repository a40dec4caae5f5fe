/*
 * Defines the "DETAILS" tab for an AdvancedNotificationDetail record. The runtime constructor
 * takes a navigation context and the design-time one builds its own design context.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
    public class AdvancedNotificationDetailTabViewModel : TabItemViewModel<AdvancedNotificationDetail>
    {
        /// <summary>
        /// Passes true, true as the base flags, where the discharge tab passes true, false.
        /// </summary>
        public AdvancedNotificationDetailTabViewModel(INavigationContext context)
            : base(context, "DETAILS", true, true)
        {

        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and passes only one flag.
        /// </summary>
        public AdvancedNotificationDetailTabViewModel()
            : base(NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {

            }
        }
    }
}
