// Stand-in for Infragistics' radial gauge: a plain control with its label event; draws nothing.
using System;
using System.Windows.Controls;

namespace Infragistics.Controls.Gauges
{
    public class XamRadialGauge : Control
    {
        public event EventHandler<FormatRadialGaugeLabelEventArgs> FormatLabel;
    }
}
