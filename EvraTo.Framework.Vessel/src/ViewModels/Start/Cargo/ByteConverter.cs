/*
 * Maps a nullable byte flag to one of three configurable binding values and back for WPF bindings:
 * null gives NullValue, 1 gives TrueValue and any other byte gives FalseValue.
 */
using System;
using System.Windows.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    public class ByteConverter : IValueConverter
    {
        public Object TrueValue { get; set; }

        public Object FalseValue { get; set; }

        public Object NullValue { get; set; }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return this.NullValue;
            else
            {
                // The cast unboxes, so the source must be a boxed byte; a boxed int or any other
                // type throws InvalidCastException.
                var _value = (byte)value;
                return _value == 1 ? this.TrueValue : this.FalseValue;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares the incoming value's boolean form with TrueValue's boolean form, so a match
            // yields byte 1 and anything else yields byte 0.
            return System.Convert.ToByte(System.Convert.ToBoolean(value) == System.Convert.ToBoolean(this.TrueValue) ? 1 : 0);
        }
    }
}
