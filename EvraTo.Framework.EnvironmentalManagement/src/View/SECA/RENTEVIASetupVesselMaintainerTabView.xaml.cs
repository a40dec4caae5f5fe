/*
 * UserControl code-behind with no logic of its own beyond the constructor building its XAML
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIASetupVesselMaintainerTabView.xaml
    /// </summary>
    public partial class RENTEVIASetupVesselMaintainerTabView : UserControl
    {
        public RENTEVIASetupVesselMaintainerTabView()
        {
            InitializeComponent();
        }
    }
}
