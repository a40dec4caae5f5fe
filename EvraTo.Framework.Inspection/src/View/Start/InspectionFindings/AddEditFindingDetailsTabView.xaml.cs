/*
 * Code-behind for a WPF UserControl on the finding details tab; its shown part only builds the
 * control from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Interaction logic for AddEditFindingDetailsTabView.xaml
    /// </summary>
    public partial class AddEditFindingDetailsTabView : UserControl
    {
        public AddEditFindingDetailsTabView()
        {
            // Loads the paired XAML markup; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
