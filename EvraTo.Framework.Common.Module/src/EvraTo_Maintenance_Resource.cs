namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Texts of the maintenance views shown by this module.
    /// </summary>
    public static class EvraTo_Maintenance_Resource
    {
        public static string ValidationDescriptionInvalidResultJobHistory => "No job history found for the selected criteria.";
    }
}
