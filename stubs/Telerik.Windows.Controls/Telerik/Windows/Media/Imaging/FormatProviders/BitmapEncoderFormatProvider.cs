// Stand-in for Telerik UI for WPF's image format providers: writes the image through the WPF encoder of its format.
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging.FormatProviders
{
    internal class BitmapEncoderFormatProvider : IImageFormatProvider
    {
        private readonly Func<BitmapEncoder> _createEncoder;

        public BitmapEncoderFormatProvider(Func<BitmapEncoder> createEncoder)
        {
            _createEncoder = createEncoder;
        }

        public void Export(RadBitmap image, Stream output)
        {
            BitmapEncoder encoder = _createEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image.Bitmap));
            encoder.Save(output);
        }
    }
}
