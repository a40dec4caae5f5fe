namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus.Behaviors
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    using global::Infragistics.Controls.Maps;

    /// <summary>
    ///     The map symbol zoom behavior.
    /// </summary>
    public class MapSymbolZoomBehavior : System.Windows.Interactivity.Behavior<GeographicSymbolSeries>
    {
        #region Methods

        /// <summary>
        /// Called when [attached].
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // The handler added here is removed in OnDetaching, so a detached behaviour no longer
            // zooms the map.
            this.AssociatedObject.MouseLeftButtonUp += this.AssociatedObject_MouseLeftButtonUp;
        }

        /// <summary>
        /// Called when [detaching].
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.MouseLeftButtonUp -= this.AssociatedObject_MouseLeftButtonUp;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// The associated object_ mouse left button up.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void AssociatedObject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GeographicSymbolSeries symbol = sender as GeographicSymbolSeries;
            XamGeographicMap xammap = symbol.SeriesViewer as XamGeographicMap;

            // The click is taken relative to the series and converted to a geographic point, with
            // X as longitude and Y as latitude in degrees.
            Point mouse = e.GetPosition(symbol);
            Point location = xammap.GetGeographicPoint(mouse);
            // Corners 500 km away at bearings 135 and 320 frame the clicked spot. Rect accepts the
            // two corners in either order.
            Point location1 = LocAtDistanceAndBearing(location, 500000, 135);
            Point location2 = LocAtDistanceAndBearing(location, 500000, 320);
            Rect rect = new Rect(location1, location2);
            xammap.ZoomToGeographic(rect);
        }

        /// <summary>
        /// The loc at distance and bearing.
        /// </summary>
        /// <param name="loc">
        /// The loc.
        /// </param>
        /// <param name="distance">
        /// The distance.
        /// </param>
        /// <param name="bearing">
        /// The bearing.
        /// </param>
        /// <returns>
        /// The <see cref="Point"/>.
        /// </returns>
        private static Point LocAtDistanceAndBearing(Point loc, double distance, double bearing)
        {
            // Earth radius in metres, so distance is in metres. For example, 500000 / 6372797.6 is
            // about 0.0785 rad, or roughly 4.5 degrees of arc.
            const double Radius = 6372797.6;
            double piDiv180 = Math.PI / 180;
            double distRad = distance / Radius;
            double brngRad = bearing * piDiv180;
            double latRad = loc.Y * piDiv180;
            double lonRad = loc.X * piDiv180;
            // Great-circle destination: the new latitude comes from asin and the longitude offset
            // from atan2. The result is not wrapped, so longitude can pass 180.
            double res1 = Math.Sin(latRad) * Math.Cos(distRad)
                          + Math.Cos(latRad) * Math.Sin(distRad) * Math.Cos(brngRad);
            double resLat = Math.Asin(res1);
            double y = Math.Sin(brngRad) * Math.Sin(distRad) * Math.Cos(latRad);

            double x = Math.Cos(distRad) - Math.Sin(latRad) * Math.Sin(resLat);

            double resLon = lonRad + Math.Atan2(y, x);

            // Converts back to degrees in the same X longitude, Y latitude order that
            // GetGeographicPoint returns.
            Point result = new Point((resLon * 180) / Math.PI, (resLat * 180) / Math.PI);
            return result;
        }

        #endregion
    }
}
