namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// How severe a handled failure is, as logged with it.
    /// </summary>
    public enum ExceptionSeverity
    {
        /// <summary>
        /// A failure the view recovers from.
        /// </summary>
        Low
    }
}
