// Stand-in for Infragistics' pie slice click arguments: whether the clicked slice is pulled out.
using System;

namespace Infragistics.Controls.Charts
{
    public class SliceClickEventArgs : EventArgs
    {
        public SliceClickEventArgs(bool isExploded)
        {
            IsExploded = isExploded;
        }

        public bool IsExploded { get; set; }
    }
}
