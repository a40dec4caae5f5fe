// Stand-in for Telerik UI for WPF's GridViewRowEditEndedEventArgs: a row whose edit has been committed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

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
