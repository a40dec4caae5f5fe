namespace EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc
{
    /// <summary>
    /// Opens the views of the OfficeHazOcc area.
    /// </summary>
    public interface IOfficeHazOccNavigation
    {
        /// <summary>
        /// Opens the view NavigateToOfficeHazOccSafeActNaivigationView stands for.
        /// </summary>
        void NavigateToOfficeHazOccSafeActNaivigationView(object parameter);

        /// <summary>
        /// Opens the view NavigateToOfficeStartExisting stands for.
        /// </summary>
        void NavigateToOfficeStartExisting(object parameter);
    }
}
