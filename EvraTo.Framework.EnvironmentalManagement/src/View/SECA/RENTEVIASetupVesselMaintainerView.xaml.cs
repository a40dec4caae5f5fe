/*
 * Only loads the XAML-declared layout in its constructor; this UserControl code-behind defines no
 * other members or event handlers.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIASetupVesselMaintainerView.xaml
    /// </summary>
    public partial class RENTEVIASetupVesselMaintainerView : UserControl
    {
        public RENTEVIASetupVesselMaintainerView()
        {
            InitializeComponent();
        }
    }
}
