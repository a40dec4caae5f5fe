namespace EvraTo.Framework.PlannedMaintenance.ViewModel
{
    /// <summary>
    /// Keys of the navigation parameters the planned maintenance views pass to each other.
    /// </summary>
    public static class ViewModelConstants
    {
        public const string VesselId = "VesselId";

        public const string ParentId = "ParentId";

        public const string SelectedSpare = "SelectedSpare";

        public const string AddPartToLocationId = "AddPartToLocationId";
    }
}
