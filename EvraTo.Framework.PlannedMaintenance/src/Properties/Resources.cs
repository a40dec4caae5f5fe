namespace EvraTo.Framework.PlannedMaintenance.Properties
{
    /// <summary>
    /// Icon keys of the planned maintenance dialogs, read by the view models.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The icon of the update readings dialog; the same geometry as the counters' Update Readings button.
        /// </summary>
        public static string Icon_UpdateReadings => "PlusGeometry";
    }
}
