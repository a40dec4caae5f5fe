/*
 * Defines the "DISCHARGE DETAILS" tab for the same AdvancedNotificationDetail record as the
 * details tab. It has a runtime constructor that takes a context and a design-time constructor
 * that needs none.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
    public class AdvancedNotificationDischargeRobTabViewModel : TabItemViewModel<AdvancedNotificationDetail>
    {
        /// <summary>
        /// The last base flag is false here and true on the details tab. That is the only
        /// difference between the runtime constructors of the two tabs.
        /// </summary>
        public AdvancedNotificationDischargeRobTabViewModel(INavigationContext context)
            : base(context, "DISCHARGE DETAILS", true, false)
        {

        }

        public AdvancedNotificationDischargeRobTabViewModel()
            : base(NavigationContext.DesignContext(), "DISCHARGE DETAILS", false)
        {
            if (IsInDesignMode)
            {

            }
        }
    }
}
