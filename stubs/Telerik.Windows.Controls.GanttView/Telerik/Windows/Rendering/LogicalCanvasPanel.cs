// Stand-in for Telerik UI for WPF's LogicalCanvasPanel: the panel the Gantt view draws its time line items on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Rendering
{
    public class LogicalCanvasPanel : Canvas
    {
    }
}
