// Stand-in for Telerik UI for WPF's GridViewAddingNewEventArgs: a grid about to add a new row.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewAddingNewEventArgs : EventArgs
    {
    }
}
