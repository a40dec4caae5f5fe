/*
 * WPF user control code-behind with no members of its own beyond loading the paired XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for ODSGasLandingLogLinkView.xaml
    /// </summary>
    public partial class ODSGasLandingLogLinkView : UserControl
    {
        public ODSGasLandingLogLinkView()
        {
            // Constructs the control's content from its XAML; removing this leaves a blank
            // control.
            InitializeComponent();
        }
    }
}
