/*
 * Code-behind for a WPF user control with its structure defined in the paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ReliefRules
{
    /// <summary>
    /// Interaction logic for ReliefRulesMaintainerStartItemsView.xaml
    /// </summary>
    public partial class ReliefRulesMaintainerStartItemsView : UserControl
    {
        public ReliefRulesMaintainerStartItemsView()
        {
            // Builds the XAML element tree; any code using named elements must run after this
            // returns.
            InitializeComponent();
        }
    }
}
