/*
 * Code-behind for the image viewer navigation control; the constructor only loads the markup
 * through InitializeComponent, so all behaviour lives in the XAML.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    using System.Windows.Controls;

    #region Interaction logic for ImageViewerNavigationView.xaml

    /// <summary> ImageViewerNavigationView </summary>
    public partial class ImageViewerNavigationView : UserControl
    {
        public ImageViewerNavigationView()
        {
            InitializeComponent();
        }
    }

    #endregion Interaction logic for ImageViewerNavigationView.xaml
}
