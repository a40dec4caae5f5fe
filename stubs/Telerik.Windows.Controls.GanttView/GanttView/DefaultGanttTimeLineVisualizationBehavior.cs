// Stand-in for Telerik UI for WPF's DefaultGanttTimeLineVisualizationBehavior: yields the time line bars: one for each task that is a span of time.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.Controls.Scheduling;
using Telerik.Windows.Core;

namespace Telerik.Windows.Controls.GanttView
{
    public class DefaultGanttTimeLineVisualizationBehavior : INotifyPropertyChanged, ITimeLineVisualizationBehavior
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This stub yields one plain bar for each date-range item and never a summary or milestone
        /// bar, as Telerik's behavior does.
        /// </summary>
        protected virtual IEnumerable<IEventInfo> GetEventInfos(TimeLineVisualizationState state, HierarchicalItem hierarchicalItem)
        {
            if (hierarchicalItem != null && hierarchicalItem.SourceItem is IDateRange range)
            {
                IDateRange rounded = state == null ? range : state.Rounder.Round(range);
                yield return new EventInfo(new Range<long>(rounded.Start.Ticks, rounded.End.Ticks), hierarchicalItem.Index)
                {
                    OriginalEvent = hierarchicalItem.SourceItem
                };
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            var member = property.Body as MemberExpression;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(member != null ? member.Member.Name : null));
        }
    }
}
