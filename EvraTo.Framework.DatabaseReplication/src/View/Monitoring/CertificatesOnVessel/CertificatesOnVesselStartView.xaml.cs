namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.CertificatesOnVessel
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CertificatesOnVesselStartView.xaml
    /// </summary>
    public partial class CertificatesOnVesselStartView : UserControl
    {
        /// <summary>
        /// initialize CertificatesOnVesselStartView
        /// </summary>
        public CertificatesOnVesselStartView()
        {
            // Builds the ribbon, filter area and certificate grid from the XAML; the named
            // controls exist only after this call.
            InitializeComponent();
        }
    }
}
