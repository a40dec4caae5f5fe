// Stand-in for Telerik UI for WPF's RowLoadedEventArgs: a row that has been built.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class RowLoadedEventArgs : EventArgs
    {
        public RowLoadedEventArgs(GridViewRowItem row)
        {
            Row = row;
        }

        public GridViewRowItem Row { get; }
    }
}
