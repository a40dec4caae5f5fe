using System.Windows.Input;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Keys of the shortcuts every view shares.
    /// </summary>
    public static class GlobalShortcutKeys
    {
        /// <summary>
        /// Adds a new record.
        /// </summary>
        public static readonly Key AddNew = Key.Insert;
    }
}
