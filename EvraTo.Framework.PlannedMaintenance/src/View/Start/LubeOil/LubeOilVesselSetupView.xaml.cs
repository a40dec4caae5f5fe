/*
 * Code-behind for a WPF user control that only loads its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilVesselSetupView.xaml
    /// </summary>
    public partial class LubeOilVesselSetupView : UserControl
    {
        public LubeOilVesselSetupView()
        {
            // Without this call the control would be empty, because its visual content is declared
            // only in XAML.
            InitializeComponent();
        }
    }
}
