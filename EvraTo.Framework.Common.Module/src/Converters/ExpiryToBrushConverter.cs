using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Module.Converters
{
    public partial class ExpiryToBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Missing or non-date values are coloured as valid rather than flagged.
            if (values == null || values[0] == null)
            {
                return ValidBrush;
            }

            // Value Cannot be Time And/Or Date Not Set
            if (!(values[0] is DateTime))
            {
                return ValidBrush;
            }

            DateTime expiryDate = (DateTime)values[0];
            // Time of day is dropped so an expiry earlier today is not counted as expired.
            DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);            

            int? daysToExpiry = null;

            // check for expiry days parameter
            if(values.Count() >= 2 && values[1] is int?)
            {
                daysToExpiry = values[1] as int?;
            }

            // Expired Brush
            if (expiryDate < today)
            {
                return ExpiredBrush;
            }

            // Expiring Brush (given days, otherwise 90 days)
            if ((daysToExpiry.HasValue && (expiryDate >= today && expiryDate <= today.AddDays(daysToExpiry.Value))) || ((!daysToExpiry.HasValue) && (expiryDate >= today && expiryDate <= today.AddDays(90))))
            {
                return ExpiringBrush;
            }

            // Valid Brush
            return ValidBrush;
        }

        /// <summary>
        /// Brush for a date already past.
        /// </summary>
        public Brush ExpiredBrush { get; set; } = Brushes.Red;

        /// <summary>
        /// Brush for a date inside the warning window.
        /// </summary>
        public Brush ExpiringBrush { get; set; } = Brushes.Orange;

        /// <summary>
        /// Brush for a date beyond the warning window, or no date.
        /// </summary>
        public Brush ValidBrush { get; set; } = Brushes.Black;

        /// <summary>
        /// One-way converter.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
