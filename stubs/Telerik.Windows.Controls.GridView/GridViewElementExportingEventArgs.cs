// Stand-in for Telerik UI for WPF's GridViewElementExportingEventArgs: one element of a grid being exported; handlers may change its value or skip it.
using System;

namespace Telerik.Windows.Controls
{
    public class GridViewElementExportingEventArgs : EventArgs
    {
        public GridViewElementExportingEventArgs(ExportElement element, object context, object value, object visualParameters)
        {
            Element = element;
            Context = context;
            Value = value;
            VisualParameters = visualParameters;
        }

        public ExportElement Element { get; }

        public object Context { get; }

        public object Value { get; set; }

        public bool Cancel { get; set; }

        public object VisualParameters { get; }
    }
}
