// Stand-in for Telerik UI for WPF's ExportExtensions: renders an element to an image file.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    public static class ExportExtensions
    {
        /// <summary>
        /// Renders the element at its current size and writes it to the file with the given encoder.
        /// </summary>
        public static void ExportToImage(this FrameworkElement element, string fileName, BitmapEncoder encoder)
        {
            int width = (int)System.Math.Ceiling(element.ActualWidth);
            int height = (int)System.Math.Ceiling(element.ActualHeight);
            var bitmap = new RenderTargetBitmap(System.Math.Max(width, 1), System.Math.Max(height, 1), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(fileName))
            {
                encoder.Save(stream);
            }
        }
    }
}
