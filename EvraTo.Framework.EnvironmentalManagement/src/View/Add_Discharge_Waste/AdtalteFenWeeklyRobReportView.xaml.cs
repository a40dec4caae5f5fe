/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AdtalteFenWeeklyRobReportView.xaml
    /// </summary>
    public partial class AdtalteFenWeeklyRobReportView : UserControl
    {
        public AdtalteFenWeeklyRobReportView()
        {
            // Builds the XAML-declared element tree; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
