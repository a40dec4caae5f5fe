/*
 * Defines a tab titled "Links" whose behaviour comes entirely from TabItemViewModel.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class LinksDetailsSubTabViewModel : TabItemViewModel
    {
        public LinksDetailsSubTabViewModel(INavigationContext navigtionContext)
            : base(navigtionContext, "Links", false)
        { }
    }
}
