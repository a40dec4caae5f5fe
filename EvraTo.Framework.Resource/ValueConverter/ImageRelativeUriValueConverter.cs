using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvraTo.Framework.Resource.ValueConverter
{
    /// <summary>
    /// Turns an image path into an image source. A relative path is read as a resource of the
    /// application (pack URI); an absolute one is used as it is. Usable directly as a markup extension.
    /// </summary>
    public class ImageRelativeUriValueConverter : MarkupExtension, IValueConverter
    {
        private const string ApplicationPackRoot = "pack://application:,,,/";

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ImageSource source)
            {
                return source;
            }

            Uri uri = ToUri(value as string ?? (value as Uri)?.OriginalString);
            if (uri == null)
            {
                return null;
            }

            try
            {
                return new BitmapImage(uri);
            }
            catch (Exception ex) when (ex is UriFormatException || ex is System.IO.IOException || ex is NotSupportedException)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        /// <summary>
        /// Makes an absolute URI of a path, rooting a relative one at the application's pack URI.
        /// </summary>
        internal static Uri ToUri(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            Uri absolute;
            if (Uri.TryCreate(path, UriKind.Absolute, out absolute))
            {
                return absolute;
            }

            return new Uri(ApplicationPackRoot + path.TrimStart('/'), UriKind.Absolute);
        }
    }
}
