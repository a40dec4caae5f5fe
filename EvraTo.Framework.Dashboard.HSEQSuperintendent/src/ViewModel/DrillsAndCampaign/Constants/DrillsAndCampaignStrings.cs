namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Constants
{
    /// <summary>
    /// This is the Activity string constant class which contains all the navigation parameter name
    /// </summary>
    public static class DrillsAndCampaignStrings
    {
        /// <summary>
        /// The active content tab navigation parameter name
        /// </summary>
        public const string ContentNavigationParameterName = "ContentTabItemViewModel";

        /// <summary>
        /// The active filter navigation parameter name
        /// </summary>
        public const string FilterNavigationParameterName = "FilterItemViewModel";

        /// <summary>
        /// The selected vessel parameter name
        /// </summary>
        public const string SelectedVesselParameterName = "SelectedVessel";

        /// <summary>
        /// The type id
        /// </summary>
        public const string SelectedTypeParameterName = "ParameterType";

        /// <summary>
        /// Navigation parameter key for the selected tab item.
        /// </summary>
        public const string SelectedTabItem = "SelectedTabItem";

        /// <summary>
        /// The type id
        /// </summary>
        public const string TypeId = "TypeId";

        /// <summary>
        /// These three management flags use the same strings as in ActivityStrings. A parameter set
        /// through either class can be read with the other.
        /// </summary>
        public const string IsEnteringMgmt = "IsEnteringMgmt";

        public const string IsLeavingMgmt = "IsLeavingMgmt";

        public const string IsLeftMgmt = "IsLeftMgmt";

        /// <summary>
        /// Navigation parameter key for the drills and campaign list.
        /// </summary>
        public const string DrillAndCampaignList = "DrillAndCampaignList";

    }
}
