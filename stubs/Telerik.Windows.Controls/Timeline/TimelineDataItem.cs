// Stand-in for Telerik UI for WPF's TimelineDataItem: an item shown by a timeline.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Timeline
{
    public class TimelineDataItem
    {
        public object DataItem { get; set; }
    }
}
