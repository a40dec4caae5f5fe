// Stand-in for Infragistics' gauge label arguments: the text a label shows.
using System;

namespace Infragistics.Controls.Gauges
{
    public class FormatRadialGaugeLabelEventArgs : EventArgs
    {
        public FormatRadialGaugeLabelEventArgs(string label)
        {
            Label = label;
        }

        public string Label { get; set; }
    }
}
