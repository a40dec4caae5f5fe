/*
 * Code-behind for a WPF UserControl for the add/edit findings dialog; its shown part only builds
 * the control from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Interaction logic for AddEditFindingsDialogView.xaml
    /// </summary>
    public partial class AddEditFindingsDialogView : UserControl
    {
        public AddEditFindingsDialogView()
        {
            // Must run before any named XAML element is used, or those fields stay null.
            InitializeComponent();
        }
    }
}
