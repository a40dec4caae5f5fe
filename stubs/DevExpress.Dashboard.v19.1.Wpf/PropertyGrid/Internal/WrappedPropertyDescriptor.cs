// Stand-in for the DevExpress property grid's wrapped descriptor: a property seen through another name and read-only state.
using System;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.PropertyGrid.Internal
{
    internal class WrappedPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor _base;
        private readonly bool _isReadOnly;

        public WrappedPropertyDescriptor(string name, PropertyDescriptor basePropertyDescriptor, bool isReadOnly)
            : base(name, basePropertyDescriptor.Attributes.Cast<Attribute>().ToArray())
        {
            _base = basePropertyDescriptor;
            _isReadOnly = isReadOnly;
        }

        public override Type ComponentType
        {
            get { return _base.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return _isReadOnly || _base.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _base.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _base.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return _base.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _base.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            _base.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _base.ShouldSerializeValue(component);
        }
    }
}
