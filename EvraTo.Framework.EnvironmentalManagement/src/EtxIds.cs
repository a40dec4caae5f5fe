namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// Identifiers of the attachment types the environmental records file their documents under.
    /// </summary>
    public static class EtxIds
    {
        /// <summary>
        /// The code does not show this identifier's key, so none is set and the attachments keep
        /// the default type.
        /// </summary>
        public const string ShipSureEnvironmentByPassAttachments = null;
    }
}
