namespace EvraTo.Framework.Common.ModuleNavigation.DundasBI
{
    /// <summary>
    /// Opens the views of the DundasBI area.
    /// </summary>
    public interface IDundasBINavigation
    {
        /// <summary>
        /// Opens the view NavigaetShipsureBISelectedItem stands for.
        /// </summary>
        void NavigaetShipsureBISelectedItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateDundasBI stands for.
        /// </summary>
        void NavigateDundasBI(EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
