/*
 * WPF user control code-behind whose only work is loading its XAML layout.
 */
namespace EvraTo.Framework.HazOcs.View.Summary
{
    /// <summary>
    /// Interaction logic for IncidentSummaryView.xaml
    /// </summary>
    public partial class IncidentSummaryView : System.Windows.Controls.UserControl
    {
        public IncidentSummaryView()
        {
            // Builds the XAML-declared elements, so named elements exist only after this call.
            this.InitializeComponent();
        }
    }
}
