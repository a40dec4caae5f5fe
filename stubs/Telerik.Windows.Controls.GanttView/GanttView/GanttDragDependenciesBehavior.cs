// Stand-in for Telerik UI for WPF's GanttDragDependenciesBehavior: draws dependencies between tasks by dragging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.Scheduling;
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.GanttView
{
    public class GanttDragDependenciesBehavior : PlatformIndependentFreezable
    {
        protected virtual bool CanStartLink(SchedulingLinkState state)
        {
            return true;
        }

        protected virtual bool CanLink(SchedulingLinkState state)
        {
            return true;
        }

        protected virtual void Link(SchedulingLinkState state)
        {
        }

        protected virtual void LinkCanceled(SchedulingLinkState state)
        {
        }

        protected override PlatformIndependentFreezable CreateInstanceOverride()
        {
            return new GanttDragDependenciesBehavior();
        }
    }
}
