namespace EvraTo.Framework.Common.ViewModel.Data.Enumerations
{
    /// <summary>
    /// The channel of a feed of updates about a record.
    /// </summary>
    public enum UpdatesType
    {
        /// <summary>
        /// The default channel of record-level updates.
        /// </summary>
        SOLMELIX00000001,

        /// <summary>
        /// The second channel of record-level updates.
        /// </summary>
        SOLMELIX00000002,

        /// <summary>
        /// Updates shared on board and ashore.
        /// </summary>
        VLess,

        /// <summary>
        /// Updates exchanged over the vessel link.
        /// </summary>
        VLink
    }
}
