using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.DundasBI
{
    /// <summary>
    /// The navigation of the DundasBI area: each method opens the registered view its name stands for.
    /// </summary>
    public class DundasBINavigation : BaseModuleNavigation, IDundasBINavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DundasBINavigation(IModuleService moduleService)
            : base("DundasBI", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigaetShipsureBISelectedItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("DundasBI", "NavigaetShipsureBISelectedItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDundasBI(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("DundasBI", "DundasBIView", navigationContext);
        }
    }
}
