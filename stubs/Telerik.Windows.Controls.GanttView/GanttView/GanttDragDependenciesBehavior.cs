// Stand-in for Telerik UI for WPF's GanttDragDependenciesBehavior: draws dependencies between tasks by dragging.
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

        /// <summary>
        /// Empty in this stub, whereas Telerik's Link adds the drawn dependency between the two
        /// tasks.
        /// </summary>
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
