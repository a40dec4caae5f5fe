// Stand-in for Telerik UI for WPF's ExcelMLStyleAlignment: the alignment of an ExcelML style.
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
    public class ExcelMLStyleAlignment
    {
        public ExcelMLHorizontalAlignment Horizontal { get; set; }
    }
}
