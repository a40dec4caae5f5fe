namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// When an <see cref="InitialiserAttribute"/> method runs.
    /// </summary>
    public enum InitType
    {
        /// <summary>
        /// Each time the wrapper is given an entity: at construction and when <c>Entity</c> is set.
        /// </summary>
        OnEntityAssignment,
    }
}
