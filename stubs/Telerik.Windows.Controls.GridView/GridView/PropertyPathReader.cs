// Stand-in helper for Telerik UI for WPF's grid: reads a value from an item through a binding, the way cells do.
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    internal sealed class PropertyPathReader : FrameworkElement
    {
        private static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(PropertyPathReader));

        private PropertyPathReader()
        {
        }

        public static object Read(object item, string path)
        {
            if (item == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(path))
            {
                return item;
            }

            return Read(item, new Binding(path));
        }

        /// <summary>
        /// Evaluates the binding (path, converter, fallback) against the item, one way.
        /// </summary>
        public static object Read(object item, Binding binding)
        {
            if (item == null || binding == null)
            {
                return item;
            }

            var reader = new PropertyPathReader { DataContext = item };
            reader.SetBinding(ValueProperty, CopyOneWay(binding, false));
            object value = reader.GetValue(ValueProperty);
            BindingOperations.ClearBinding(reader, ValueProperty);
            return value;
        }

        /// <summary>
        /// A one-way copy of a column binding, safe for read-only members; the format is kept when asked.
        /// </summary>
        public static Binding CopyOneWay(Binding binding, bool keepFormat)
        {
            var copy = new Binding
            {
                Path = binding.Path,
                Mode = BindingMode.OneWay,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                ConverterCulture = binding.ConverterCulture,
                FallbackValue = binding.FallbackValue,
                TargetNullValue = binding.TargetNullValue
            };
            if (keepFormat)
            {
                copy.StringFormat = binding.StringFormat;
            }

            if (binding.Source != null)
            {
                copy.Source = binding.Source;
            }
            else if (binding.RelativeSource != null)
            {
                copy.RelativeSource = binding.RelativeSource;
            }
            else if (binding.ElementName != null)
            {
                copy.ElementName = binding.ElementName;
            }

            return copy;
        }
    }
}
