// Stand-in for Prism's IActiveAware: an object that knows whether it is the active one.
using System;

namespace Microsoft.Practices.Prism
{
    /// <summary>
    /// Implemented by views and view models that track whether they are active.
    /// </summary>
    public interface IActiveAware
    {
        /// <summary>
        /// Whether the object is active.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Raised when <see cref="IsActive"/> changes.
        /// </summary>
        event EventHandler IsActiveChanged;
    }
}
