/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddFailureOfMonitoringControlView.xaml
    /// </summary>
    public partial class AddFailureOfMonitoringControlView : UserControl
    {
        public AddFailureOfMonitoringControlView()
        {
            // Builds the XAML-declared content; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
