// Stand-in for Telerik UI for WPF's DataPointInfo: a data point found by the track ball.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public class DataPointInfo
    {
        public DataPoint DataPoint { get; set; }
    }
}
