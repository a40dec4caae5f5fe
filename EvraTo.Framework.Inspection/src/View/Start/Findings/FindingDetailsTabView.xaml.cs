/*
 * WPF user control with no code-behind logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for FindingDetailsTabView.xaml
    /// </summary>
    public partial class FindingDetailsTabView : UserControl
    {
        public FindingDetailsTabView()
        {
            // Builds the visual tree declared in the matching .xaml file at construction.
            this.InitializeComponent();
        }
    }
}
