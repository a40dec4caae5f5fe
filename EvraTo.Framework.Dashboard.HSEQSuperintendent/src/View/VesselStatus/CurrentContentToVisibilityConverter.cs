/*
 * Converts a VesselStatusContentType binding value into a Visibility by comparing it with the
 * converter parameter, and works one way only.
 */
using System;
using System.Windows.Data;
using System.Windows;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus
{
    class CurrentContentToVisibilityConverter : IValueConverter
    {
        #region Public Methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            // If the value or the parameter is not a VesselStatusContentType, null included, the
            // result stays Collapsed.
            if (value is VesselStatusContentType && parameter is VesselStatusContentType)
            {
                var current = (VesselStatusContentType)value;
                var toBeCompared = (VesselStatusContentType)parameter;
                // Visible only when the two differ; the same content type in both gives Collapsed.
                result = (current != toBeCompared)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
