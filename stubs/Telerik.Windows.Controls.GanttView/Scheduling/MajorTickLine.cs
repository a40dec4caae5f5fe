// Stand-in for Telerik UI for WPF's MajorTickLine: the line of major ticks of a time ruler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Scheduling
{
    public class MajorTickLine : TimeRulerLine
    {
    }
}
