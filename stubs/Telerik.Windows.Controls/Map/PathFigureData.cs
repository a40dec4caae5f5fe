// Stand-in for Telerik UI for WPF's PathFigureData: a figure of a path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Map
{
    public class PathFigureData
    {
        public Location StartPoint { get; set; }

        public ObservableCollection<PathSegmentData> Segments { get; } = new ObservableCollection<PathSegmentData>();
    }
}
