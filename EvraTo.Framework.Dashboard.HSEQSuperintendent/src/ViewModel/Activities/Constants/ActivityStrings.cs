namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Constants
{
    /// <summary>
    /// This is the Activity string constant class which contains all the navigation parameter name
    /// </summary>
    public static class ActivityStrings
    {
        /// <summary>
        /// The active content tab navigation parameter name
        /// </summary>
        public const string ContentNavigationParameterName = "ContentTabItemViewModel";

        /// <summary>
        /// The calendar filter navigation parameters name
        /// </summary>
        public const string CalendarNavigationParametersName = "CalendarFilterItemViewModel";

        /// <summary>
        /// The legend filter navigation parameters name
        /// </summary>
        public const string LegendNavigationParametersName = "LegendFilterItemViewModel";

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
        /// The type id
        /// </summary>
        public const string TypeId = "TypeId";

        /// <summary>
        /// Navigation parameter key for the entering-management flag. The sending and receiving
        /// view models must use the same key string.
        /// </summary>
        public const string IsEnteringMgmt = "IsEnteringMgmt";

        /// <summary>
        /// Key for the flag for vessels still in the process of leaving management.
        /// </summary>
        public const string IsLeavingMgmt = "IsLeavingMgmt";

        /// <summary>
        /// Key for the flag for vessels that have already left management. It is kept separate from
        /// IsLeavingMgmt.
        /// </summary>
        public const string IsLeftMgmt = "IsLeftMgmt";

        /// <summary>
        /// Navigation parameter key for an inspection count.
        /// </summary>
        public const string InspectionCount = "InspectionCount";
    }
}
