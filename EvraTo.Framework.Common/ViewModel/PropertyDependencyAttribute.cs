using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Marks a view-model property whose value is derived from another property: a change notice of that
    /// property is followed by a change notice of this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class PropertyDependencyAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="propertyName">The name of the property this one depends on.</param>
        public PropertyDependencyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the property this one depends on.
        /// </summary>
        public string PropertyName { get; }
    }
}
