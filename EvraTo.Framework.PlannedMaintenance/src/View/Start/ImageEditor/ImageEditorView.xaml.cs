/*
 * Builds ImageEditorView's controls from its markup through InitializeComponent; the class holds
 * no fields, handlers or other code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ImageEditor
{
    /// <summary>
    /// Interaction logic for ImageEditorView.xaml
    /// </summary>
    public partial class ImageEditorView : UserControl
    {
        public ImageEditorView()
        {
            InitializeComponent();
        }
    }
}
