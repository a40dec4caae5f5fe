// Stand-in for Telerik UI for WPF's LegendItem: an entry of a legend.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItem
    {
        public object Title { get; set; }

        public Brush MarkerFill { get; set; }
    }
}
