// Stand-in for Telerik UI for WPF's BorderContainer: the visual of a task bar.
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
    public class BorderContainer : Border
    {
    }
}
