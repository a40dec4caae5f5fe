/*
 * WPF user control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities
{
    /// <summary>
    /// Interaction logic for VesselBallastAddEditView.xaml
    /// </summary>
    public partial class VesselBallastAddEditView : UserControl
    {
        public VesselBallastAddEditView()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
