using System;

namespace EvraTo.Framework.Resource.View
{
    /// <summary>
    /// Describes a view shown as a message dialog: the name it is known by and the path of its markup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class VMessageDialogMetadataAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the name the dialog is known by.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path of the dialog's markup.
        /// </summary>
        public string Path { get; set; }
    }
}
