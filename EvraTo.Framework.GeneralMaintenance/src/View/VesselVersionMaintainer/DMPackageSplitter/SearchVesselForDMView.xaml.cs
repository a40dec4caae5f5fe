/*
 * Backs a WPF user control that adds no logic of its own; construction just loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.VesselVersionMaintainer.DMPackageSplitter
{
    /// <summary>
    /// Interaction logic for SearchVesselForDMView.xaml
    /// </summary>
    public partial class SearchVesselForDMView : UserControl
    {
        public SearchVesselForDMView()
        {
            // InitializeComponent builds the XAML-declared controls, so code that needs them must
            // run after this call.
            InitializeComponent();
        }
    }
}
