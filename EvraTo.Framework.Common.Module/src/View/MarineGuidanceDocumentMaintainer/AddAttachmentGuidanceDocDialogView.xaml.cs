/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout; it sets no data
 * context and handles no events.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer;

namespace EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer
{
    /// <summary>
    /// Interaction logic for AddAttachmentGuidanceDocDialogView.xaml
    /// </summary>
    public partial class AddAttachmentGuidanceDocDialogView : UserControl
    {
        public AddAttachmentGuidanceDocDialogView()
        {
            // Builds the elements declared in the XAML, so it must run before any named element is
            // touched.
            InitializeComponent();
        }
    }
}
