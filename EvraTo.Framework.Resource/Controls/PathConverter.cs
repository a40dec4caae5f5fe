using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Turns an icon source into something a button can show: a geometry stays as it is, path data
    /// is parsed, the key of a geometry resource is looked up, and an image path becomes an image.
    /// </summary>
    public class PathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value is Geometry || value is ImageSource)
            {
                return value;
            }

            string text = (value as string ?? (value as Uri)?.OriginalString)?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            object resource = Application.Current?.TryFindResource(text);
            if (resource is Geometry || resource is ImageSource)
            {
                return resource;
            }

            if (LooksLikeImage(text))
            {
                Uri uri = ValueConverter.ImageRelativeUriValueConverter.ToUri(text);
                return uri == null ? null : new BitmapImage(uri);
            }

            try
            {
                return Geometry.Parse(text);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        private static bool LooksLikeImage(string text)
        {
            string lower = text.ToLowerInvariant();
            return lower.EndsWith(".png") || lower.EndsWith(".jpg") || lower.EndsWith(".jpeg") || lower.EndsWith(".gif")
                || lower.EndsWith(".bmp") || lower.EndsWith(".ico") || lower.StartsWith("pack:");
        }
    }
}
