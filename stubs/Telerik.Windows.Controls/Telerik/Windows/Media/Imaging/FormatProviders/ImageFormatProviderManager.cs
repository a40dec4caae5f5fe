// Stand-in for Telerik UI for WPF's ImageFormatProviderManager: finds the image encoder for a file extension.
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging.FormatProviders
{
    public static class ImageFormatProviderManager
    {
        /// <summary>
        /// Returns a fresh WPF encoder for the extension (".png", "jpg", ...), or null when none fits.
        /// </summary>
        public static BitmapEncoder GetFormatProviderByExtension(string extension)
        {
            string ext = (extension ?? string.Empty).TrimStart('.').ToLowerInvariant();
            switch (ext)
            {
                case "png":
                    return new PngBitmapEncoder();
                case "jpg":
                case "jpeg":
                    return new JpegBitmapEncoder();
                case "bmp":
                    return new BmpBitmapEncoder();
                case "gif":
                    return new GifBitmapEncoder();
                case "tif":
                case "tiff":
                    return new TiffBitmapEncoder();
                default:
                    return null;
            }
        }
    }
}
