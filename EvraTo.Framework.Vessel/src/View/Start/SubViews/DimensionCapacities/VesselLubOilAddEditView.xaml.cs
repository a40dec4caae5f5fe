/*
 * WPF user control with no code-behind logic; its content comes from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    /// <summary>
    /// Interaction logic for VesselLubOilAddEditView.xaml
    /// </summary>
    public partial class VesselLubOilAddEditView : UserControl
    {
        public VesselLubOilAddEditView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
