using System;

namespace EvraTo.Framework.Resource.View
{
    /// <summary>
    /// Describes a view: the name it is known by, the path of its markup and, where it has one, the page
    /// whose layout configuration it uses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class VControlMetadataAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the name the view is known by.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path of the view's markup.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the name of the page whose layout configuration the view uses.
        /// </summary>
        public string LayoutConfigurationPageName { get; set; }
    }
}
