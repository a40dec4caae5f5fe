namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The answer to a question shown to the user.
    /// </summary>
    public enum MessageDialog
    {
        /// <summary>The user answered no (or closed the question).</summary>
        No,

        /// <summary>The user answered yes.</summary>
        Yes
    }
}
