/*
 * A user control defined in markup; the code-behind only calls the generated loader.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ImageViewerDialogView.xaml
    /// </summary>
    public partial class ImageViewerDialogView : UserControl
    {
        public ImageViewerDialogView()
        {
            InitializeComponent();
        }
    }
}
