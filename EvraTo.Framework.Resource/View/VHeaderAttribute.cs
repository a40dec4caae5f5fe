using System;

namespace EvraTo.Framework.Resource.View
{
    /// <summary>
    /// Describes the header shown above a view: its label and the path of the view's help.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class VHeaderAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the label of the header.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the path of the view's help.
        /// </summary>
        public string HelpPath { get; set; }
    }
}
