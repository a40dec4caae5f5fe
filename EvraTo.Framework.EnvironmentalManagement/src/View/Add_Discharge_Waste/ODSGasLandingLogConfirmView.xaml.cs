/*
 * Code-behind for a WPF user control; everything it shows and binds is declared in the matching
 * XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for ODSGasLandingLogConfirmView.xaml
    /// </summary>
    public partial class ODSGasLandingLogConfirmView : UserControl
    {
        public ODSGasLandingLogConfirmView()
        {
            // Builds the visual tree from the XAML, so it must run before any element is used.
            InitializeComponent();
        }
    }
}
