/*
 * Converts latitude and longitude to integer pixel positions on the spherical Mercator world map
 * at a zoom level, and converts back; each direction clips its input to the map before applying
 * the projection formulas.
 */
using System;

namespace EvraTo.Framework.Common.ParticleSimulation
{
    /// <summary>
    /// Converts between latitude/longitude and pixel positions of the spherical Mercator map at a
    /// zoom level, where the whole world is 256 * 2^zoom pixels wide and high.
    /// </summary>
    public static class MapLocationHelper
    {
        /// <summary>
        /// Latitudes beyond ±85.05112878 are clipped, because at that limit the Mercator y already
        /// reaches the edge of the square map.
        /// </summary>
        private const double MinLatitude = -85.05112878;
        private const double MaxLatitude = 85.05112878;
        private const double MinLongitude = -180;
        private const double MaxLongitude = 180;

        public static void LatLongToPixelXY(double latitude, double longitude, int zoomLevel, out int pixelX, out int pixelY)
        {
            latitude = Clip(latitude, MinLatitude, MaxLatitude);
            longitude = Clip(longitude, MinLongitude, MaxLongitude);

            var x = (longitude + 180) / 360;
            var sinLatitude = Math.Sin(latitude * Math.PI / 180);
            // At latitude 0 the sine is 0, the log term is log 1 = 0, and y is 0.5, the vertical
            // middle.
            var y = 0.5 - Math.Log((1 + sinLatitude) / (1 - sinLatitude)) / (4 * Math.PI);

            var mapSize = MapSize(zoomLevel);
            // Adding 0.5 before the int cast rounds to the nearest pixel. At zoom 1 (512 pixels),
            // longitude 180 gives x = 1 and 512.5, which is clipped to 511.
            pixelX = (int)Clip(x * mapSize + 0.5, 0, mapSize - 1);
            pixelY = (int)Clip(y * mapSize + 0.5, 0, mapSize - 1);
        }

        public static void PixelXYToLatLong(int pixelX, int pixelY, int zoomLevel, out double latitude, out double longitude)
        {
            double mapSize = MapSize(zoomLevel);
            var x = (Clip(pixelX, 0, mapSize - 1) / mapSize) - 0.5;
            var y = 0.5 - (Clip(pixelY, 0, mapSize - 1) / mapSize);

            latitude = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            longitude = 360 * x;
        }

        private static uint MapSize(int zoomLevel)
        {
            // Zoom 0 gives 256 pixels and zoom 3 gives 2048.
            return (uint)256 << zoomLevel;
        }

        private static double Clip(double value, double minValue, double maxValue)
        {
            return Math.Min(Math.Max(value, minValue), maxValue);
        }
    }
}
