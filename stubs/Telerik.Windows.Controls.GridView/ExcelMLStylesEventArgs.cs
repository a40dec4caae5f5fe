// Stand-in for Telerik UI for WPF's ExcelMLStylesEventArgs: the styles of an ExcelML export, which handlers add to.
using System;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls
{
    public class ExcelMLStylesEventArgs : EventArgs
    {
        public Collection<ExcelMLStyle> Styles { get; } = new Collection<ExcelMLStyle>();
    }
}
