// Stand-in for Telerik UI for WPF's ExcelMLStylesEventArgs: the styles of an ExcelML export, which handlers add to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class ExcelMLStylesEventArgs : EventArgs
    {
        public Collection<ExcelMLStyle> Styles { get; } = new Collection<ExcelMLStyle>();
    }
}
