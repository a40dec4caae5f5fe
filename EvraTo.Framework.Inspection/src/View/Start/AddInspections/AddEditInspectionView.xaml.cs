/*
 * WPF user control code-behind whose only logic is loading its XAML-defined content when
 * constructed.
 */
namespace EvraTo.Framework.Inspection.View.Start.AddInspections {
    
    
    /// <summary>
    /// AddEditInspectionView
    /// </summary>
    public partial class AddEditInspectionView : System.Windows.Controls.UserControl {

        public AddEditInspectionView() {
            // Loads the control's XAML markup; without this call, elements declared there are
            // never created.
            InitializeComponent();
        }
    }
}
