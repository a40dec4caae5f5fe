namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Keys of the navigation parameter dictionaries the planned maintenance views exchange.
    /// </summary>
    public static class ParameterKey
    {
        /// <summary>
        /// The vessel menu item the view works on.
        /// </summary>
        public const string UserMenuItemParam = "UserMenuItemParam";

        /// <summary>
        /// The id of the navigation view that opened the view.
        /// </summary>
        public const string ParentNavigationIdKey = "ParentNavigationIdKey";

        /// <summary>
        /// The component selected in the vessel's component list.
        /// </summary>
        public const string SelectedVesselComponent = "SelectedVesselComponent";
    }
}
