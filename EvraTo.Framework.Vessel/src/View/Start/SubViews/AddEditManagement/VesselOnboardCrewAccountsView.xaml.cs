/*
 * WPF code-behind that does nothing beyond constructing the control from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement
{
    /// <summary>
    /// Interaction logic for VesselOnboardCrewAccountsView.xaml
    /// </summary>
    public partial class VesselOnboardCrewAccountsView : UserControl
    {
        public VesselOnboardCrewAccountsView()
        {
            // Any code added to this constructor should follow this call.
            InitializeComponent();
        }
    }
}
