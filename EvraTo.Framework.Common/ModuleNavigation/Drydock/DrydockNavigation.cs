using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Drydock
{
    /// <summary>
    /// The navigation of the Drydock area: each method opens the registered view its name stands for.
    /// </summary>
    public class DrydockNavigation : BaseModuleNavigation, IDrydockNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DrydockNavigation(IModuleService moduleService)
            : base("Drydock", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateDrydockStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("Drydock", "DrydockStartView", navigationContext, parameter);
        }
    }
}
