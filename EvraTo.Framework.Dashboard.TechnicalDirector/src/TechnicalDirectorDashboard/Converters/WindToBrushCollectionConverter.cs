/*
 * Turns a numeric value into a chart BrushCollection. The first N brushes of the collection passed
 * as the converter parameter keep their colour, and every later slot gets a fixed light grey, so a
 * bound number sets how many segments stay coloured.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Infragistics;
using Binding = System.Windows.Data.Binding;
using Infragistics.Controls.Charts;

namespace TechnicalDirectorDashboard.Converters
{
    public class WindToBrushCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double val;
            // If parsing fails, including for null or non-numeric input, val stays 0, so every
            // brush turns grey; only the text "NaN" reaches the NaN branch.
            double.TryParse(System.Convert.ToString(value), out val);

            var brushCollection = parameter as BrushCollection;

            if (brushCollection == null || double.IsNaN(val))
            {
                return new BrushCollection();
            }

            var colors = new BrushCollection();
            for (int i = 0; i < brushCollection.Count; i++)
            {
                // Index i keeps its brush while i <= val - 1. For example, val 3 keeps indices 0
                // to 2, and val 2.9 keeps only 0 and 1, so fractions round down.
                if (i > val - 1)
                {
                    colors.Add(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(236, 236, 237)));
                }
                else
                {
                    colors.Add(brushCollection[i]);
                }
            }
            return colors;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion only works one way, so any binding that uses this converter must be
            // one-way.
            throw new NotImplementedException();
        }
    }
}
