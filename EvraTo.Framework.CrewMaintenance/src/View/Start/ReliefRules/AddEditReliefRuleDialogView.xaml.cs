/*
 * Code-behind for a WPF user control; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewMaintenance.View.Start.ReliefRules
{

    /// <summary>
    /// Interaction logic for AddEditReliefRuleDialogView.xaml
    /// </summary>
    public partial class AddEditReliefRuleDialogView : UserControl
    {

        public AddEditReliefRuleDialogView()
        {
            // Builds the control's visual tree from XAML, and named elements remain null until it
            // completes.
            InitializeComponent();
        }
    }
}
