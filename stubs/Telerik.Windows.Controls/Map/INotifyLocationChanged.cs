// Stand-in for Telerik UI for WPF's INotifyLocationChanged: an item that reports moving.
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
    public interface INotifyLocationChanged
    {
    }
}
