// Stand-in for Telerik UI for WPF's ImageFormatProviderManager: finds the image format provider for a file extension.
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging.FormatProviders
{
    public static class ImageFormatProviderManager
    {
        /// <summary>
        /// Returns the provider for the extension (".png", "jpg", ...), or null when none fits.
        /// </summary>
        public static IImageFormatProvider GetFormatProviderByExtension(string extension)
        {
            string ext = (extension ?? string.Empty).TrimStart('.').ToLowerInvariant();
            switch (ext)
            {
                case "png":
                    return new BitmapEncoderFormatProvider(() => new PngBitmapEncoder());
                case "jpg":
                case "jpeg":
                    return new BitmapEncoderFormatProvider(() => new JpegBitmapEncoder());
                case "bmp":
                    return new BitmapEncoderFormatProvider(() => new BmpBitmapEncoder());
                case "gif":
                    return new BitmapEncoderFormatProvider(() => new GifBitmapEncoder());
                case "tif":
                case "tiff":
                    return new BitmapEncoderFormatProvider(() => new TiffBitmapEncoder());
                default:
                    return null;
            }
        }
    }
}
