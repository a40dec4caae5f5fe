/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselService
{
    /// <summary>
    /// Interaction logic for VesselServiceListingTreeView.xaml
    /// </summary>
    public partial class VesselServiceListingTreeView : UserControl
    {
        public VesselServiceListingTreeView()
        {
            // Loads the markup so its elements exist before use.
            InitializeComponent();
        }
    }
}
