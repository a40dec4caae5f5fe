/*
 * Code-behind for a WPF user control; all its content comes from the paired XAML.
 */
namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    using System.Windows.Controls;

    public partial class AddEditInspectionFindingActionClosureDialogView : UserControl
    {
        public AddEditInspectionFindingActionClosureDialogView()
        {
            // Without this call the control would be created with an empty visual tree.
            this.InitializeComponent();
        }
    }
}
