namespace EvraTo.Framework.Resource.InventoryLandingForm
{
    /// <summary>
    /// Keys of the geometry resources the landing form screens show as icons.
    /// </summary>
    public static class EvraToGeometryResources
    {
        public const string LandingFormGeometry = nameof(LandingFormGeometry);
    }
}
