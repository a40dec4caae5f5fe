/*
 * Thin WPF user control whose only work is loading its XAML layout.
 */
namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    using System.Windows.Controls;

    public partial class AddEditInspectionFindingActionDialogView : UserControl
    {
        public AddEditInspectionFindingActionDialogView()
        {
            // Loads the markup and assigns any named elements declared in it.
            this.InitializeComponent();
        }
    }
}
