/*
 * WPF user control code-behind that adds no behaviour beyond its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    /// <summary>
    /// Interaction logic for VesselBunkerAddEditView.xaml
    /// </summary>
    public partial class VesselBunkerAddEditView : UserControl
    {
        public VesselBunkerAddEditView()
        {
            // Builds the XAML-defined elements; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
