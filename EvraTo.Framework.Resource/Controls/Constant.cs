namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Values the shared filter controls use.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Identifier of the "All" entry of a filter list.
        /// </summary>
        public const string All = "All";
    }
}
