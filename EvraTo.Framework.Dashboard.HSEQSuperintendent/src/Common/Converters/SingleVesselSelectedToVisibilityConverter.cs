/*
 * A converter that shows an element only when the bound value is a VesselResponsibilityService
 * whose VesselName is not the literal "All Vessels". Any other value, including null, collapses
 * the element.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using Sdcontracts.DtoClasses;

    class SingleVesselSelectedToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is VesselResponsibilityService item))
            {
                return Visibility.Collapsed;
            }

            // The comparison is exact and case-sensitive, so a differently cased name, or a null
            // VesselName, counts as a single vessel and the element is shown.
            return item.VesselName == "All Vessels" ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
