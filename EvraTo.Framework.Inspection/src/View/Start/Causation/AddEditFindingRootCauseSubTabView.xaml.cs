/*
 * Code-behind for the root cause sub-tab of a finding; construction just loads its XAML-defined
 * layout.
 */
using System.Windows.Controls;
using EvraTo.Framework.Inspection.ViewModel.Start.Causation;

namespace EvraTo.Framework.Inspection.View.Start.Causation
{
    public partial class AddEditFindingRootCauseSubTabView : UserControl
    {
        public AddEditFindingRootCauseSubTabView()
        {
            InitializeComponent();
        }
    }
}
