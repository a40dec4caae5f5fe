/*
 * WPF user control code-behind that adds no behaviour beyond its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    /// <summary>
    /// Interaction logic for VesselSludgeOilAddEditView.xaml
    /// </summary>
    public partial class VesselSludgeOilAddEditView : UserControl
    {
        public VesselSludgeOilAddEditView()
        {
            // Builds the XAML-defined elements; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
