/*
 * One-way value converter whose ConvertBack throws NotSupportedException, so a binding that uses
 * it must not push values back to its source. It has no access modifier, so it is internal to this
 * assembly.
 */
using System;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Common.Converters
{
    class SingleVesselSelectedToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
