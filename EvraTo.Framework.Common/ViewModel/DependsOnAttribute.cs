using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a view-model property whose value is read through another property or a property path such as
    /// "Entity.Weight": a change notice of the path, or of its first property, is followed by a change notice of
    /// this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class DependsOnAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="path">The property, or dotted property path, this one depends on.</param>
        public DependsOnAttribute(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Gets the property, or dotted property path, this one depends on.
        /// </summary>
        public string Path { get; }
    }
}
