/*
 * Code-behind for a WPF user control that only loads its XAML-defined content and has no logic of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for VesselMemoSideDetailsView.xaml
    /// </summary>
    public partial class VesselMemoSideDetailsView : UserControl
    {
        public VesselMemoSideDetailsView()
        {
            InitializeComponent();
        }
    }
}
