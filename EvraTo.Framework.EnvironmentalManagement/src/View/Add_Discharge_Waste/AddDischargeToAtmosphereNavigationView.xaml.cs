/*
 * WPF user control whose code-behind only builds the visual content declared in its XAML markup
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddDischargeToAtmosphereNavigationView.xaml
    /// </summary>
    public partial class AddDischargeToAtmosphereNavigationView : UserControl
    {
        #region [Constructor]
        public AddDischargeToAtmosphereNavigationView()
        {
            // Loads the XAML markup; without this call the control renders empty.
            InitializeComponent();
        }
        #endregion
    }
}
