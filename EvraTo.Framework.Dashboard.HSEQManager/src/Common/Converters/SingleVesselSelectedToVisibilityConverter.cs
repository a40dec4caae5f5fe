/*
 * Shows an element only when a single vessel is selected. A value that is not a
 * VesselResponsibilityService, including null, collapses it. So does one whose VesselName equals
 * "All Vessels", compared case-sensitively.
 */
using Sdcontracts.DtoClasses;
using System;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Converters
{
    class SingleVesselSelectedToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var selectedParameter = value as VesselResponsibilityService;
            if (selectedParameter == null)
                return Visibility.Collapsed;
            else if (selectedParameter.VesselName == "All Vessels")
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
