using System;

namespace EvraTo.Framework.Common.MvvmHelper
{
    /// <summary>
    /// Names the type that configures the properties of the view model it is put on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ViewModelPropertyConfigurerAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        public ViewModelPropertyConfigurerAttribute(Type configurerType)
        {
            ConfigurerType = configurerType;
        }

        /// <summary>
        /// Gets the configuring type.
        /// </summary>
        public Type ConfigurerType { get; private set; }
    }
}
