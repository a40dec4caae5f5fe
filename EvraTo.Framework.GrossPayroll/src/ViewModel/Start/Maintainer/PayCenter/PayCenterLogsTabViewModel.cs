/*
 * Tab view model for the "LOGS" tab of a pay-centre detail. The design-time constructor takes no
 * context, and the runtime one passes the tab title and false to the tab base.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class PayCenterLogsTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<CostCenterDetailViewModel>
    {
        public PayCenterLogsTabViewModel()
        {
            if (IsInDesignMode)
            {
                // We are in VStudio designer
            }
        }
        public PayCenterLogsTabViewModel(INavigationContext NavigationContext) : base(NavigationContext, "LOGS", false)
        {
        }
    }
}
