/*
 * Returns a completed null result for a blank name, a missing file or an extension outside the
 * list. Otherwise it decodes the file on the thread pool.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Makes thumbnails of image files, decoded at a small width and frozen so any thread may use them.
    /// </summary>
    public class ThumbnailService : IThumbnailService
    {
        /// <summary>
        /// Only the width is set, so WPF scales the height to keep the aspect ratio; a 1600×1200
        /// image decodes as 160×120.
        /// </summary>
        private const int ThumbnailWidth = 160;
        private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".ico" };

        /// <inheritdoc />
        public Task<object> GetThumbnailFromFile(string fileName)
        {
            // The extension check ignores case, so ".JPG" passes. A file without an extension
            // yields "" and is rejected.
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName)
                || !ImageExtensions.Contains(Path.GetExtension(fileName), StringComparer.OrdinalIgnoreCase))
            {
                return Task.FromResult<object>(null);
            }

            return Task.Run<object>(() =>
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not kept open
                // afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.DecodePixelWidth = ThumbnailWidth;
                // The path is made absolute because Uri rejects a relative path string.
                image.UriSource = new Uri(Path.GetFullPath(fileName));
                image.EndInit();
                // Freezing lets the image created on the pool thread be used on the UI thread.
                image.Freeze();
                return image;
            });
        }
    }
}
