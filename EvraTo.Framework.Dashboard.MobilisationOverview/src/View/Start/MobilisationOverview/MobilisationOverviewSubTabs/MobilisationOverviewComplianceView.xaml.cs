/*
 * WPF user control whose constructor only loads its XAML layout, with no other code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    /// <summary>
    /// Interaction logic for MobilisationOverviewComplianceView.xaml
    /// </summary>
    public partial class MobilisationOverviewComplianceView : UserControl
    {
        public MobilisationOverviewComplianceView()
        {
            // Loads the paired XAML markup; without this call the control shows nothing.
            this.InitializeComponent();
        }
    }
}
