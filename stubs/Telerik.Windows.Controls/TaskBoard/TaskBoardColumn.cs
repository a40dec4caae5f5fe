// Stand-in for Telerik UI for WPF's TaskBoardColumn: a column of a task board.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.TaskBoard
{
    public class TaskBoardColumn
    {
        public string GroupName { get; set; }
    }
}
