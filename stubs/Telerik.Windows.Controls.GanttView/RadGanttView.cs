// Stand-in for Telerik UI for WPF's RadGanttView: a Gantt chart; a plain stand-in that lists its tasks by title.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GanttView;
using Telerik.Windows.Controls.Scheduling;

namespace Telerik.Windows.Controls
{
    public class RadGanttView : Control
    {
        public static readonly DependencyProperty TasksSourceProperty =
            DependencyProperty.Register(nameof(TasksSource), typeof(IEnumerable), typeof(RadGanttView), new PropertyMetadata(null));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadGanttView));

        private readonly List<TimeRulerLine> _timeRulerLines;

        public RadGanttView()
        {
            var majorLine = new MajorTickLine();
            majorLine.Intervals.Add(new TickInterval { Interval = TimeRulerTickInterval.Auto });
            _timeRulerLines = new List<TimeRulerLine> { majorLine };
            var list = new FrameworkElementFactory(typeof(ListBox));
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TasksSource)) { RelativeSource = RelativeSource.TemplatedParent });
            list.SetValue(ItemsControl.DisplayMemberPathProperty, nameof(GanttTask.Title));
            // This stub shows only a list box of task titles, whereas Telerik's RadGanttView draws
            // a grid part and a time line of task bars.
            Template = new ControlTemplate(typeof(RadGanttView)) { VisualTree = list };
        }

        /// <summary>
        /// Nothing in this stub raises this event, whereas Telerik raises it when the selected task
        /// changes.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public IEnumerable TasksSource
        {
            get { return (IEnumerable)GetValue(TasksSourceProperty); }
            set { SetValue(TasksSourceProperty, value); }
        }

        public ObservableCollection<GanttView.ColumnDefinition> Columns { get; } = new ObservableCollection<GanttView.ColumnDefinition>();

        public ExpandCollapseService ExpandCollapseService { get; } = new ExpandCollapseService();

        /// <summary>
        /// The lines of the time ruler; their intervals set the ruler's tick steps.
        /// </summary>
        public IEnumerable<TimeRulerLine> TimeRulerLines
        {
            get { return _timeRulerLines; }
        }
    }
}
