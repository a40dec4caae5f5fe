using Infragistics.Controls.Gauges;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus
{
    /// <summary>
    /// Interaction logic for VesselStatusTimelineView.xaml
    /// </summary>
    public partial class VesselStatusTimelineView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the VesselStatusTimelineView class with the default settings.
        /// </summary>
        public VesselStatusTimelineView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// The label handler matches the one in the max view, so both gauges render without scale
        /// text.
        /// </summary>
        private void XamRadialGauge_FormatLabel(
            object sender,
            FormatRadialGaugeLabelEventArgs args)
        {
            args.Label = string.Empty;
        }

        #endregion Private Methods
    }
}
