using System;

namespace EvraTo.Framework.Resource.View
{
    /// <summary>
    /// Describes the footer shown below a view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class VFooterAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets which footer the view shows.
        /// </summary>
        public VFooterMode Mode { get; set; }
    }
}
