// Stand-in for Telerik UI for WPF's RadBitmap: an editable bitmap.
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    public class RadBitmap
    {
        public RadBitmap(BitmapSource source)
        {
            Bitmap = source;
        }

        public BitmapSource Bitmap { get; private set; }
    }
}
