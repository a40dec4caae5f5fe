// Stand-in for Telerik UI for WPF's ExcelMLStyle: a named cell style of an ExcelML export.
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
    public class ExcelMLStyle
    {
        public ExcelMLStyle(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public ExcelMLStyleAlignment Alignment { get; } = new ExcelMLStyleAlignment();

        public ExcelMLStyleNumberFormat NumberFormat { get; } = new ExcelMLStyleNumberFormat();
    }
}
