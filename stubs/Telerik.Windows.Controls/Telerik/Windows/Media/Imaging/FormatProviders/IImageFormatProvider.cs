// Stand-in for Telerik UI for WPF's IImageFormatProvider: writes an editor image to a stream in one file format.
using System.IO;

namespace Telerik.Windows.Media.Imaging.FormatProviders
{
    public interface IImageFormatProvider
    {
        void Export(RadBitmap image, Stream output);
    }
}
