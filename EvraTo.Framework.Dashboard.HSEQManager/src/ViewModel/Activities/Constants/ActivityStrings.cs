/*
 * Holds string names for activity navigation parameters and related flags. Some values differ from
 * their members: CalendarNavigationParametersName is "CalendarFilterItemViewModel", and
 * SelectedTypeParameterName is "ParameterType".
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Constants
{
    public static class ActivityStrings
    {
        public const string ContentNavigationParameterName = "ContentTabItemViewModel";
        public const string CalendarNavigationParametersName = "CalendarFilterItemViewModel";
        public const string LegendNavigationParametersName = "LegendFilterItemViewModel";
        public const string FilterNavigationParameterName = "FilterItemViewModel";
        public const string SelectedVesselParameterName = "SelectedVessel";
        public const string SelectedTypeParameterName = "ParameterType";
        /// <summary>
        /// This constant is only the string "ViewKeys". It is not a member of the ViewKeys class.
        /// </summary>
        public const string ViewKeys = "ViewKeys";
        public const string TypeId = "TypeId";
        public const string IsEnteringMgmt = "IsEnteringMgmt";
        public const string IsLeavingMgmt = "IsLeavingMgmt";
        public const string IsLeftMgmt = "IsLeftMgmt";
        public const string InspectionCount = "InspectionCount";
    }
}
