using System;

namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Gives a view model the accelerator key by which the screen it backs is reached, e.g.
    /// "&lt;EntityDisputedInvoiceReport&gt;".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class AcceleratorAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute for an accelerator key.
        /// </summary>
        /// <param name="key">The accelerator key.</param>
        public AcceleratorAttribute(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Gets the accelerator key.
        /// </summary>
        public string Key { get; }
    }
}
