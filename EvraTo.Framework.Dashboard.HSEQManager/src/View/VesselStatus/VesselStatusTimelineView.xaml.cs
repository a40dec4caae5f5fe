#pragma warning disable 1591

namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus
{
    using System.Windows.Controls;

    using global::Infragistics.Controls.Gauges;

    /// <summary>
    /// The vessel status timeline view.
    /// </summary>
    public partial class VesselStatusTimelineView : UserControl
    {
        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselStatusTimelineView"/> class.
        /// </summary>
        public VesselStatusTimelineView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The xam radial gauge_ format label.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void XamRadialGauge_FormatLabel(object sender, FormatRadialGaugeLabelEventArgs args)
        {
            // Blanks every gauge label, so both gauges in the course template draw their scale
            // with no label text at all.
            args.Label = string.Empty;
        }

        #endregion
    }
}
