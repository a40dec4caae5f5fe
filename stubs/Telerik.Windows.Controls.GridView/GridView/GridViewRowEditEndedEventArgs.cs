// Stand-in for Telerik UI for WPF's GridViewRowEditEndedEventArgs: a row whose edit has been committed.
using System;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public GridViewRowEditEndedEventArgs(object newData, GridViewEditOperationType editOperationType)
        {
            NewData = newData;
            EditOperationType = editOperationType;
        }

        public object NewData { get; }

        public GridViewEditOperationType EditOperationType { get; }
    }
}
