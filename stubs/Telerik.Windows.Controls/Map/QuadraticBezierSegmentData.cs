// Stand-in for Telerik UI for WPF's QuadraticBezierSegmentData: a quadratic curve segment.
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
    public class QuadraticBezierSegmentData : PathSegmentData
    {
        public Location Point1 { get; set; }

        public Location Point2 { get; set; }
    }
}
