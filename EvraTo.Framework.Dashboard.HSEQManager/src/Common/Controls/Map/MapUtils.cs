/*
 * Builds a geographic rectangle around a centre point by projecting two corners 10 km away on a
 * sphere. Points use X as longitude and Y as latitude, in degrees.
 */
using System;
using System.Windows;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Map
{
    public static class MapUtils
    {
        public static Rect CenterToWorldRect(double latitude, double longitude)
        {
            // The argument order is swapped here because the Point takes longitude as X and
            // latitude as Y.
            return CenterToWorldRect(new Point(longitude, latitude));
        }

        public static Rect CenterToWorldRect(Point loc)
        {
            // Bearings 135 and 320 fall on roughly opposite sides of the centre, and Rect takes
            // whichever corners result as its bounds.
            Point LHtm = LocAtDistanceAndBearing(loc, 10 * 1000, 135);
            Point RBtm = LocAtDistanceAndBearing(loc, 10 * 1000, 320);
            return new Rect(LHtm, RBtm); 
        }

        private static Point LocAtDistanceAndBearing(Point loc, double distance, double bearing)
        {
            // Converts metres to an angular distance using an Earth radius of about 6,372.8 km, so
            // 10,000 m gives about 0.00157 radians.
            double distanceRadians = distance / 6.3727976e6;
            double centerLat = loc.Y * Math.PI / 180;
            double centerLon = loc.X * Math.PI / 180;
            bearing = bearing * Math.PI / 180;
            // Spherical destination-point formula, worked in radians and converted back to degrees
            // at the end.
            double latOut = Math.Asin(Math.Sin(centerLat) *
                            Math.Cos(distanceRadians) + Math.Cos(centerLat) *
                            Math.Sin(distanceRadians) *
                            Math.Cos(bearing));
            double lonOut = centerLon + Math.Atan2(Math.Sin(bearing) *
                            Math.Sin(distanceRadians) * Math.Cos(centerLat),
                            Math.Cos(distanceRadians) - Math.Sin(centerLat)
                            * Math.Sin(latOut));
            return new Point(lonOut * 180 / Math.PI, latOut * 180 / Math.PI);
        } 
    }
}
