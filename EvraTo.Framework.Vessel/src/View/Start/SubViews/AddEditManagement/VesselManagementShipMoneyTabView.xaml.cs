/*
 * Backs a WPF user control, and constructing it only loads the visual tree its XAML declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for VesselManagementShipMoneyTabView.xaml
    /// </summary>
    public partial class VesselManagementShipMoneyTabView : UserControl
    {
        public VesselManagementShipMoneyTabView()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
