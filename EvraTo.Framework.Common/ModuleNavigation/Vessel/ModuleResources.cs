namespace EvraTo.Framework.Common.ModuleNavigation.Vessel
{
    /// <summary>
    /// Keys of the parameter dictionaries that the module navigations hand to the views they open.
    /// </summary>
    public static class ModuleResources
    {
        /// <summary>
        /// The key of the vessel id.
        /// </summary>
        public const string ParamData_VesselId = "VesselId";

        /// <summary>
        /// The key of the cargo capacity and dimension rows.
        /// </summary>
        public const string ParamData_CargoCapacityAndDimensions = "CargoCapacityAndDimensions";
    }
}
