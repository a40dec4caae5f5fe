// Stand-in for Telerik UI for WPF's DataPoint: a point of a chart series.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Charting
{
    public abstract class DataPoint
    {
        public object DataItem { get; set; }
    }
}
