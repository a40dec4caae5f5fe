// Stand-in for Telerik UI for WPF's ICellCoordinates: an item placed in given rows of the time ruler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.Scheduling
{
    public interface ICellCoordinates
    {
        Range<int> CellCoordinates { get; }
    }
}
