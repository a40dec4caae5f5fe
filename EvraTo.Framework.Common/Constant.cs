namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Names the framework's modules share.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The identifier and caption of an "all" choice in a filter list.
        /// </summary>
        public const string All = "All";
    }
}
