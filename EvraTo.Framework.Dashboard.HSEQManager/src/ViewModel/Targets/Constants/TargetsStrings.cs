/*
 * Holds string names for targets navigation parameters. The first five have the same values as
 * their Activities counterparts. The fleet relation value is "ReleationId", spelled as written.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Constants
{
    public static class TargetsStrings
    {
        public const string ContentNavigationParameterName = "ContentTabItemViewModel";
        public const string CalendarNavigationParametersName = "CalendarFilterItemViewModel";
        public const string LegendNavigationParametersName = "LegendFilterItemViewModel";
        public const string FilterNavigationParameterName = "FilterItemViewModel";
        public const string SelectedVesselParameterName = "SelectedVessel";
        /// <summary>
        /// Fleet type and relation names are the only ones unique to targets. Their values,
        /// "FleetType" and "ReleationId", do not follow the member names.
        /// </summary>
        public const string SelectedFleetTypeName = "FleetType";
        public const string SelectedFleetRelationName = "ReleationId";
    }
}
