/*
 * Turns a boolean binding value into an opacity for one-way bindings.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus
{
    public class VisibilityToOpacityConverter : IValueConverter
    {
        #region Public Methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed true gives 0.8; false, null or any non-bool value gives 0.0, which is
            // fully transparent.
            return value is bool && (bool?)value == true ? 0.8 : 0.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
