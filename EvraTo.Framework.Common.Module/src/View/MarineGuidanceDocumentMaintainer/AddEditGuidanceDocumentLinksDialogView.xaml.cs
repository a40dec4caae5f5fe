/*
 * Code-behind whose only job is loading the XAML layout for this control through its constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditGuidanceDocumentLinksDialogView.xaml
    /// </summary>
    public partial class AddEditGuidanceDocumentLinksDialogView : UserControl
    {
        public AddEditGuidanceDocumentLinksDialogView()
        {
            // Creates the XAML-declared elements; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
