namespace EvraTo.Framework.Common.Module.Provider
{
    /// <summary>
    /// The keys of the string resources the views read through <see cref="VResourceHelper"/>.
    /// </summary>
    public static class VConstants
    {
        /// <summary>
        /// The caption of the save buttons.
        /// </summary>
        public const string SAVE_BUTTON = "SAVE";
    }
}
