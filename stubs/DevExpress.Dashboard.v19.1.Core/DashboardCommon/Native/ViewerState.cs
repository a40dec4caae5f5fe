// Stand-in for the DevExpress dashboard's viewer state: the sizes an export lays items out with.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.DashboardCommon.Native
{
    public class ViewerState
    {
        public Dictionary<string, ItemViewerClientState> ItemsState { get; set; }

        public Size Size { get; set; }

        public int TitleHeight { get; set; }

        public DashboardItemPadding ItemPadding { get; set; }

        public DashboardItemPadding GroupPadding { get; set; }
    }
}
