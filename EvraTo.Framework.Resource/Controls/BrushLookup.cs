using System;
using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Reads a colour given in any of the forms the views use: a brush, a colour, the key of a brush
    /// or colour resource, or a colour name or code.
    /// </summary>
    internal static class BrushLookup
    {
        public static Brush ToBrush(object value, FrameworkElement scope)
        {
            switch (value)
            {
                case null:
                    return null;
                case Brush brush:
                    return brush;
                case Color color:
                    return new SolidColorBrush(color);
                case string text:
                    return FromText(text, scope);
                default:
                    return null;
            }
        }

        private static Brush FromText(string text, FrameworkElement scope)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            object resource = scope?.TryFindResource(text) ?? Application.Current?.TryFindResource(text);
            if (resource is Brush || resource is Color)
            {
                return ToBrush(resource, scope);
            }

            try
            {
                return (Brush)new BrushConverter().ConvertFromInvariantString(text);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }
    }
}
