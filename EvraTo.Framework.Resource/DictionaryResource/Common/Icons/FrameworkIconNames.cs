namespace EvraTo.Framework.Resource.DictionaryResource.Common.Icons
{
    /// <summary>
    /// Names of the framework's icon resources, for <c>ResourceIcon</c>.
    /// </summary>
    public static class FrameworkIconNames
    {
        /// <summary>
        /// The vessel profile icon.
        /// </summary>
        public const string VesselProfileIcon = "VesselProfileIcon";
    }
}
