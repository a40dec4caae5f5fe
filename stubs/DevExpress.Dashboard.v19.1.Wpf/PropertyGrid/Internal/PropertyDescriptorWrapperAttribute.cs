// Stand-in for the DevExpress property grid's descriptor wrapper: shows a property under another read-only state.
using System;
using System.ComponentModel;

namespace DevExpress.PropertyGrid.Internal
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyDescriptorWrapperAttribute : Attribute
    {
        public Func<PropertyDescriptor> BasePropertyDescriptor { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// A descriptor named name that reads and writes through the base descriptor and reports
        /// this attribute's read-only state.
        /// </summary>
        public PropertyDescriptor WrapPropertyDescriptor(string name)
        {
            PropertyDescriptor basePropertyDescriptor = BasePropertyDescriptor == null ? null : BasePropertyDescriptor();
            if (basePropertyDescriptor == null)
                throw new InvalidOperationException(string.Format("There is no property named '{0}' to wrap.", name));
            return new WrappedPropertyDescriptor(name, basePropertyDescriptor, IsReadOnly);
        }
    }
}
