// Stand-in for Telerik UI for WPF's PathGeometryData: the figures of a path.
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
    public class PathGeometryData
    {
        public ObservableCollection<PathFigureData> Figures { get; } = new ObservableCollection<PathFigureData>();
    }
}
