/*
 * WPF user control code-behind whose constructor only loads the elements its XAML declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite
{
    public partial class AddVesselForReplicationWizardView : UserControl
    {
        public AddVesselForReplicationWizardView()
        {
            InitializeComponent();
        }
    }
}
