/*
 * Code-behind for a WPF user control, whose constructor only calls InitializeComponent to load the
 * control's XAML and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View
{
    /// <summary>
    /// Interaction logic for GrossPayrollCrewVesselListingSideView_MV.xaml
    /// </summary>
    public partial class GrossPayrollCrewVesselListingSideView_MV : UserControl
    {
        public GrossPayrollCrewVesselListingSideView_MV()
        {
            InitializeComponent();
        }
    }
}
