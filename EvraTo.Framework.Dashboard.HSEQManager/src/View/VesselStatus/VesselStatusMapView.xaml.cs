#pragma warning disable 1591

namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus
{
    using System.Windows.Controls;
    using System.Windows.Input;

    using global::Infragistics.Controls.Maps;

    /// <summary>
    /// VesselStatusMapView.
    /// </summary>
    public partial class VesselStatusMapView : UserControl
    {
        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselStatusMapView"/> class.
        /// </summary>
        public VesselStatusMapView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The xam geographic map_ double click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void XamGeographicMap_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            XamGeographicMap map = sender as XamGeographicMap;

            // Each double click shrinks the visible window by 10% of its width and height. For
            // example, a window 1.0 wide at X 0 becomes 0.9 wide at X 0.05.
            double ZoomPerecentage = .1;
            double width1 = ZoomPerecentage * map.WindowRect.Width;
            double height1 = ZoomPerecentage * map.WindowRect.Height;

            // Moving the origin by half the removed size keeps the window centred on the same
            // spot, so repeated clicks zoom in on the centre, not the pointer.
            double xLoc = map.WindowRect.X + width1 / 2;
            double yLoc = map.WindowRect.Y + height1 / 2;
            double width = map.WindowRect.Width - width1;
            double height = map.WindowRect.Height - height1;

            map.WindowRect = new System.Windows.Rect(xLoc, yLoc, width, height);
        }

        #endregion
    }
}
