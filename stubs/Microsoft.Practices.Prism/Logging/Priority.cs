// Stand-in for Prism's logging Priority: how urgent a log entry is.
namespace Microsoft.Practices.Prism.Logging
{
    /// <summary>
    /// How urgent a log entry is.
    /// </summary>
    public enum Priority
    {
        /// <summary>No priority.</summary>
        None,

        /// <summary>High.</summary>
        High,

        /// <summary>Medium.</summary>
        Medium,

        /// <summary>Low.</summary>
        Low
    }
}
