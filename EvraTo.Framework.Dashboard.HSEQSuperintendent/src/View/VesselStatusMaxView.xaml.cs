/*
 * Code-behind for the maximized vessel status view; it blanks radial gauge labels and zooms the
 * geographic map in by a fixed step on double-click.
 */
using Infragistics.Controls.Gauges;
using Infragistics.Controls.Maps;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for VesselStatusMaxView.xaml
    /// </summary>
    public partial class VesselStatusMaxView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the VesselStatusMaxView class with the default settings.
        /// </summary>
        public VesselStatusMaxView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Private Methods

        private void XamRadialGauge_FormatLabel(
            object sender,
            FormatRadialGaugeLabelEventArgs args)
        {
            // An empty string for every label hides the gauge's scale text but still draws the
            // gauge.
            args.Label = string.Empty;
        }

        private void XamGeographicMap_DoubleClick(
            object sender,
            MouseButtonEventArgs e)
        {
            var map = sender as XamGeographicMap;

            // The deflation is 10% of the current window in each dimension, and half is taken from
            // each side, so the window shrinks around its centre.
            var xDeflationFactor = 0.1 * map.WindowRect.Width;
            var yDeflationFactor = 0.1 * map.WindowRect.Height;

            var x = map.WindowRect.X + xDeflationFactor / 2;
            var y = map.WindowRect.Y + yDeflationFactor / 2;
            var width = map.WindowRect.Width - xDeflationFactor;
            var height = map.WindowRect.Height - yDeflationFactor;

            // Example: a window of X 0, Y 0, width 1, height 1 becomes X 0.05, Y 0.05, width 0.9,
            // height 0.9, so each double-click zooms in about 11%.
            map.WindowRect = new Rect(x, y, width, height);
        }
        #endregion Private Methods
    }
}
