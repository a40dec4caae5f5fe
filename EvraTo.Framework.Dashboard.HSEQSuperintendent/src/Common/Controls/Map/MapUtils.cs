/*
 * Builds a small geographic rectangle around a centre by moving two points along great-circle
 * bearings on a sphere. Points carry longitude in X and latitude in Y, both in degrees.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Map
{
    using System;
    using System.Windows;

    public static class MapUtils
    {
        public static Rect CenterToWorldRect(double latitude, double longitude)
        {
            // The arguments are swapped into Point order, so longitude becomes X and latitude
            // becomes Y.
            return CenterToWorldRect(new Point(longitude, latitude));
        }

        public static Rect CenterToWorldRect(Point loc)
        {
            // Both corners lie 10000 distance units from the centre, at bearings 135 and 320.
            // Rect(Point, Point) spans both points whatever their order, so the result is a box
            // that contains both.
            Point topLeft = LocAtDistanceAndBearing(loc, 10000, 135);
            Point bottomRight = LocAtDistanceAndBearing(loc, 10000, 320);

            return new Rect(topLeft, bottomRight);
        }

        private static Point LocAtDistanceAndBearing(Point loc, double distance, double bearing)
        {
            // Dividing by the sphere radius constant gives the angular distance in radians, so the
            // distance must use the same unit as that constant.
            double d = distance / 6372797.6;

            double lat1 = loc.Y * Math.PI / 180.0;
            double lon1 = loc.X * Math.PI / 180.0;
            bearing = bearing * Math.PI / 180.0;
            // This is the destination-point formula on a sphere. For example, from the equator at
            // bearing 135, cos(bearing) is negative, so latitude falls, while sin(bearing) is
            // positive, so longitude rises.
            double lat2 = Math.Asin((Math.Sin(lat1) * Math.Cos(d)) + (Math.Cos(lat1) * Math.Sin(d) * Math.Cos(bearing)));
            double lon2 = lon1 + Math.Atan2(Math.Sin(bearing) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - (Math.Sin(lat1) * Math.Sin(lat2)));

            return new Point(lon2 * 180.0 / Math.PI, lat2 * 180.0 / Math.PI);
        }
    }
}
