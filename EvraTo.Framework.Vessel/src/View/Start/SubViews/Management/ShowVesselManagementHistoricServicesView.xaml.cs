/*
 * Minimal WPF user control code-behind whose sole work is loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    public partial class ShowVesselManagementHistoricServicesView : UserControl
    {
        public ShowVesselManagementHistoricServicesView()
        {
            InitializeComponent();
        }
    }
}
