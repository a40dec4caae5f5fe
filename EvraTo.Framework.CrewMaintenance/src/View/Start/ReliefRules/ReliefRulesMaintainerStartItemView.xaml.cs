/*
 * Code-behind for a WPF user control whose only logic is loading its XAML markup.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.CrewMaintenance.View.Start.ReliefRules
{
    /// <summary>
    /// Interaction logic for ReliefRulesMaintainerStartItemView.xaml
    /// </summary>
    public partial class ReliefRulesMaintainerStartItemView : UserControl
    {
        public ReliefRulesMaintainerStartItemView()
        {
            // Loads the paired XAML, so named elements exist only after this call and not before
            // it.
            InitializeComponent();
        }
    }
}
