/*
 * Code-behind for a WPF user control whose content is defined in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.ImageViewer
{
    /// <summary>
    /// Interaction logic for UpdateCaptionView.xaml
    /// </summary>
    public partial class UpdateCaptionView : UserControl
    {
        public UpdateCaptionView()
        {
            // Loads that markup into this instance.
            InitializeComponent();
        }
    }
}
