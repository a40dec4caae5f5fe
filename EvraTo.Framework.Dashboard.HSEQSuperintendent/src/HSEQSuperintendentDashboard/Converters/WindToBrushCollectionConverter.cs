/*
 * Turns a wind-speed value into a brush collection for display. The converter parameter supplies
 * the full brush collection. The first slots keep those brushes and every later slot gets a light
 * gray brush, so the number of colored slots follows the speed. Conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace HSEQSuperintendentDashboard.Converters
{
    public class WindToBrushCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double windSpeed = 0;
            // A value that does not parse leaves windSpeed at 0, so every slot turns gray.
            double.TryParse(value.ToString(), out windSpeed);
            var refuses = parameter as Infragistics.BrushCollection;
            if (refuses == null || double.IsNaN(windSpeed))
            {
                return new Infragistics.BrushCollection();
            }

            Infragistics.BrushCollection result = new Infragistics.BrushCollection();
            for (int i = 0; i < refuses.Count; i++)
            {
                // A slot keeps its color while i <= windSpeed - 1, so floor(windSpeed) slots stay
                // colored. For example, 2.5 keeps slots 0 and 1, and 3 keeps slots 0 to 2.
                if (i > windSpeed - 1)
                {
                    result.Add(new SolidColorBrush(Color.FromRgb(236, 236, 237)));
                }
                else
                {
                    result.Add(refuses[i]);
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
