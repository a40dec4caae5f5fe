// Stand-in for Infragistics' geographic map: the visible window over a spherical Mercator world; draws no tiles.
using System;
using System.Windows;
using Infragistics.Controls.Charts;

namespace Infragistics.Controls.Maps
{
    public class XamGeographicMap : SeriesViewer
    {
        public static readonly DependencyProperty WindowRectProperty =
            DependencyProperty.Register("WindowRect", typeof(Rect), typeof(XamGeographicMap), new PropertyMetadata(new Rect(0, 0, 1, 1)));

        private const double MaxLatitude = 85.05112878;

        /// <summary>
        /// The visible part of the world, with the whole world as 0,0 to 1,1 (X east, Y south).
        /// </summary>
        public Rect WindowRect
        {
            get { return (Rect)GetValue(WindowRectProperty); }
            set { SetValue(WindowRectProperty, value); }
        }

        /// <summary>
        /// The longitude (X) and latitude (Y), in degrees, under a point on the control.
        /// </summary>
        public Point GetGeographicPoint(Point controlPoint)
        {
            Rect window = WindowRect;
            double width = ActualWidth > 0 ? ActualWidth : 1;
            double height = ActualHeight > 0 ? ActualHeight : 1;
            double worldX = window.X + controlPoint.X / width * window.Width;
            double worldY = window.Y + controlPoint.Y / height * window.Height;
            double longitude = worldX * 360 - 180;
            double latitude = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * worldY))) * 180 / Math.PI;
            return new Point(longitude, latitude);
        }

        /// <summary>
        /// Shows the area between two corners given as longitude (X) and latitude (Y) in degrees.
        /// </summary>
        public void ZoomToGeographic(Rect geographic)
        {
            Point topLeft = ToWorld(geographic.Left, geographic.Bottom);
            Point bottomRight = ToWorld(geographic.Right, geographic.Top);
            Rect window = new Rect(topLeft, bottomRight);
            window.Intersect(new Rect(0, 0, 1, 1));
            if (!window.IsEmpty && window.Width > 0 && window.Height > 0)
                WindowRect = window;
        }

        private static Point ToWorld(double longitude, double latitude)
        {
            latitude = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, latitude));
            double latitudeRadians = latitude * Math.PI / 180;
            double x = (longitude + 180) / 360;
            double y = (1 - Math.Log(Math.Tan(latitudeRadians) + 1 / Math.Cos(latitudeRadians)) / Math.PI) / 2;
            return new Point(x, y);
        }
    }
}
