/*
 * Code-behind that only initializes the XAML layout of this control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer
{
    /// <summary>
    /// Interaction logic for UploadGuidanceDocumentView.xaml
    /// </summary>
    public partial class UploadGuidanceDocumentView : UserControl
    {
        public UploadGuidanceDocumentView()
        {
            // Loads the XAML elements; named fields are null before this call.
            InitializeComponent();
        }
    }
}
