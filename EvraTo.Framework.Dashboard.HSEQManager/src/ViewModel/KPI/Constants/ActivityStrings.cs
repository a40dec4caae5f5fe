/*
 * Repeats four of the Activities ActivityStrings names with the same values. The two classes share
 * a name in different namespaces, so code using both must qualify them.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI.Constants
{
    public static class ActivityStrings
    {
        public const string ContentNavigationParameterName = "ContentTabItemViewModel";
        public const string LegendNavigationParametersName = "LegendFilterItemViewModel";
        public const string FilterNavigationParameterName = "FilterItemViewModel";
        public const string SelectedVesselParameterName = "SelectedVessel";
    }
}
