namespace EvraTo.Framework.Common.Module.Statics
{
    /// <summary>
    /// Texts of the company maintainer's bank detail screens, imported statically by their view
    /// models.
    /// </summary>
    public static class ShipsureMaintainerResources
    {
    }
}
