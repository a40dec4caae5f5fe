// Stand-in for Telerik UI for WPF's CategoryModel: a task board card category.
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
    public class CategoryModel
    {
        public string CategoryName { get; set; }

        public Brush CategoryBrush { get; set; }
    }
}
