// Stand-in for Prism's logging Category: the kind of a log entry.
namespace Microsoft.Practices.Prism.Logging
{
    /// <summary>
    /// The kind of a log entry.
    /// </summary>
    public enum Category
    {
        /// <summary>Debugging detail.</summary>
        Debug,

        /// <summary>An error.</summary>
        Exception,

        /// <summary>Information.</summary>
        Info,

        /// <summary>A warning.</summary>
        Warn
    }
}
