/*
 * Code-behind for a WPF user control whose only logic is building its content from the XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for VesselManagementServicesView.xaml
    /// </summary>
    public partial class VesselManagementServicesView : UserControl
    {
        public VesselManagementServicesView()
        {
            // Must run before any code touches named elements.
            InitializeComponent();
        }
    }
}
