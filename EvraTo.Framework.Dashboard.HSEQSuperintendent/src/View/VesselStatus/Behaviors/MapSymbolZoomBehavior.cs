using System;
using System.Windows;
using System.Windows.Input;
using Infragistics.Controls.Maps;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus.Behaviors
{
    /// <summary>
    /// The MapSymbolZoomBehavior zooms into the Geographic symbol series
    /// which is associated.
    /// </summary>
    public class MapSymbolZoomBehavior : Behavior<GeographicSymbolSeries>
    {
        #region Protected Behavior Methods

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this method to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Zoom happens on button release over a symbol, not on press.
            this.AssociatedObject.MouseLeftButtonUp += AssociatedObject_MouseLeftButtonUp;
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        /// <remarks>
        /// Override this to unhook functionality from the AssociatedObject.
        /// </remarks>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Unhooking the handler stops the series from holding a reference to this behaviour
            // after it is detached.
            this.AssociatedObject.MouseLeftButtonUp -= AssociatedObject_MouseLeftButtonUp;
        }

        #endregion Protected Behavior Methods

        #region Private Methods

        private void AssociatedObject_MouseLeftButtonUp(
            object sender,
            MouseButtonEventArgs e)
        {
            GeographicSymbolSeries series = sender as GeographicSymbolSeries;

            XamGeographicMap map = series.SeriesViewer as XamGeographicMap;
            var source = e.GetPosition(series);
            var target = map.GetGeographicPoint(source);

            // Distance is in metres, matching the Earth radius below, so 500000 is 500 km from the
            // clicked point.
            double lat = 500000;
            double lon = 500000;

            // The bearings 135 and 320 give roughly southeast and northwest corners. Rect(Point,
            // Point) normalises them, so the two corners can come in either order.
            var destination1 = LocAtDistanceAndBearing(target, lat, 135);
            var destination2 = LocAtDistanceAndBearing(target, lon, 320);

            Rect zoomRect = new Rect(destination1, destination2);
            map.ZoomToGeographic(zoomRect);
        }

        // calculate the destination point for give distance and bearing
        private static Point LocAtDistanceAndBearing(
            Point loc,
            double distance,
            double bearing)
        {
            // This is the mean Earth radius in metres. Distance divided by it gives the angular
            // distance in radians.
            double AEarthRadius = 6372797.60;    // radius of Earth
            // Point Y is latitude and Point X is longitude, both in degrees. They are converted to
            // radians for the spherical formula.
            double rlat1 = loc.Y * Math.PI / 180;
            double rlon1 = loc.X * Math.PI / 180;
            double rbearing = bearing * Math.PI / 180;

            double rlat =
                Math.Asin(Math.Sin(rlat1) * Math.Cos(distance / AEarthRadius) +
                          Math.Cos(rlat1) * Math.Sin(distance / AEarthRadius) *
                          Math.Cos(rbearing));

            double rlon =
                rlon1 + Math.Atan2(
                                Math.Sin(rbearing) * Math.Sin(distance / AEarthRadius) *
                                Math.Cos(rlat1), Math.Cos(distance / AEarthRadius) - Math.Sin(rlat1) * Math.Sin(rlat));

            // The point is returned as (longitude, latitude) in degrees, the same order as the
            // input.
            return new Point(rlon * 180 / Math.PI, rlat * 180 / Math.PI);
        }

        #endregion Private Methods
    }
}
