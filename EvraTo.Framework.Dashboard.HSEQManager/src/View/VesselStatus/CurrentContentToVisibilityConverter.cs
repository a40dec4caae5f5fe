/*
 * Converts a vessel status content type into a visibility for one-way bindings. The bound value is
 * the current content, and the converter parameter is the content type of a tab. The element is
 * shown only when the two differ.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus
{
    class CurrentContentToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other input, such as null or a parameter that is not of the enum type, leaves
            // the element collapsed.
            Visibility visibility = Visibility.Collapsed;

            if (value is VesselStatusContentType && parameter is VesselStatusContentType)
            {
                VesselStatusContentType currentContent = (VesselStatusContentType)value;
                VesselStatusContentType tabContent = (VesselStatusContentType)parameter;

                // For example, when the current content equals the tab's content the result is
                // Collapsed, and when it is any other value the result is Visible.
                visibility = currentContent != tabContent ? Visibility.Visible : Visibility.Collapsed;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because writing back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
