/*
 * WPF code-behind for a user control that only loads its XAML-defined content when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Controls
{
    /// <summary>
    /// Interaction logic for ImageViewerNavigationView.xaml
    /// </summary>
    public partial class ImageViewerNavigationView : UserControl
    {
        public ImageViewerNavigationView()
        {
            // Without this call, none of the control's XAML content is created.
            InitializeComponent();
        }
    }
}
