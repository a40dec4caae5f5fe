/*
 * Code-behind for a UserControl; the constructor only calls InitializeComponent to build the
 * markup, and nothing else is defined here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIASetupVesselMaintainerAuditlogsTabView.xaml
    /// </summary>
    public partial class RENTEVIASetupVesselMaintainerAuditlogsTabView : UserControl
    {
        public RENTEVIASetupVesselMaintainerAuditlogsTabView()
        {
            InitializeComponent();
        }
    }
}
