// Stand-in for Telerik UI for WPF's GridViewExcelMLVisualExportParameters: the look of a cell exported as ExcelML.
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
    public class GridViewExcelMLVisualExportParameters
    {
        public string StyleId { get; set; }
    }
}
