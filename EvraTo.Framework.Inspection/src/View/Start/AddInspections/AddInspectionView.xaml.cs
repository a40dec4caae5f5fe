/*
 * WPF user control whose visual content is declared in the XAML half of this partial class.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.AddInspections
{
    public partial class AddInspectionView : UserControl
    {
        private bool _viewInitialised;

        public AddInspectionView()
        {
            // Loads the XAML-declared elements; named child controls stay null until this call has
            // run.
            InitializeComponent();
        }
    }
}
