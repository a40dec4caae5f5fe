namespace EvraTo.Framework.Common.ModuleNavigation.Drydock
{
    /// <summary>
    /// Opens the views of the Drydock area.
    /// </summary>
    public interface IDrydockNavigation
    {
        /// <summary>
        /// Opens the view NavigateDrydockStartView stands for.
        /// </summary>
        void NavigateDrydockStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);
    }
}
