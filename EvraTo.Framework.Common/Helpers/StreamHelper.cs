using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Turns downloaded document bytes into an image the views can show.
    /// </summary>
    public static class StreamHelper
    {
        /// <summary>
        /// Reads the whole stream into a frozen bitmap and disposes the stream. A null stream gives
        /// null.
        /// </summary>
        /// <param name="stream">The image data.</param>
        /// <returns>The image, usable from any thread.</returns>
        public static ImageSource GetImageAndDisposeStream(this Stream stream)
        {
            if (stream == null)
            {
                return null;
            }

            using (stream)
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad reads the data now, so the stream can be closed when this returns.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }
    }
}
