/*
 * Code-behind for the VesselStatus user control, which loads its XAML layout and supplies a radial
 * gauge label handler that blanks the text of each label it receives.
 */
namespace HSEQSuperintendentDashboard.Views
{
    using System.Windows.Controls;
    using Infragistics.Controls.Gauges;

    /// <summary>
    /// Interaction logic for VesselStatus.xaml
    /// </summary>
    public partial class VesselStatus : UserControl
    {
        public VesselStatus()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Replacing args.Label with an empty string leaves blank every gauge label passed through
        /// this handler.
        /// </summary>
        private void XamRadialGauge_FormatLabel(object sender, FormatRadialGaugeLabelEventArgs args)
        {
            args.Label = string.Empty;
        }
    }
}
