namespace EvraTo.Framework.Resource.View
{
    /// <summary>
    /// Which footer a view shows.
    /// </summary>
    public enum VFooterMode
    {
        /// <summary>
        /// The view shows no footer.
        /// </summary>
        None
    }
}
