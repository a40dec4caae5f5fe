/*
 * Code-behind for a view with an Infragistics radial gauge and a geographic map. It blanks every
 * gauge label, and each double-click on the map zooms it in around the current centre.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Gauges;
using Infragistics.Controls.Maps;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    /// <summary>
    /// Interaction logic for VesselStatusMaxView.xaml
    /// </summary>
    public partial class VesselStatusMaxView : UserControl
    {
        public VesselStatusMaxView()
        {
            this.InitializeComponent();
        }
        private void XamRadialGauge_FormatLabel(object sender, FormatRadialGaugeLabelEventArgs args)
        {
            // Each label the gauge asks to format is replaced with empty text, so no scale labels
            // show.
            args.Label = string.Empty;
        }

        private void XamGeographicMap_DoubleClick(object sender, MouseButtonEventArgs e)
        {

            // The handler must be attached to a map only, because the cast yields null for any
            // other sender.
            XamGeographicMap map = sender as XamGeographicMap;
            // The window shrinks by 10% on each axis, and half of that is taken from each side to
            // keep the centre. For example, (0, 0, 1, 1) becomes (0.05, 0.05, 0.9, 0.9).
            double width = 0.1 * map.WindowRect.Width;
            double height = 0.1 * map.WindowRect.Height;
            double x = map.WindowRect.X + width / 2;
            double y = map.WindowRect.Y + height / 2;
            double x1 = map.WindowRect.Width - width;
            double x2 = map.WindowRect.Height - height;
            map.WindowRect = new Rect(x, y, x1, x2);
        }
    }
}
