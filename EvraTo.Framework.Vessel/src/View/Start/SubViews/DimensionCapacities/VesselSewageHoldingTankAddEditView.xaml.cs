/*
 * WPF user control code-behind that only loads the control's markup at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    /// <summary>
    /// Interaction logic for VesselSewageHoldingTankAddEditView.xaml
    /// </summary>
    public partial class VesselSewageHoldingTankAddEditView : UserControl
    {
        public VesselSewageHoldingTankAddEditView()
        {
            // Parses the matching XAML and wires up its elements.
            InitializeComponent();
        }
    }
}
