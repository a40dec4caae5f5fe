/*
 * Code-behind for a WPF user control whose constructor just loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ReliefRules
{
    /// <summary>
    /// Interaction logic for ReliefRulesMaintainerStartView.xaml
    /// </summary>
    public partial class ReliefRulesMaintainerStartView : UserControl
    {
        public ReliefRulesMaintainerStartView()
        {
            // Loads and connects the XAML markup, so named elements are null before this call
            // returns.
            this.InitializeComponent();
        }
    }
}
