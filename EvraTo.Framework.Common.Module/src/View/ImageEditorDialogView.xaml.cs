/*
 * User control with no code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ImageEditorDialogView.xaml
    /// </summary>
    public partial class ImageEditorDialogView : UserControl
    {
        public ImageEditorDialogView()
        {
            // Reads the compiled XAML and builds the element tree.
            InitializeComponent();
        }
    }
}
