/*
 * WPF user control whose constructor only loads its XAML-defined layout, with no further
 * code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.AddInspections
{
    /// <summary>
    /// Interaction logic for AddInspectionDetailsTabView.xaml
    /// </summary>
    public partial class AddInspectionDetailsTabView : UserControl
    {
        public AddInspectionDetailsTabView()
        {
            // Loads the compiled XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
