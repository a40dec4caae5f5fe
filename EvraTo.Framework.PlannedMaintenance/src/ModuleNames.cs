namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// The module names the security keys are registered under.
    /// </summary>
    public static class ModuleNames
    {
        public const string PlannedMaintenance = "PlannedMaintenance";
    }
}
