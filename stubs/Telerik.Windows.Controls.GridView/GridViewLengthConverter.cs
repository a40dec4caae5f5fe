// Stand-in for Telerik UI for WPF's GridViewLengthConverter: reads column widths written in XAML.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls
{
    public class GridViewLengthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(double) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            switch (value)
            {
                case string text:
                    return GridViewLength.Parse(text);
                case double number:
                    return new GridViewLength(number);
                case int number:
                    return new GridViewLength(number);
                default:
                    return base.ConvertFrom(context, culture, value);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is GridViewLength length)
            {
                return length.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
