/*
 * Picks a brush for a nullable number by comparing it with a settable pivot. One brush is used
 * when the chosen comparison holds, another when it fails, and a third when there is no number.
 * Convert reads all five properties on every call, so they must be assigned before any binding
 * uses the converter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.EnvironmentalManagement.Converters
{
    public class NullableDoubleToKPIConverter : IValueConverter
    {
        public double PivotNumber { get; set; }
        public ComparisonOperator Operator { get; set; }
        public Brush HighlightBrush { get; set; }
        public Brush NormalBrush { get; set; }
        public Brush WarningBrush { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = null;
            // Unboxes a boxed double or null; any other boxed type, such as an int, throws
            // InvalidCastException, so the source must be double or double?.
            var numberValue = (double?)value;
            if (numberValue != null)
            {
                switch (Operator)
                {
                    case ComparisonOperator.GreaterThan:
                        brush = numberValue > PivotNumber ? HighlightBrush : NormalBrush;
                        break;
                    case ComparisonOperator.GreaterThanEqualTo:
                        brush = numberValue >= PivotNumber ? HighlightBrush : NormalBrush;
                        break;
                    case ComparisonOperator.LessThan:
                        brush = numberValue < PivotNumber ? HighlightBrush : NormalBrush;
                        break;
                    case ComparisonOperator.LessThanEqualTo:
                        brush = numberValue <= PivotNumber ? HighlightBrush : NormalBrush;
                        break;
                    case ComparisonOperator.NotEqual:
                        brush = numberValue != PivotNumber ? HighlightBrush : NormalBrush;
                        break;
                    default:
                        // An Operator value outside these five cases throws here rather than
                        // falling back to WarningBrush.
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Null input leaves brush null and returns WarningBrush; so does a chosen brush left
            // unset, e.g. 5 with GreaterThan and pivot 3 when HighlightBrush is null.
            return brush ?? WarningBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("Only one way bindings are supported with this converter");
        }
    }
}
