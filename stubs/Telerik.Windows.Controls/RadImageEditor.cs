// Stand-in for Telerik UI for WPF's RadImageEditor: an image editor; shows its image.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Media.Imaging;

namespace Telerik.Windows.Controls
{
    public class RadImageEditor : Control
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register(nameof(Image), typeof(RadBitmap), typeof(RadImageEditor), new PropertyMetadata(null));

        public RadBitmap Image
        {
            get { return (RadBitmap)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Applies the tool in use; the stand-in has no tools, so the image stays as it is.
        /// </summary>
        public void CommitTool()
        {
        }
    }
}
