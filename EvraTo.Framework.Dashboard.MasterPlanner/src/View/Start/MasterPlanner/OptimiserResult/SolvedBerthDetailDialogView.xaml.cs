/*
 * Code-behind for a user control that only loads its XAML-defined layout through
 * InitializeComponent when an instance is constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for SolvedBerthDetailDialogView.xaml
    /// </summary>
    public partial class SolvedBerthDetailDialogView : UserControl
    {
        public SolvedBerthDetailDialogView()
        {
            InitializeComponent();
        }
    }
}
