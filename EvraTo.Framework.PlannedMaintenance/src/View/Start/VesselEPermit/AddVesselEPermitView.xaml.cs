/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent, with no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    /// <summary>
    /// Interaction logic for AddVesselEPermitView.xaml
    /// </summary>
    public partial class AddVesselEPermitView : UserControl
    {
        public AddVesselEPermitView()
        {
            InitializeComponent();
        }
    }
}
