// Stand-in for Telerik UI for WPF's DefaultTimeLineContainerSelector: picks the visual for a time line item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Rendering;

namespace Telerik.Windows.Controls.GanttView
{
    public class DefaultTimeLineContainerSelector
    {
        private static readonly ContainerTypeIdentifier EventContainerType = ContainerTypeIdentifier.FromType<BorderContainer>();

        public virtual ContainerTypeIdentifier GetContainerType(object item)
        {
            return EventContainerType;
        }
    }
}
