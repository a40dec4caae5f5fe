using System;

namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Names the property of the wrapped entity that a view-model property reads and writes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class EntityPropertyNameAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute for an entity property.
        /// </summary>
        /// <param name="propertyName">The name of the entity property.</param>
        public EntityPropertyNameAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the entity property.
        /// </summary>
        public string PropertyName { get; }
    }
}
