// Stand-in for Telerik UI for WPF's GridViewAddingNewEventArgs: a grid about to add a new row.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewAddingNewEventArgs : EventArgs
    {
        /// <summary>
        /// The item of the new row, given by a handler; without one the grid creates it.
        /// </summary>
        public object NewObject { get; set; }

        /// <summary>
        /// Set by a handler to add no row.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
