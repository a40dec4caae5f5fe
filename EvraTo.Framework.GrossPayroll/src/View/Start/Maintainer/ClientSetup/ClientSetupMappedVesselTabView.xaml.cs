/*
 * Loads the mapped-vessel tab's XAML so its grid, columns and buttons become usable fields.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    public partial class ClientSetupMappedVesselTabView
    {
        public ClientSetupMappedVesselTabView()
        {
            InitializeComponent();
        }
    }
}
