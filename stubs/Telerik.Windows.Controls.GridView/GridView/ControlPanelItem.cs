// Stand-in for Telerik UI for WPF's ControlPanelItem: an item of a grid's control panel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    [System.Windows.Markup.ContentProperty(nameof(Content))]
    public class ControlPanelItem
    {
        public object Content { get; set; }
    }
}
