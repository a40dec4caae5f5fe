namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Which checks an entity wrapper's <c>ValidateInternal</c> runs.
    /// </summary>
    public enum ValidationLayer
    {
        /// <summary>
        /// The checks over the whole entity, run before it is saved.
        /// </summary>
        Entity,
    }
}
